/*
 * Runs the title-screen menus of a Unity scene with the immediate-mode GUI. A splash logo fades
 * out, then one of several menus is drawn on each OnGUI pass, chosen by a set of boolean flags:
 * main, slot selection, new game, continue, bonus gallery, options or credits. Each menu rebuilds
 * the menuOptions list of control names when changeMenuItems is set, draws named controls, focuses
 * the name at selectedMenuItem and, on Return or the A button, acts on the focused name, so
 * keyboard and gamepad reach the same actions as mouse clicks. Update moves selectedMenuItem with
 * the arrows or D-pad and releases the latches that turn one press into one action. Slot names,
 * levels and bonus unlocks are read from two XML files in the data folder, cached in PlayerPrefs
 * and erased from both, while settings are pushed to and pulled from the GameSettings component on
 * the same object.
 */
using System.IO;
using System.Xml;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Needs an AudioSource, a GameSettings, a CameraFadeScreen and a LevelLoad component on the same
/// GameObject, since each is fetched with GetComponent when it is used.
/// </summary>
public class MainMenu : MonoBehaviour
{
	/// <summary>
	/// Ratio of the real screen size to the 960 by 600 layout, rebuilt at the start of every OnGUI
	/// pass; z stays 1.
	/// </summary>
	private Vector3 scale;

	public GUISkin newSkin; // menus textes

	public GUISkin newSkinCadre; // menus cadres

	public GUISkin newSkinPrecedent; // galerie precedent

	public GUISkin newSkinSuivant; // galerie suivant

	public GUISkin newSkinFermer; // galerie fermer

	/// <summary>
	/// Its MeshRenderer is switched on for the splash and its material colour alpha is driven by
	/// Update, so the plane needs a MeshRenderer whose material has a colour.
	/// </summary>
	public GameObject splashScreenPlane;

	public Texture2D logoTexture;

	public Texture2D t_lang_fr;

	public Texture2D t_lang_eng;

	public AudioClip goSound;

	public AudioClip backSound;

	public Texture2D t_soundOn;

	public Texture2D t_soundOff;

	private bool lang_fr = true;

	private bool soundOn = true;

	/// <summary>
	/// Menu flags read by OnGUI: main and play are tested on their own, while bonus, newgame,
	/// continuegame, options and credits form an else-if chain in that order, so if two of the
	/// chain were set only the first would be drawn. Transitions clear the current flag and set the
	/// next one.
	/// </summary>
	private bool splash = true;

	private bool main = false;

	private bool play = false;

	private bool newgame = false;

	private bool continuegame = false;

	private bool bonus = false;

	private bool options = false;

	private bool scores = false;

	private bool credits = false;

	/// <summary>
	/// While set, the bonus gallery draws the enlarged picture with previous, close and next
	/// controls over its grid.
	/// </summary>
	private bool bonusPopup = false;

	/// <summary>
	/// Set by the first FadeLoadLevel call and not cleared anywhere in this class, so any later
	/// call skips the fade and the load.
	/// </summary>
	private bool changingLevel = false;

	/// <summary>
	/// Virtual layout size: every Rect is in these units and OnGUI scales them to the real screen.
	/// For example, a 1920 by 1200 screen gives a factor of 2 on both axes.
	/// </summary>
	private float optimalWidth = 960;

	private float optimalHeight = 600;

	/// <summary>
	/// Edited by the new-game text field (at most 8 characters), filled from the slot when
	/// continuing, and sent to GameSettings by AdjustGameSettings.
	/// </summary>
	private string playerName = string.Empty;

	public Texture2D t_bonusMagOn;

	public Texture2D t_bonusMagOff;

	public Texture2D t_bonusTechOn;

	public Texture2D t_bonusTechOff;

	/// <summary>
	/// Index 0 is shown for any bonus not yet won; journal j uses index 2j-1 and artwork j uses 2j,
	/// so the array needs at least 2 × BonusCount + 1 entries.
	/// </summary>
	public Texture2D[] bonusImagesArray;

	/// <summary>
	/// Index into bonusImagesArray of the picture drawn in the popup; it is 0 whenever the bonus
	/// under the cursor is locked.
	/// </summary>
	private int displayedBonusImageIndex = 0;

	/// <summary>
	/// 1-based gallery position from 1 to 2 × BonusCount, shown as "c / total". Position c maps to
	/// bonus row (c-1)/2 and column (c-1)%2, where column 0 is the journal and column 1 the
	/// artwork.
	/// </summary>
	private int cursorBonusImageIndex = 0;

	/// <summary>
	/// Set once the three slots have been read from XML into PlayerPrefs; cleared when leaving the
	/// play, continue or bonus menus, so the next visit reads the files again.
	/// </summary>
	private bool gameInfoLoaded = false;

	/// <summary>
	/// The same caching flag for the bonus unlocks of the selected slot.
	/// </summary>
	private bool bonusInfoLoaded = false;

	// variable to check if user wants to invert controls
	private static bool invertControls = false;

	// adjustment variables
	private static float musicVolumeValue = 0.5f;

	/// <summary>
	/// The inversion, volume and axis-speed fields are static, so their values are shared by every
	/// MainMenu instance and outlive a scene reload within the same run.
	/// </summary>
	private static float effectsVolumeValue = 0.5f;

	private static float axeRotationSpeedValue = 1f;

	private AudioSource audioSource;

	/// <summary>
	/// Save slot 1 to 3 picked in the play menu. It is sent to GameSettings and keys both the XML
	/// save nodes and the PlayerPrefs entries.
	/// </summary>
	private int selectedGameIndex = 1;

	/// <summary>
	/// Stays infinite until the splash coroutine sets it, so the fade factor clamps to 0 and the
	/// logo stays fully opaque during the 3 s hold, however long the game has run.
	/// </summary>
	private float chronoFadeStart = Mathf.Infinity;

	private float chronoFadeDuration = 2f;

	/// <summary>
	/// Starts true. When set, the next menu drawn rebuilds menuOptions, resets selectedMenuItem to
	/// 0 and clears the flag; transitions set it so the new menu does not inherit the old list.
	/// </summary>
	private bool changeMenuItems = true;

	private GUIStyle centerText;

	// Empty until a menu builds its list, so arrows during the splash have nothing to move.
	private string[] menuOptions = new string[0];

	/// <summary>
	/// Index into menuOptions of the control to focus; menuSelection moves it with wrap-around.
	/// </summary>
	private int selectedMenuItem;

	/// <summary>
	/// Latches. Once a press has acted, its flag stays set until the input is seen released.
	/// GetButton reports a held button every frame, and OnGUI may run several times per frame, so
	/// without the latch one press would act repeatedly.
	/// </summary>
	private bool isPressingDPad = false;

	private bool isPressingGo = false;

	private bool isPressingBack = false;


	void Start ()
	{


		centerText = new GUIStyle ();

		// The menu sounds play through this AudioSource.
		audioSource = GetComponent<AudioSource> ();

		if (splash)
		{
			StartCoroutine(FadeSplashScreen());

		}
		else
		{
			main = true;
			changeMenuItems = true;
			selectedMenuItem = 0;
		}

	}

	// Update is called once per frame
	void Update ()
	{

		// The fade runs over two seconds. For example, one second after chronoFadeStart t is 0.5
		// and the logo's alpha is 0.5; from two seconds on, alpha stays 0.
		if (splash)
		{
			// fancy fade
			float t = Mathf.Clamp01((Time.time - chronoFadeStart)/chronoFadeDuration);
			Color splashColor = splashScreenPlane.GetComponent<MeshRenderer>().material.color;
			splashColor.a = 1f - t;
			splashScreenPlane.GetComponent<MeshRenderer>().material.color = splashColor;
		}

		// Manages the DPad
		float DPadVertical = Input.GetAxisRaw("360_VerticalDPad");
		// Raw axis values within ±0.6 count as centred; only beyond that does a direction count as
		// pressed.
		bool DPadUp = (DPadVertical > +0.6f);
		bool DPadDown = (DPadVertical < -0.6f);

		// A keyboard arrow acts on its own KeyDown edge, while the D-pad acts only when the latch
		// is clear, giving one step per push.
		if (Input.GetKeyDown(KeyCode.DownArrow) || (DPadDown && !isPressingDPad)
		)
		{
			isPressingDPad = true;
			selectedMenuItem = menuSelection(menuOptions, selectedMenuItem, "down");
		}
		if (Input.GetKeyDown(KeyCode.UpArrow) || (DPadUp && !isPressingDPad)
		)
		{
			isPressingDPad = true;
			selectedMenuItem = menuSelection(menuOptions, selectedMenuItem, "up");
		}
		// The latch is released here rather than in the menus, so every menu shares the same
		// one-step-per-press rule; the horizontal D-pad of the options must be centred too.
		if (isPressingDPad && !DPadUp && !DPadDown && Mathf.Abs(Input.GetAxisRaw("360_HorizontalDPad")) <= 0.6f)
		{
			isPressingDPad = false;
		}
		// The Go and Back latches are set inside the menus and cleared only here, when the key or
		// button is released; only then can the next press act.
		if (isPressingGo)
		{
			if (Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("360_AButton"))
			{
				isPressingGo = false;
			}
		}
		if(isPressingBack)
		{
			if (Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("360_BButton"))
			{
				isPressingBack = false;
			}
		}

	}

	// Coroutine to display splash screen logo
	IEnumerator FadeSplashScreen ()
	{

		// Timeline: the logo is fully opaque for 3 s. Then chronoFadeStart is set and Update fades
		// alpha from 1 to 0 over 2 s, after which the plane is hidden and the main menu takes
		// over.
		splashScreenPlane.GetComponent<MeshRenderer>().enabled = true;
		
		yield return new WaitForSeconds(3f);


		chronoFadeStart = Time.time;
		chronoFadeDuration = 2f;
		yield return new WaitForSeconds(2f);
		splashScreenPlane.GetComponent<MeshRenderer>().enabled = false;
		
		// With changeMenuItems set, showMainMenu builds its list and resets the index on its first
		// call.
		splash = false;
		main = true; // enable main menu
		changeMenuItems = true;
	}

	/// <summary>
	/// Starts a black fade on CameraFadeScreen lasting duration seconds, waits for it, then loads
	/// the scene by build index. Because of changingLevel only the first call does this, so
	/// repeated START presses during the fade cannot queue several loads.
	/// </summary>
	IEnumerator FadeLoadLevel (int levelIndex, float duration)
	{
		if(!changingLevel)
		{
			changingLevel = true;
			GetComponent<CameraFadeScreen>().StartFade (Color.black, duration);
			yield return new WaitForSeconds (duration);

			Application.LoadLevel(levelIndex);
		}
		yield return new WaitForSeconds (duration);
	}

	/// <summary>
	/// The same sequence as the index overload, loading by scene name instead.
	/// </summary>
	IEnumerator FadeLoadLevel (string levelName, float duration)
	{
		if(!changingLevel)
		{
			changingLevel = true;
			GetComponent<CameraFadeScreen>().StartFade (Color.black, duration);
			yield return new WaitForSeconds (duration);
			
			Application.LoadLevel(levelName);
		}
		yield return new WaitForSeconds (duration);
	}

	/// <summary>
	/// Main menu. Play, options and credits switch flags; the two link buttons open a page in a
	/// browser window and stay on this menu.
	/// </summary>
	void showMainMenu()
	{
		if(changeMenuItems)
		{
			selectedMenuItem = 0;
			// The order here is the focus order for the arrows, and each entry must match a name
			// given to a control with SetNextControlName, since FocusControl looks controls up by
			// these names.
			menuOptions = new string[]{"jouer", "options", "credits", "blog", "facebook"};
			changeMenuItems = false;
		}
		
		// Make a group on the center of the screen
		GUI.BeginGroup(new Rect(0, 0, optimalWidth, optimalHeight));
		
		// All buttons are displayed inside this group
		Texture2D soundIcon;
		if(soundOn)
			soundIcon = t_soundOn;
		else
			soundIcon = t_soundOff;
		
		Texture2D langIcon;
		if(lang_fr)
			langIcon = t_lang_fr;
		else
			langIcon = t_lang_eng;
		
		//Jouer
		GUI.SetNextControlName("jouer");
		// A mouse click acts through the button's return value; the same action is repeated
		// further down for the keyboard and gamepad path, through the focused control name.
		if (GUI.Button(new Rect(optimalWidth - 150, 100, 100, 50), "PLAY"))
		{
			audioSource.PlayOneShot(goSound);
			play = true;
			changeMenuItems = true;
			main = false;
		}
		
		//Choix options
		GUI.SetNextControlName("options");
		if (GUI.Button(new Rect(optimalWidth - 150, 175, 100, 50), "OPTIONS"))
		{
			audioSource.PlayOneShot(goSound);
			options = true;
			changeMenuItems = true;
			main = false;
		}
		
		//Choix credits
		GUI.SetNextControlName("credits");
		if (GUI.Button(new Rect(optimalWidth - 150, 250, 100, 50), "CREDITS"))
		{
			audioSource.PlayOneShot(goSound);
			credits = true;
			changeMenuItems = true;
			main = false;
		}
		
		GUI.SetNextControlName("blog");
		if(GUI.Button(new Rect(optimalWidth - 420, optimalHeight - 100, 150, 50), "Blog ATO2W\n(Pop-up)"))
		{
			audioSource.PlayOneShot(goSound);
			// optional, does not work properly in web player? use eval instead
			if(Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
				Application.ExternalEval("window.open('http://ato2w-blog.example/')");
			else
				Application.OpenURL("http://ato2w-blog.example/");
		}
		
		GUI.SetNextControlName("facebook");
		if(GUI.Button(new Rect(optimalWidth - 250, optimalHeight - 100, 160, 50), "Facebook ATO2W\n(Pop-up)"))
		{
			audioSource.PlayOneShot(goSound);
			// optional, does not work properly in web player? use eval instead
			if(Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
				Application.ExternalEval("window.open('https://social.example/ATaleOfTwoWorlds')");
			else
				Application.OpenURL("https://social.example/ATaleOfTwoWorlds");
		}
		
		GUI.EndGroup();
		
		// Focus is set on every pass from selectedMenuItem, and GetNameOfFocusedControl below
		// reads it back to decide what Return or the A button does.
		GUI.FocusControl(menuOptions[selectedMenuItem]);
		
		if(!isPressingGo)
		{
			// Return uses the KeyDown edge but the A button uses GetButton, which stays true while
			// held; isPressingGo turns both into a single action until Update sees the release.
			if (Input.GetKeyDown(KeyCode.Return) || Input.GetButton("360_AButton"))
			{
				isPressingGo = true;
				string cont = GUI.GetNameOfFocusedControl();
				Debug.Log("cont= "+ cont);
				
				switch(cont)
				{
				case "jouer" :
					audioSource.PlayOneShot(goSound);
					play = true;
					changeMenuItems = true;
					main = false;
					break;
					
				case "options" :
					audioSource.PlayOneShot(goSound);
					options = true;
					changeMenuItems = true;
					main = false;
					break;
					
				case "credits" :
					audioSource.PlayOneShot(goSound);
					credits = true;
					changeMenuItems = true;
					main = false;
					break;
					
				case "blog" :
					audioSource.PlayOneShot(goSound);
					// optional, does not work properly in web player? use eval instead
					if(Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
						Application.ExternalEval("window.open('http://ato2w-blog.example/')");
					else
						Application.OpenURL("http://ato2w-blog.example/");
					break;
					
				case "facebook" :
					audioSource.PlayOneShot(goSound);
					// optional, does not work properly in web player? use eval instead
					if(Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
						Application.ExternalEval("window.open('https://social.example/ATaleOfTwoWorlds')");
					else
						Application.OpenURL("https://social.example/ATaleOfTwoWorlds");
					break;
					
				case "son" :
					soundOn = !soundOn;
					if(soundOn)
					{
						musicVolumeValue = -musicVolumeValue;
						effectsVolumeValue = -effectsVolumeValue;
						AdjustGameSettings();
					}
					else
					{
						musicVolumeValue = -musicVolumeValue;
						effectsVolumeValue = -effectsVolumeValue;
						AdjustGameSettings();
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Slot list. Each of the three rows shows either the saved name and level, which leads to the
	/// continue menu, or "New Game", which leads to name entry.
	/// </summary>
	void showPlayMenu()
	{
      if(changeMenuItems)
		 {
			selectedMenuItem = 0;
			// The first three entries are overwritten by the loop below with newgame or continue
			// names, depending on each slot's state; entry 3 stays "retour".
			menuOptions = new string[]{"newgame1", "newgame2", "newgame3", "retour"};
			changeMenuItems = false;
		 }
		
      // Make a group on the center of the screen
      GUI.BeginGroup(new Rect(0, 0, optimalWidth, optimalHeight));
      
      // All buttons are displayed inside this group
      
      if (!gameInfoLoaded)
      {
         // In the web player nothing is read from disk, so the slots show whatever PlayerPrefs
         // already holds.
         if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
         {
         }
         else
         {
            // Each slot is read from XML and cached in PlayerPrefs as Name1 to Name3 and Level1 to
            // Level3, so the drawing code below touches only PlayerPrefs.
            for (int i = 1; i <= 3; i++)
            {
               string name = string.Empty;
               string level = string.Empty;
               LoadLevelInfoFromXml(i, out name, out level);
               PlayerPrefs.SetString("Name"+i.ToString(), name);
               PlayerPrefs.SetString("Level"+i.ToString(), level);
            }
         }
         gameInfoLoaded = true;
      }
      // "Prinenex" is the default level string meaning the slot has no save; LoadLevelInfoFromXml
      // returns it when no unlockedLevels node is found.
      string[,] locSaveItems = new string[3,2];
      for (int j = 1; j <= 3; j++)
      {
         // These defaults match LoadLevelInfoFromXml's, so a slot with nothing stored reads as a
         // new game.
         locSaveItems[j-1, 0] = PlayerPrefs.GetString("Name"+j.ToString(), "Toto");
         locSaveItems[j-1, 1] = PlayerPrefs.GetString("Level"+j.ToString(), "Prinenex");
      }

		// Bouton New Game 1/2/3
		for (int j = 1; j <= 3; j++)
		{
			//AJOUT DU MODE CONTINUE
			//si partie déjà commencée
			if (locSaveItems[j-1, 1] != "Prinenex")
			{
				//Texte partie
				GUI.Box(new Rect(optimalWidth/2 - 200, optimalHeight/2 + 60*j, 400, 50), string.Empty);
				//Nom joueur
				GUI.Box(new Rect(optimalWidth/2 - 200, optimalHeight/2 + 60*j, 200, 50), locSaveItems[j-1, 0]);
				//Niveau joueur
				GUI.Box(new Rect(optimalWidth/2, optimalHeight/2 + 60*j, 200, 50), locSaveItems[j-1, 1]);

				//Bouton de selection
				GUI.SetNextControlName("continue"+j.ToString());
				// Keeps menuOptions in step with the name given to this slot's button, so D-pad
				// focus lands on it. Rows sit at y = 300 + 60j, that is 360, 420 and 480.
				menuOptions[j-1] = "continue"+j.ToString();
				// The selection button uses the frame skin and is drawn after the boxes with the
				// same rect, so a click anywhere on the row selects the slot; the default skin is
				// restored right after.
				GUI.skin = newSkinCadre;
				if(GUI.Button (new Rect(optimalWidth/2 - 200, optimalHeight/2 + 60*j, 400, 50), string.Empty))
				{
					audioSource.PlayOneShot(goSound);
					selectedGameIndex = j;
					// Pushes the chosen slot index and the current settings to GameSettings before
					// the next menu uses them.
					AdjustGameSettings();
					play = false;
					continuegame = true;
					changeMenuItems = true;

				}
				GUI.skin = newSkin;
			}
			//si partie neuve
			else
			{
				//Texte partie
				GUI.Box(new Rect(optimalWidth/2 - 200, optimalHeight/2 + 60*j, 400, 50), string.Empty);
				GUI.Box(new Rect(optimalWidth/2 - 200, optimalHeight/2 + 60*j, 400, 50), "New Game");

				//Bouton de selection

				GUI.SetNextControlName("newgame"+j.ToString());
				menuOptions[j-1] = "newgame"+j.ToString();
				GUI.skin = newSkinCadre;
				if (GUI.Button (new Rect (optimalWidth / 2 - 200, optimalHeight / 2 + 60 * j, 400, 50),string.Empty))
				{
					audioSource.PlayOneShot (goSound);
					selectedGameIndex = j;
					AdjustGameSettings ();
					play = false;
					newgame = true;
					changeMenuItems = true;
				}
				GUI.skin = newSkin;
			}
		}
		
		// Retour menu principal
		GUI.SetNextControlName("retour");
		if (GUI.Button(new Rect(50, optimalHeight - 100, 150, 75), "BACK"))
		{
			audioSource.PlayOneShot(backSound);
			// Clearing gameInfoLoaded makes the next visit read the XML again.
			gameInfoLoaded = false;
			play = false;
			main = true;
			changeMenuItems = true;
		}
		if(!isPressingBack)
		{
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButton("360_BButton"))
			{
				isPressingBack = true;
				audioSource.PlayOneShot(backSound);
				gameInfoLoaded = false;
				play = false;
				main = true;
				changeMenuItems = true;
			}
		}
		
		GUI.EndGroup();
		
		GUI.FocusControl(menuOptions[selectedMenuItem]);
		
		if(!isPressingGo)
		{
			if (Input.GetKeyDown(KeyCode.Return) || Input.GetButton("360_AButton"))
			{
				isPressingGo = true;
				string cont = GUI.GetNameOfFocusedControl();
				Debug.Log("cont= "+ cont);
				
				// The six slot cases differ only in the slot index and in whether newgame or
				// continuegame follows.
				switch(cont)
				{
				case "newgame1" :
					audioSource.PlayOneShot(goSound);
					selectedGameIndex = 1;
					AdjustGameSettings();
					play = false;
					newgame = true;
					changeMenuItems = true;
					break;
					
				case "newgame2" :
					audioSource.PlayOneShot(goSound);
					selectedGameIndex = 2;
					AdjustGameSettings();
					play = false;
					newgame = true;
					changeMenuItems = true;
					break;
					
				case "newgame3" :
					audioSource.PlayOneShot(goSound);
					selectedGameIndex = 3;
					AdjustGameSettings();
					play = false;
					newgame = true;
					changeMenuItems = true;
					break;
					
				case "continue1" :
					audioSource.PlayOneShot(goSound);
					selectedGameIndex = 1;
					AdjustGameSettings();
					play = false;
					continuegame = true;
					changeMenuItems = true;
					break;
					
				case "continue2" :
					audioSource.PlayOneShot(goSound);
					selectedGameIndex = 2;
					AdjustGameSettings();
					play = false;
					continuegame = true;
					changeMenuItems = true;
					break;
					
				case "continue3" :
					audioSource.PlayOneShot(goSound);
					selectedGameIndex = 3;
					AdjustGameSettings();
					play = false;
					continuegame = true;
					changeMenuItems = true;
					break;

				case "retour" :
					audioSource.PlayOneShot(backSound);
					gameInfoLoaded = false;
					play = false;
					main = true;
					changeMenuItems = true;
					break;
				}
			}
		}
      
	}

	/// <summary>
	/// Gives the player name and a display name for the furthest-listed unlocked level of one slot.
	/// Defaults: "Toto" and "Prinenex". A missing file leaves both defaults.
	/// </summary>
	public void LoadLevelInfoFromXml(int gameIndex, out string pName, out string levelName)
	{
		pName = "Toto";
		levelName ="Prinenex";

		// The save file sits in Application.dataPath. GetElementsByTagName finds save nodes at any
		// depth, and if several share the name, later ones overwrite the values of earlier ones.
		string filePath = Application.dataPath + "/bchbzk.xml";
		XmlDocument xmlDoc = new XmlDocument();
		// A null XmlResolver stops the loader from resolving external entities or DTDs.
		xmlDoc.XmlResolver = null;
		if(File.Exists(filePath))
		{
			xmlDoc.Load(filePath);
			XmlNodeList saveList = xmlDoc.GetElementsByTagName("save" + gameIndex.ToString());
			foreach(XmlNode save in saveList)
			{
				XmlNodeList saveContent = save.ChildNodes;
				foreach(XmlNode saveItem in saveContent)
				{
					if(saveItem.Name == "name")
					{
						pName = saveItem.InnerText;
					}
					if(saveItem.Name == "unlockedLevels")
					{
						bool lv0s1 = false;
						bool lv0s2 = false;
						bool lv0s3 = false;
						bool lv1s1 = false;
						bool lv1s2 = false;
						bool lv3 = false;
						// Once an unlockedLevels node exists the level is never "Prinenex" again,
						// so the slot shows as started.
						levelName = string.Empty;
						XmlNodeList levels = saveItem.ChildNodes;
						foreach(XmlNode levelItem in levels)
						{
							if(levelItem.Name == "level0_seq1")
							{
								// bool.Parse accepts only "true" or "false" in any letter case,
								// with surrounding white space allowed, and throws a
								// FormatException otherwise. A missing level child leaves its flag
								// false.
								lv0s1 = bool.Parse(levelItem.InnerText);
							}
							if(levelItem.Name == "level0_seq2")
							{
								lv0s2 = bool.Parse(levelItem.InnerText);
							}
							if(levelItem.Name == "level0_seq3")
							{
								lv0s3 = bool.Parse(levelItem.InnerText);
							}
							if(levelItem.Name == "level1_seq1")
							{
								lv1s1 = bool.Parse(levelItem.InnerText);
							}
							if(levelItem.Name == "level1_seq2")
							{
								lv1s2 = bool.Parse(levelItem.InnerText);
							}
							if(levelItem.Name == "level3")
							{
								lv3 = bool.Parse(levelItem.InnerText);
							}
						}
						
						// The flags are checked in a fixed order and the first true one names the
						// level. Example: level0_seq1 false, level0_seq2 true and level3 true
						// gives "Tréfonds"; all false gives the final fallback string, which still
						// differs from "Prinenex".
						if(lv0s1) {levelName = "Sommet";}
						else if(lv0s2) {levelName = "Tréfonds";}
						else if(lv0s3) {levelName = "Laboratoire";}
						else if(lv1s1) {levelName = "Ilôts";}
						else if(lv1s2) {levelName = "Pontons";}
						else if(lv3) {levelName = "Bonus";}
						else {levelName = "MILLE MILLIARDS DE MILLE SABORDS !!!";}
					}
				}
			}
		}
		else
		{
			// Both outputs keep their defaults here, which the play menu shows as a new game.
			Debug.Log("File not found");
		}
	}

	/// <summary>
	/// Gallery of the selected slot's bonuses: one journal and one artwork button per bonus, plus a
	/// popup that pages through all 2 × BonusCount pictures.
	/// </summary>
	void showBonusMenu()
	{
		// The image is read before any button below changes the index, so a change made in this
		// pass is drawn on the next one.
		Texture2D displayedImage = bonusImagesArray[displayedBonusImageIndex];
		// BonusCount is fetched from GameSettings on every call; it sizes the menu list, the
		// PlayerPrefs keys and the gallery range.
		int BonusCount = GetComponent<GameSettings>().GetBonusCount();
		
		// If we came from main menu
		if(changeMenuItems)
		{
			selectedMenuItem = 0;
			// List layout: index 0 is "retour", then journal i at 2i-1 and artwork i at 2i. With 3
			// bonuses: retour, journal1, artwork1, journal2, artwork2, journal3, artwork3.
			menuOptions = new string[2*BonusCount + 1];
			menuOptions[0] = "retour";
			for( int i = 1; i <= BonusCount; ++i)
			{
				menuOptions[2*i - 1] = "journal"+i.ToString();
				menuOptions[2*i] = "artwork"+i.ToString();
			}
			changeMenuItems = false;
		}
		
		// Make a group on the center of the screen
		GUI.BeginGroup(new Rect(0, 0, optimalWidth, optimalHeight));
		// All buttons are displayed inside this group
		GUI.Box (new Rect(0, 0, optimalWidth, optimalHeight), string.Empty);
		
		if (!bonusInfoLoaded)
		{
			if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
			{
			}
			else
			{
				string name = string.Empty;
				string[,] bonusList = new string[BonusCount,2];
				// Unlocks for the selected slot are cached under the keys G{slot}B{i}M for the
				// journal and G{slot}B{i}T for the artwork.
				LoadBonusInfoFromXml(selectedGameIndex, out name, out bonusList);
				for (int i = 1; i <= BonusCount; i++)
				{
					PlayerPrefs.SetString("G" + selectedGameIndex.ToString() + "B" + i.ToString() + "M", bonusList[i-1, 0]);
					PlayerPrefs.SetString("G" + selectedGameIndex.ToString() + "B" + i.ToString() + "T", bonusList[i-1, 1]);
				}
			}
			bonusInfoLoaded = true;
		}
		
		string[,] locBonusItems = new string[BonusCount,2];
		for (int j = 1; j <= BonusCount; j++)
		{
			// A missing key reads as "false", so a bonus with no stored value shows as locked.
			locBonusItems[j-1, 0] = PlayerPrefs.GetString("G" + selectedGameIndex.ToString() + "B" + j.ToString() + "M", "false");
			locBonusItems[j-1, 1] = PlayerPrefs.GetString("G" + selectedGameIndex.ToString() + "B" + j.ToString() + "T", "false");
		}
		
		
		for (int j = 1; j <= BonusCount; j++)
		{
			// Afficher bonus
			GUI.SetNextControlName("journal"+j.ToString());
			// The on or off icon follows the unlock, but both buttons open the popup; a locked one
			// opens it on image 0 while the cursor still points at that bonus.
			if(bool.Parse(locBonusItems[j-1, 0])) // gagné
			{
				if(GUI.Button (new Rect (optimalWidth/2 - 100, 0+60*j, 50, 50), t_bonusMagOn))
				{
					audioSource.PlayOneShot(goSound);
					Debug.Log ("Montre Bonus Mag On" + j);
					cursorBonusImageIndex = 2*j - 1;
					displayedBonusImageIndex = 2*j - 1;
					bonusPopup = true;
				}
			}
			else // pas gagné
			{
				if(GUI.Button (new Rect (optimalWidth/2 - 100, 0+60*j, 50, 50), t_bonusMagOff))
				{
					audioSource.PlayOneShot(goSound);
					Debug.Log ("Montre PAS Bonus Mag Off" + j);
					cursorBonusImageIndex = 2*j - 1;
					displayedBonusImageIndex = 0;
					bonusPopup = true;
				}
			}
			
			GUI.SetNextControlName("artwork"+j.ToString());
			if(bool.Parse(locBonusItems[j-1, 1])) // gagné
			{
				if(GUI.Button (new Rect (optimalWidth/2 + 50, 0+60*j, 50, 50), t_bonusTechOn))
				{
					audioSource.PlayOneShot(goSound);
					Debug.Log ("Montre Bonus Tech On" + j);
					cursorBonusImageIndex = 2*j;
					displayedBonusImageIndex = 2*j;
					bonusPopup = true;
				}
			}
			else // pas gagné
			{
				if(GUI.Button (new Rect (optimalWidth/2 + 50, 0+60*j, 50, 50), t_bonusTechOff))
				{
					audioSource.PlayOneShot(goSound);
					Debug.Log ("Montre  PAS Bonus Tech Off" + j);
					cursorBonusImageIndex = 2*j;
					displayedBonusImageIndex = 0;
					bonusPopup = true;
				}
			}
		}
		
		//Retour
		GUI.SetNextControlName("retour");
		if (GUI.Button(new Rect(50, optimalHeight - 100, 150, 75), "BACK"))
		{
			audioSource.PlayOneShot(backSound);
			audioSource.PlayOneShot(backSound);
			// Leaving the gallery returns to the continue menu, and both cache flags are cleared
			// so the next visit reads the files again.
			continuegame = true;
			changeMenuItems = true;
			bonus = false;
			bonusInfoLoaded = false;
			gameInfoLoaded = false;
		}
		if(!isPressingBack)
		{
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButton("360_BButton"))
			{
				isPressingBack = true;
				audioSource.PlayOneShot(backSound);
				continuegame = true;
				changeMenuItems = true;
				bonus = false;
				bonusInfoLoaded = false;
				gameInfoLoaded = false;
			}
		}
		
		GUI.EndGroup();
		
		
		
		
		
		//popup pour agrandir les visuels bonus
		if(bonusPopup)
		{
			// While the popup is open, every pass replaces the list with its three controls and
			// sets the index to 0.
			selectedMenuItem = 0;
			menuOptions = new string[3];
			menuOptions[0] = "precedent";
			menuOptions[1] = "fermer";
			menuOptions[2] = "suivant";
			
			//Affichage des visuels
			GUI.DrawTexture(new Rect(85, 25, 785, 550), displayedImage);
			
			//Affichage image précédente
			GUI.skin = newSkinPrecedent;
			GUI.SetNextControlName("precedent");
			if (GUI.Button (new Rect(10, 10, 64, 64), string.Empty))
			{
				audioSource.PlayOneShot(goSound);
				// Wraps below 1 to the last position. Example with 3 bonuses: from 1 it goes to 6,
				// which is row 2, column 1, the third artwork; the picture is index 6 if that
				// artwork is unlocked, else 0.
				cursorBonusImageIndex--;
				if(cursorBonusImageIndex < 1) 
					cursorBonusImageIndex = 2*BonusCount;
				
				if(bool.Parse(locBonusItems[(cursorBonusImageIndex-1)/2, (cursorBonusImageIndex-1)%2]))
				{
					displayedBonusImageIndex = cursorBonusImageIndex;
				}
				else
				{
					displayedBonusImageIndex = 0;
				}
			} 
			GUI.skin = newSkin;
			
			// Bouton fermer
			GUI.SetNextControlName("fermer");
			if (GUI.Button (new Rect (optimalWidth/2 - 50, 10, 100, 30), "CLOSE"))
			{
				audioSource.PlayOneShot(backSound);
				bonusPopup = false;
				// The gallery's own list comes back for the keyboard and the gamepad.
				changeMenuItems = true;
			}
			
			// Affichage numero bonus
			GUI.Box(new Rect(optimalWidth/2 - 40, 45, 80, 30), cursorBonusImageIndex + " / " + 2*BonusCount);
			
			// Affichage image suivante
			GUI.skin = newSkinSuivant;
			GUI.SetNextControlName("suivant");
			if (GUI.Button (new Rect (optimalWidth - 74, 10, 64, 64), string.Empty))
			{
				audioSource.PlayOneShot(goSound);
				// Wraps past 2 × BonusCount back to 1. Example with 3 bonuses: from 6 it goes to
				// 1, which is row 0, column 0, the first journal.
				cursorBonusImageIndex++;
				if(cursorBonusImageIndex > 2*BonusCount) 
					cursorBonusImageIndex = 1;
				
				Debug.Log("cursor:" + cursorBonusImageIndex + " / " + ((cursorBonusImageIndex-1)/2) +"+"+ ((cursorBonusImageIndex-1)%2));
				
				if(bool.Parse(locBonusItems[(cursorBonusImageIndex-1)/2, (cursorBonusImageIndex-1)%2]))
				{
					displayedBonusImageIndex = cursorBonusImageIndex;
				}
				else
				{
					displayedBonusImageIndex = 0;
				}
			}
			GUI.skin = newSkin;
		}
		
		GUI.FocusControl(menuOptions[selectedMenuItem]);
		
		if(!isPressingGo)
		{
			if (Input.GetKeyDown(KeyCode.Return) || Input.GetButton("360_AButton"))
			{
				isPressingGo = true;
				string cont = GUI.GetNameOfFocusedControl();
				// For a focused journal or artwork control, sets the cursor to 2j-1 or 2j and the
				// picture to that same index, or to 0 if it is locked, using the same mapping as
				// the mouse buttons.
				for (int j = 1; j <= BonusCount; j++)
				{
					if(cont == "journal" + j.ToString())
					{
						Debug.Log("C'est moi le journal" + j);
						if(bool.Parse(locBonusItems[j-1, 0]))
						{
							cursorBonusImageIndex = 2*j - 1;
							displayedBonusImageIndex = 2*j - 1;
						}
						else
						{
							cursorBonusImageIndex = 2*j - 1;
							displayedBonusImageIndex = 0;
						}
					}
					if(cont == "artwork" + j.ToString())
					{
						Debug.Log("C'est moi le artwork" + j);
						if(bool.Parse(locBonusItems[j-1, 1]))
						{
							cursorBonusImageIndex = 2*j;
							displayedBonusImageIndex = 2*j;
						}
						else
						{
							cursorBonusImageIndex = 2*j;
							displayedBonusImageIndex = 0;
						}
					}
				}
				
				Debug.Log("cont= "+ cont);
				
				switch(cont)
				{
				// The keyboard previous and next cases repeat the wrap and unlock lookup of the
				// popup buttons.
				case "precedent" :
					audioSource.PlayOneShot(goSound);
					cursorBonusImageIndex--;
					if(cursorBonusImageIndex < 1) 
						cursorBonusImageIndex = 2*BonusCount;
					
					if(bool.Parse(locBonusItems[(cursorBonusImageIndex-1)/2, (cursorBonusImageIndex-1)%2]))
					{
						displayedBonusImageIndex = cursorBonusImageIndex;
					}
					else
					{
						displayedBonusImageIndex = 0;
					}
					break;
					
				case "suivant" :
					audioSource.PlayOneShot(goSound);
					cursorBonusImageIndex++;
					if(cursorBonusImageIndex > 2*BonusCount) 
						cursorBonusImageIndex = 1;
					
					if(bool.Parse(locBonusItems[(cursorBonusImageIndex-1)/2, (cursorBonusImageIndex-1)%2]))
					{
						displayedBonusImageIndex = cursorBonusImageIndex;
					}
					else
					{
						displayedBonusImageIndex = 0;
					}
					break;
				case "retour" :
					audioSource.PlayOneShot(backSound);
					continuegame = true;
					changeMenuItems = true;
					bonus = false;
					bonusInfoLoaded = false;
					gameInfoLoaded = false;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Fills a BonusCount by 2 table with "false", then overwrites a row for each bonus{i} child of
	/// a save{gameIndex} node in the bonus file. Column 0 takes the paper text and column 1 the
	/// artwork text, and a missing child leaves an empty string. Any array the caller passes is
	/// replaced by the one built here, and a missing file leaves every entry "false".
	/// </summary>
	public void LoadBonusInfoFromXml(int gameIndex, out string pName, out string[,] bonusList)
	{
		pName = "Toto";
		int BonusCount = GetComponent<GameSettings>().GetBonusCount();
		bonusList = new string[BonusCount,2];
		for (int i = 0; i < BonusCount; i++)
		{
			bonusList[i, 0] = "false";
			bonusList[i, 1] = "false";
		}
		
		string filePath = Application.dataPath + "/milsabor.xml";
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		if(File.Exists(filePath))
		{
			xmlDoc.Load(filePath);
			XmlNodeList saveList = xmlDoc.GetElementsByTagName("save" + gameIndex.ToString());
			foreach(XmlNode save in saveList)
			{
				XmlNodeList saveContent = save.ChildNodes;
				foreach(XmlNode saveItem in saveContent)
				{
					if(saveItem.Name == "name")
					{
						pName = saveItem.InnerText;
					}
					// Each child is compared with every bonus name; a bonus node numbered above
					// BonusCount matches none and is ignored.
					for (int i = 1; i <= BonusCount; i++)
					{
						if(saveItem.Name == "bonus" + i.ToString())
						{
							string paperBonus = string.Empty;
							string artworkBonus = string.Empty;
							XmlNodeList bonusContent = saveItem.ChildNodes;
							foreach(XmlNode bonusItem in bonusContent)
							{
								if(bonusItem.Name == "paper")
								{
									paperBonus = bonusItem.InnerText;
								}
								if(bonusItem.Name == "artwork")
								{
									artworkBonus = bonusItem.InnerText;
								}
							}
							bonusList[i-1, 0] = paperBonus;
							bonusList[i-1, 1] = artworkBonus;
						}
					}
				}
			}
		}
		else
		{
			Debug.Log("File not found");
		}
	}

	/// <summary>
	/// Menu for a slot that already has a save: continue, view bonuses, delete the save or go back
	/// to the slot list.
	/// </summary>
	void showContinueGameMenu()
	{
		if(changeMenuItems)
		{
			selectedMenuItem = 0;
			menuOptions = new string[]{"continuer", "bonus", "effacer", "retour"};
			changeMenuItems = false;
		}
		
		// Make a group on the center of the screen
		GUI.BeginGroup(new Rect(0, 0, optimalWidth, optimalHeight));
		
		// All buttons are displayed inside this group
		GUI.Box (new Rect(0, 0, optimalWidth, optimalHeight), string.Empty);
		
		// Reads the slots only when the cache flag is clear, as it is after returning from the
		// bonus gallery.
		if (!gameInfoLoaded)
		{
			if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
			{
			}
			else
			{
				for (int i = 1; i <= 3; i++)
				{
					string name = string.Empty;
					string level = string.Empty;
					LoadLevelInfoFromXml(i, out name, out level);
					PlayerPrefs.SetString("Name"+i.ToString(), name);
					PlayerPrefs.SetString("Level"+i.ToString(), level);
				}
			}
			gameInfoLoaded = true;
		}
		
		string[] savedGame = new string[2];
		// Only the name is used, as the player name for the loaded game; missing keys give empty
		// strings.
		savedGame[0] =  PlayerPrefs.GetString("Name" + selectedGameIndex.ToString(), string.Empty);
		savedGame[1] = PlayerPrefs.GetString("Level" + selectedGameIndex.ToString(), string.Empty);
		
		// Bouton Continuer
		GUI.SetNextControlName("continuer");
		if (GUI.Button(new Rect(optimalWidth/2 - 128, optimalHeight/2, 256, 30), "Continue Chapter"))
		{
			playerName = savedGame[0];
			// The name and slot are pushed to GameSettings first, and then LevelLoad.LoadSavedGame
			// is called.
			AdjustGameSettings();
			GetComponent<LevelLoad>().LoadSavedGame();
		}
		
		// Voir bonus
		GUI.SetNextControlName("bonus");
		if (GUI.Button(new Rect(optimalWidth/2 - 128, optimalHeight/2 + 50, 256, 30), "Bonus"))
		{
			audioSource.PlayOneShot(goSound);
			gameInfoLoaded = false;
			continuegame = false;
			bonus = true;
			changeMenuItems = true;
		}
		
		// Bouton Effacer Sauvegarde
		GUI.SetNextControlName("effacer");
		if (GUI.Button(new Rect(optimalWidth/2 - 128, optimalHeight/2 + 100, 256, 30), "Delete Save"))
		{
			// UpdateGameSettings first pulls the fields back from GameSettings, including the slot
			// index stored when the slot was picked, and that index chooses the save to erase.
			// Afterwards the play menu reloads the slots from the files.
			UpdateGameSettings();
			EraseSaveData(selectedGameIndex);
			audioSource.PlayOneShot(backSound);
			gameInfoLoaded = false;
			continuegame = false;
			play = true;
			changeMenuItems = true;
		}
		
		// Retour menu principal
		GUI.SetNextControlName("retour");
		if (GUI.Button(new Rect(50, optimalHeight - 100, 150, 75), "BACK"))
		{
			audioSource.PlayOneShot(backSound);
			gameInfoLoaded = false;
			continuegame = false;
			play = true;
			changeMenuItems = true;
		}
		if(!isPressingBack)
		{
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButton("360_BButton"))
			{
				isPressingBack = true;
				audioSource.PlayOneShot(backSound);
				gameInfoLoaded = false;
				continuegame = false;
				play = true;
				changeMenuItems = true;
			}
		}
		
		GUI.EndGroup();
		
		GUI.FocusControl(menuOptions[selectedMenuItem]);
		
		if(!isPressingGo)
		{
			if (Input.GetKeyDown(KeyCode.Return) || Input.GetButton("360_AButton"))
			{
				isPressingGo = true;
				string cont = GUI.GetNameOfFocusedControl();
				Debug.Log("cont= "+ cont);
				
				switch(cont)
				{
				case "continuer" :
					playerName = savedGame[0];	
					AdjustGameSettings();
					GetComponent<LevelLoad>().LoadSavedGame();
					break;
					
				case "bonus" :
					audioSource.PlayOneShot(goSound);
					gameInfoLoaded = false;
					continuegame = false;
					bonus = true;
					changeMenuItems = true;
					break;
					
				case "effacer" :
					UpdateGameSettings();
					EraseSaveData(selectedGameIndex);
					audioSource.PlayOneShot(backSound);
					gameInfoLoaded = false;
					continuegame = false;
					play = true;
					changeMenuItems = true;
					break;
					
				case "retour" :
					audioSource.PlayOneShot(backSound);
					gameInfoLoaded = false;
					continuegame = false;
					play = true;
					changeMenuItems = true;
					break;
				}
			}
		}
	}

	/// <summary>
	/// In the web player only the slot's PlayerPrefs cache is removed. On other platforms the save
	/// node is removed from both XML files first, and then the same PlayerPrefs keys are deleted.
	/// </summary>
	void EraseSaveData(int saveIndex)
	{
		if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
		{
			int BonusCount = GetComponent<GameSettings>().GetBonusCount();
			
			for (int i = 1; i <= BonusCount; i++)
			{
				PlayerPrefs.DeleteKey("G" + saveIndex.ToString() + "B" + i.ToString() + "M");
				PlayerPrefs.DeleteKey("G" + saveIndex.ToString() + "B" + i.ToString() + "T");
			}
			PlayerPrefs.DeleteKey("Name"+saveIndex.ToString());
			PlayerPrefs.DeleteKey("Level"+saveIndex.ToString());
		}
		else
		{
			string filePath = Application.dataPath + "/bchbzk.xml";
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			if(File.Exists(filePath))
			{
				xmlDoc.Load(filePath);
				XmlElement root = xmlDoc.DocumentElement;
				// Only direct children of the root are searched here, while the loaders search at
				// any depth; if several match, the last one found is removed.
				XmlNodeList saveList = root.ChildNodes;
				if (saveList != null)
				{
					XmlNode saveNode = null;
					foreach(XmlNode save in saveList)
					{
						if(save.Name == "save" + saveIndex.ToString())
						{
							saveNode = save;
						}
					}
					
					// The removal happens after the loop, so ChildNodes, a live list of the root's
					// children, is not changed while it is being enumerated. The file is rewritten
					// only when a node was found.
					if (saveNode != null)
					{
						root.RemoveChild(saveNode);
						xmlDoc.Save(filePath);
					}
				}
			}
			
			// The same removal, applied to the bonus file.
			filePath = Application.dataPath + "/milsabor.xml";
			xmlDoc = new XmlDocument();
			xmlDoc.XmlResolver = null;
			if(File.Exists(filePath))
			{
				xmlDoc.Load(filePath);
				XmlElement root = xmlDoc.DocumentElement;
				XmlNodeList saveList = root.ChildNodes;
				if (saveList != null)
				{
					XmlNode saveNode = null;
					foreach(XmlNode save in saveList)
					{
						if(save.Name == "save" + saveIndex.ToString())
						{
							saveNode = save;
						}
					}
					
					if (saveNode != null)
					{
						root.RemoveChild(saveNode);
						xmlDoc.Save(filePath);
					}
				}
			}
			
			int BonusCount = GetComponent<GameSettings>().GetBonusCount();
			
			for (int i = 1; i <= BonusCount; i++)
			{
				PlayerPrefs.DeleteKey("G" + saveIndex.ToString() + "B" + i.ToString() + "M");
				PlayerPrefs.DeleteKey("G" + saveIndex.ToString() + "B" + i.ToString() + "T");
			}
			
			PlayerPrefs.DeleteKey("Name"+saveIndex.ToString());
			PlayerPrefs.DeleteKey("Level"+saveIndex.ToString());
		}
	}

	/// <summary>
	/// Name entry and START for a fresh slot; BACK returns to the slot list.
	/// </summary>
	void showNewGameMenu()
	{
		if(changeMenuItems)
		{
			selectedMenuItem = 0;
			menuOptions = new string[]{"nom", "commencer", "retour"};
			changeMenuItems = false;
		}
		
		// Make a group on the center of the screen
		GUI.BeginGroup(new Rect(0, 0, optimalWidth, optimalHeight));
		
		// All buttons are displayed inside this group
		GUI.Box (new Rect(0, 0, optimalWidth, optimalHeight), string.Empty);
		
		GUI.Box (new Rect(optimalWidth/2 - 115, optimalHeight/2 + 100, 290, 30), string.Empty);
		GUI.Label (new Rect(optimalWidth/2 - 105, optimalHeight/2 + 105, 110, 30), "Your name:");
		GUI.SetNextControlName("nom");
		// The text field caps the name at 8 characters, and its value is written back on every
		// pass.
		playerName = GUI.TextField (new Rect(optimalWidth/2 - 10, optimalHeight/2 + 105, 150, 20), playerName, 8);
		
		// Bouton commencer
		GUI.SetNextControlName("commencer");
		if (GUI.Button(new Rect(optimalWidth/2 - 75, optimalHeight/2 + 150, 150, 50), "START"))
		{
			// WaitForSeconds counts scaled time, so with a scale of 0 the fade coroutine would
			// never reach the load.
			Time.timeScale = 1;
			AdjustGameSettings();
			// Loads scene index 1 after a 2 s fade; the settings, including the typed name, are
			// pushed to GameSettings just before.
			StartCoroutine(FadeLoadLevel(1, 2f));
		}
		
		// Retour menu principal
		GUI.SetNextControlName("retour");
		if (GUI.Button(new Rect(50, optimalHeight - 100, 150, 75), "BACK"))
		{
			audioSource.PlayOneShot(backSound);
			newgame = false;
			play = true;
			changeMenuItems = true;
		}
		if(!isPressingBack)
		{
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButton("360_BButton"))
			{
				isPressingBack = true;
				audioSource.PlayOneShot(backSound);
				newgame = false;
				play = true;
				changeMenuItems = true;
			}
		}
		
		GUI.EndGroup();
		
		GUI.FocusControl(menuOptions[selectedMenuItem]);
		
		if(!isPressingGo)
		{
			if (Input.GetKeyDown(KeyCode.Return) || Input.GetButton("360_AButton"))
			{
				isPressingGo = true;
				string cont = GUI.GetNameOfFocusedControl();
				Debug.Log("cont= "+ cont);
				
				switch(cont)
				{
				// Return on the text field does nothing; the player moves down to START to begin.
				case "nom" :
					break;
					
				case "commencer" :
					Time.timeScale = 1;
					AdjustGameSettings();
					StartCoroutine(FadeLoadLevel(1, 2f));
					break;
					
				case "retour" :
					audioSource.PlayOneShot(backSound);
					newgame = false;
					play = true;
					changeMenuItems = true;
					break;
				}
			}
		}
	}

	void showOptions()
	{
		// When we enter this menu, we adjust the variables with the settings currently saved.
		UpdateGameSettings();
		
		// If we came from main menu
		if(changeMenuItems)
		{
			selectedMenuItem = 0;
			menuOptions = new string[]{"inverser", "musique", "effets", "axe", "retour"};
			changeMenuItems = false;
		}
		
		// Make a group on the center of the screen
		GUI.BeginGroup(new Rect(0, 0, optimalWidth, optimalHeight));
		
		// All buttons are displayed inside this group
		GUI.Box (new Rect(0, 0, optimalWidth, optimalHeight), string.Empty);
		
		// Invert rotation toggle button
		GUI.Label (new Rect(75, 117, 300, 30), "Invert axis rotation");
		// The toggle and sliders work on the fields just pulled from GameSettings, and
		// AdjustGameSettings at the end writes them back, so GameSettings holds the current values
		// after every pass.
		GUI.SetNextControlName("inverser");
		invertControls = GUI.Toggle(new Rect (40, 110, 36, 34),  invertControls, string.Empty);
		
		// Sound adjustment
		GUI.Label (new Rect(40, 150, 200, 30), " Music Volume");
		GUI.SetNextControlName("musique");
		// The volume sliders range from 0 to 1 and axis speed from 0.1 to 2; the D-pad handling
		// below keeps the same bounds.
		musicVolumeValue = GUI.HorizontalSlider(new Rect(240, 155, 169, 30), musicVolumeValue, 0, 1);
		
		GUI.Label (new Rect(40, 190, 200, 30), "Effects Volume");
		GUI.SetNextControlName("effets");
		effectsVolumeValue = GUI.HorizontalSlider(new Rect(240, 195, 169, 30), effectsVolumeValue, 0, 1);
		
		GUI.Label (new Rect(40, 230, 200, 30), "Axis Speed");
		GUI.SetNextControlName("axe");
		axeRotationSpeedValue = GUI.HorizontalSlider(new Rect(240, 235, 169, 30), axeRotationSpeedValue, 0.1f, 2);
		
		// Bouton retour
		GUI.SetNextControlName("retour");
		if (GUI.Button(new Rect(50, optimalHeight - 100, 150, 75), "BACK"))
		{
			options = false;
			main = true;
			changeMenuItems = true;
		}
		if(!isPressingBack)
		{
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButton("360_BButton"))
			{
				isPressingBack = true;
				options = false;
				main = true;
				changeMenuItems = true;
			}
		}
		
		GUI.EndGroup();
		
		GUI.FocusControl(menuOptions[selectedMenuItem]);
		
		if(!isPressingGo)
		{
			if (Input.GetKeyDown(KeyCode.Return) || Input.GetButton("360_AButton"))
			{
				isPressingGo = true;
				string cont = GUI.GetNameOfFocusedControl();
				Debug.Log("cont= "+ cont);
				
				switch(cont)
				{
				case "inverser" :
					invertControls = !invertControls;
					break;
					
				// Return on a slider does nothing; its value changes with left and right.
				case "musique" :
					break;
					
				case "effets" :
					break;
					
				case "axe" :
					break;
					
				case "retour" :
					options = false;
					main = true;
					changeMenuItems = true;
					break;
				}
			}
		}
		
		
		
		// Left and right step the focused setting once per press, volumes by 0.05 and axis speed
		// by 0.1, clamped to the slider ranges.
		float DPadHorizontal = Input.GetAxisRaw("360_HorizontalDPad");
		bool DPadLeft = (DPadHorizontal < -0.6f);
		bool DPadRight = (DPadHorizontal > +0.6f);
		
		float DPadVertical = Input.GetAxisRaw("360_VerticalDPad");
		bool DPadUp = (DPadVertical < -0.6f);
		bool DPadDown = (DPadVertical > +0.6f);
		
		if (Input.GetKeyDown(KeyCode.LeftArrow) || (DPadLeft && !isPressingDPad)
		)
		{
			isPressingDPad = true;
			
			string cont = GUI.GetNameOfFocusedControl();
			Debug.Log("cont= "+ cont);
			
			switch(cont)
			{
			case "inverser" :
				break;
				
			case "musique" :
				// Example: 0.03 - 0.05 = -0.02, clamped to 0.
				musicVolumeValue -= 0.05f;
				if(musicVolumeValue < 0)
				{
					musicVolumeValue = 0;
				}
				Debug.Log ("musicVolumeValue:" + musicVolumeValue);
				break;
				
			case "effets" :
				effectsVolumeValue -= 0.05f;
				if(effectsVolumeValue < 0)
				{
					effectsVolumeValue = 0;
				}
				break;
				
			case "axe" :
				// Example: 0.15 - 0.1 = 0.05, raised to the 0.1 floor.
				axeRotationSpeedValue -= 0.1f;
				if(axeRotationSpeedValue < 0.1f)
				{
					axeRotationSpeedValue = 0.1f;
				}
				break;
				
			case "retour" :
				break;
			}
		}
		
		if (Input.GetKeyDown(KeyCode.RightArrow) || (DPadRight && !isPressingDPad)
		)
		{
			isPressingDPad = true;
			
			
			string cont = GUI.GetNameOfFocusedControl();
			Debug.Log("cont= "+ cont);
			
			switch(cont)
			{
			case "inverser" :
				break;
				
			case "musique" :
				// Example: 0.98 + 0.05 = 1.03, clamped to 1.
				musicVolumeValue += 0.05f;
				if(musicVolumeValue > 1)
				{
					musicVolumeValue = 1;
				}
				Debug.Log ("musicVolumeValue:" + musicVolumeValue);
				break;
				
			case "effets" :
				effectsVolumeValue += 0.05f;
				if(effectsVolumeValue > 1)
				{
					effectsVolumeValue = 1;
				}
				break;
				
			case "axe" :
				axeRotationSpeedValue += 0.1f;
				if(axeRotationSpeedValue > 2)
				{
					axeRotationSpeedValue = 2;
				}
				break;
				
			case "retour" :
				break;
			}
		}
		
		
		// Releases the D-pad latch once neither horizontal nor vertical direction is pressed.
		if(isPressingDPad && !DPadRight && !DPadLeft && !DPadUp && !DPadDown)
		{
			isPressingDPad = false;
		}
		
		// Save the game settings again since the user may have changed them
		AdjustGameSettings();
	}

	/// <summary>
	/// Credits page with a single BACK control.
	/// </summary>
	void showCredits()
	{
		
		if(changeMenuItems)
		{
			selectedMenuItem = 0;
			// With a single entry, menuSelection keeps the index at 0 in both directions, so focus
			// stays on BACK.
			menuOptions = new string[]{"retour"};
			changeMenuItems = false;
		}
		
		// Make a group on the center of the screen
		GUI.BeginGroup(new Rect(0, 0, optimalWidth, optimalHeight));
		
		GUI.Box (new Rect(0, 0, optimalWidth, optimalHeight), string.Empty);
		
		GUI.Box (new Rect(optimalWidth/2 - 175, 50, 350, 500), string.Empty);
		GUI.Box (new Rect(optimalWidth/2 - 175, 50, 350, 500), "" +
		         "\n Jordan Blake" +
		         "\n Programmer" +       
		         "\n" +
		         "\n Casey Morgan" +   
		         "\n Graphic and Sound Designer" + 
		         "\n" +
		         "\n Riley Quinn" +    
		         "\n Game and Level designer" +
		         "\n" +
		         "\n Taylor Reed" +       
		         "\n Producer" +
		         "\n" +
		         "\n Avery Stone" + 
		         "\n Game Designer and Ergonomist" + 
		         "\n" +
		         "\n Drew Parker" +
		         "\n Graphic Designer" +  
		         "\n" +
		         "\n* * * * * * *" +
		         "\n In memory of Morgan Hale" + 
		         "\n " +
		         "\n Thank you for playing" + 
		         "\n (-----------------)");
		
		
		
		
		// Bouton retour
		GUI.SetNextControlName("retour");
		if (GUI.Button(new Rect(50, optimalHeight - 100, 150, 75), "BACK"))
		{
			audioSource.PlayOneShot(backSound);
			credits = false;
			main = true;
			changeMenuItems = true;
		}
		
		if(!isPressingBack)
		{
			if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButton("360_BButton"))
			{
				isPressingBack = true;
				audioSource.PlayOneShot(backSound);
				credits = false;
				main = true;
				changeMenuItems = true;
			}
		}
		
		GUI.EndGroup();
		
		GUI.FocusControl(menuOptions[selectedMenuItem]);
		
		if(!isPressingGo)
		{
			if (Input.GetKeyDown(KeyCode.Return) || Input.GetButton("360_AButton"))
			{
				isPressingGo = true;
				string cont = GUI.GetNameOfFocusedControl();
				Debug.Log("cont= "+ cont);
				
				switch(cont)
				{
				case "retour" :
					audioSource.PlayOneShot(backSound);
					credits = false;
					main = true;
					changeMenuItems = true;
					
					break;
				}
			}
		}
		
	}

	void OnGUI ()
	{
		// The skin is reset on every pass because the menus switch to other skins around some
		// controls.
		GUI.skin = newSkin;

		// Example: a 1920 by 1080 screen gives (2, 1.8), so the 960 by 600 layout fills the screen
		// with different horizontal and vertical factors instead of keeping its aspect.
		scale.x = Screen.width / optimalWidth;
		scale.y = Screen.height / optimalHeight;
		scale.z = 1;

		// The previous matrix is restored at the end, so later GUI code is not drawn with this
		// scale.
		Matrix4x4 oldMatrix = GUI.matrix;

		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);

		// Main menu
		if(main)
			showMainMenu();
		
		// Play menu
		if(play)
			showPlayMenu();
		
		// Bonus menu
		if(bonus)
			showBonusMenu();
		
		// New game menu
		else if(newgame)
			showNewGameMenu();
		else if(continuegame)
			showContinueGameMenu();
		

		
		
		// Options menu
		else if(options)
			showOptions();
		
		// Credits menu
		else if(credits)
			showCredits();
		
		
		GUI.matrix = oldMatrix;

	}

	// Set up the game to reflect the values on the options menu
	void AdjustGameSettings()
	{
		// Pushes the six menu values to GameSettings; UpdateGameSettings does the reverse and
		// reads the same six.
		GetComponent<GameSettings>().SetPlayerName(playerName);
		GetComponent<GameSettings>().SetSavedGameIndex(selectedGameIndex);
		GetComponent<GameSettings>().SetInvertedControls(invertControls);
		GetComponent<GameSettings>().SetMusicVolume(musicVolumeValue);
		GetComponent<GameSettings>().SetEffectsVolume(effectsVolumeValue);
		GetComponent<GameSettings>().SetAxeRotationSpeed(axeRotationSpeedValue);
	}

	// Update the game settings to reflect the options menu
	void UpdateGameSettings()
	{
		// Overwrites the menu fields, including selectedGameIndex and playerName, with whatever
		// GameSettings currently holds.
		playerName = GetComponent<GameSettings>().GetPlayerName();
		selectedGameIndex = GetComponent<GameSettings>().GetSavedGameIndex();
		invertControls = GetComponent<GameSettings>().GetInvertedControls();
		musicVolumeValue = GetComponent<GameSettings>().GetMusicVolume();
		effectsVolumeValue = GetComponent<GameSettings>().GetEffectsVolume();
		axeRotationSpeedValue = GetComponent<GameSettings>().GetAxeRotationSpeed();
	}

	/// <summary>
	/// Returns the index moved one step with wrap-around; any direction other than "up" or "down"
	/// returns it unchanged. Example with 5 items: 4 going down gives 0, and 0 going up gives 4. On
	/// an empty list, 0 going up gives -1 and 0 going down gives 1; the menus reset the index to 0
	/// whenever they rebuild the list.
	/// </summary>
	int menuSelection(string[] menuItems, int selectedItem, string direction)
	{
		// 1) down : bas -> retour au premier item
		//		 autre -> +1
		// 2) up : premier-> retour en bas
		//		  autre -> -1
		if(direction == "up")
		{
			if(selectedItem == 0)
				selectedItem = menuItems.Length - 1;
			else
				selectedItem = selectedItem - 1;
		}
		if(direction == "down")
		{
			if(selectedItem == menuItems.Length - 1)
				selectedItem = 0;
			else
				selectedItem = selectedItem + 1;
		}
		return selectedItem;
	}
}
