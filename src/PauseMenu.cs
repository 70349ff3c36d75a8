/*
 * Toggles a pause screen with Escape, P or the gamepad start button: timeScale drops to 0, the
 * effects volume is muted, and OnGUI draws either the main pause list or an options panel laid out
 * in 960×600 units. Keyboard and D-pad input move selectedMenuItem through menuOptions, the array
 * of control names the current panel rebuilds whenever changeMenuItems is set, and
 * GUI.FocusControl turns that index into the focused widget so Enter or the A button can act on
 * it. The four setting values are static and are copied into the GameSettings component on the
 * same object by AdjustGameSettings; UpdateGameSettings reads them back once in Start. Resuming,
 * restarting and quitting all put back timeScale and the saved effects volume.
 */
using UnityEngine;
using System.Collections;

public class PauseMenu : MonoBehaviour {

	// largeur et hauteur du menu
	private float optimalWidth = 960;
	/// <summary>
	/// OnGUI scales by the screen's ratio to this size, so a 1920×1200 screen gives a scale of 2 on
	/// both axes and every Rect here is in 960×600 units.
	/// </summary>
	private float optimalHeight = 600;
  
	private Vector3 scale;
	
	public GUISkin newSkin;

	/// <summary>
	/// pause is the toggled state; pauseMain and options pick the panel OnGUI draws, with pauseMain
	/// checked first.
	/// </summary>
	private bool pause = false;
	private bool pauseMain = false;
	private bool options = false;
	
	/// <summary>
	/// Holds the real effects volume while paused, when effectsVolumeValue is forced to 0; the
	/// options slider edits this copy and it is written back on resume, restart or quit.
	/// </summary>
	private float tempEffectsVolumeValue = 0.5f;

	/// <summary>
	/// Static, so they are shared by every PauseMenu instance; Start still overwrites them from
	/// GameSettings.
	/// </summary>
	private static float musicVolumeValue = 0.5f;
	private static float effectsVolumeValue = 0.5f;
	
	private static float axeRotationSpeedValue = 1.0f;
	
	private static bool invertControls = false;
	
	private bool changingLevel = false;
	/// <summary>
	/// Control names of the panel on screen, in navigation order; each must match a
	/// SetNextControlName call or FocusControl finds nothing.
	/// </summary>
	private string[] menuOptions;
	private int selectedMenuItem = 0;
	private bool changeMenuItems = true;
	private bool isPressingDPad = false;
	/// <summary>
	/// Set on Enter or A so one press fires one action; only cleared in Update when the key or
	/// button is released.
	/// </summary>
	private bool isPressingGo = false;
	
	
	void Start() {
		
		// Loading saved settings first means the first AdjustGameSettings pushes back the stored
		// values, not the 0.5 defaults.
		UpdateGameSettings();
	}
	
 	void Update() {

	// Echap or P from keyboard, start button from gamepad
   	if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P) || Input.GetButtonDown ("360_StartButton")) {
	// invert pause state
   	pause = !pause;
 			
		if (pause) {
			// WaitForSeconds runs on scaled time, so every path into FadeLoadLevel sets timeScale
			// back to 1 before starting it.
			Time.timeScale = 0;
			
			pauseMain = true;
			changeMenuItems = true;
			
			// Save before muting; in the other order the saved value would be 0.
			tempEffectsVolumeValue = effectsVolumeValue;
			effectsVolumeValue = 0;
			
			AdjustGameSettings();
		} else {
			Time.timeScale = 1;
			
			pauseMain = false;
			options = false;			
			
			effectsVolumeValue = tempEffectsVolumeValue;
			
			AdjustGameSettings();

		}
		
	}
		
		//if IHM is displayed / game is paused
		if(pause){
			//menu handling
			float arrowVertValue = Input.GetAxisRaw("360_VerticalDPad");
			// Same dead-zone and latch scheme as the cutscene menu: a held D-pad moves the
			// selection once per push. The latch is shared with the options' horizontal D-pad,
			// so both must be centred to release it.
			bool isMovingVerticalDown = arrowVertValue < -0.6f;
			// Above 0.6 counts as pressed, so a half-pushed D-pad does nothing.
			bool isMovingVerticalUp = arrowVertValue > 0.6f;
			
			if (Input.GetKeyDown(KeyCode.DownArrow) || (isMovingVerticalDown && !isPressingDPad)) {
				isPressingDPad = true;
				selectedMenuItem = menuSelection(menuOptions,selectedMenuItem,"down");
			}		
			if (Input.GetKeyDown(KeyCode.UpArrow) || (isMovingVerticalUp && !isPressingDPad)) {				
				isPressingDPad = true;				
				selectedMenuItem = menuSelection(menuOptions,selectedMenuItem,"up");				
			}
			if(isPressingDPad && !isMovingVerticalUp && !isMovingVerticalDown && Mathf.Abs(Input.GetAxisRaw("360_HorizontalDPad")) <= 0.3f) {
				isPressingDPad = false;
			}

		}
		
		// Released whatever the pause state: resuming with Enter lets the key go while unpaused.
		if(isPressingGo) {
			if(Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("360_AButton"))
				isPressingGo = false;
		}

 	}

	private void showPauseMenu() {
		
		if(changeMenuItems){
			
			selectedMenuItem = 0;
			menuOptions = new string[5];
			menuOptions[0] = "continuer";
			menuOptions[1] = "options";
			menuOptions[2] = "recommencer";
			menuOptions[3] = "quitter";
			menuOptions[4] = "facebook";
			
			changeMenuItems = false;
		}
		
		
		//Creation of a Screen
    	GUI.BeginGroup (new Rect (0, 0, optimalWidth, optimalHeight));
			// Fond PAUSE
    	    GUI.Box (new Rect (0,0,optimalWidth, optimalHeight), string.Empty);
			// pause
   	   		GUI.Box (new Rect (0,0,optimalWidth, optimalHeight), string.Empty);
			// pause
		 	GUI.Box (new Rect (optimalWidth/2-50, 100, 100, 30), "PAUSE");
			
			//Continue Button
   	   		GUI.SetNextControlName ("continuer");

   	    	// Mirrors the "continuer" case handled by Enter or A below; both paths must make the
   	    	// same state changes.
   	    	if (GUI.Button (new Rect (optimalWidth/2-50, 200, 100, 30), "Continue")) {
   				Time.timeScale = 1;
	
				effectsVolumeValue = tempEffectsVolumeValue;
				AdjustGameSettings();
				
   				pause = false;
				changeMenuItems = true;
				pauseMain = false;
			}
			
			
			//Options Button
			GUI.SetNextControlName ("options");

			if (GUI.Button (new Rect (optimalWidth/2-50, 250, 100, 30), "Options")) {
				options = true;
				changeMenuItems = true;
				pauseMain = false;
			}
			//Restart Button
			GUI.SetNextControlName ("recommencer");

			if (GUI.Button (new Rect (optimalWidth/2-100, 300, 200, 30), "Restart the chapter")) {
				
				// timeScale and the effects volume are reset before loading because they carry over
				// into the next scene.
				Time.timeScale = 1;
				effectsVolumeValue = tempEffectsVolumeValue;
				AdjustGameSettings();
				changeMenuItems = true;
				// Reloads the current scene index; changingLevel in FadeLoadLevel makes repeated
				// presses during the fade do nothing.
				StartCoroutine(FadeLoadLevel(Application.loadedLevel, 1));
			}
			//Quit Button
			GUI.SetNextControlName ("quitter");

			if (GUI.Button (new Rect (optimalWidth/2-100, 350, 200, 30), "Quit")) {
				Time.timeScale = 1;
				effectsVolumeValue = tempEffectsVolumeValue;
				AdjustGameSettings();
				StartCoroutine(FadeLoadLevel(0, 1));
			}
			
			//Facebook Button
			GUI.SetNextControlName ("facebook");

			if (GUI.Button (new Rect (50, optimalHeight-110, 250, 60), "Support us !\nLike our facebook page !")) {			
				// Web player builds open the page through browser JavaScript, other platforms hand
				// the URL to the system.
				if(Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer){					
					Application.ExternalEval("window.open('https://www.facebook.com/ExampleGamePage')");
				}else{			
					Application.OpenURL("https://www.facebook.com/ExampleGamePage");
				}
			}
	

   		GUI.EndGroup();
   		

		// Called after the controls are declared so the named control exists on this GUI pass.
		GUI.FocusControl (menuOptions[selectedMenuItem]);
		
		if(!isPressingGo) {
			// GetButton is true while held, so the isPressingGo latch is what keeps a held A
			// button from firing every pass.
			if(Input.GetKeyDown(KeyCode.Return) || Input.GetButton ("360_AButton")) {
			isPressingGo = true;
			
				// The action is chosen by the focused control's name, so a name here must match
				// both menuOptions and SetNextControlName.
				string cont = GUI.GetNameOfFocusedControl();
		
				Debug.Log("cont= "+cont);
				
				switch (cont) {
				case "continuer":
					Time.timeScale = 1;
					effectsVolumeValue = tempEffectsVolumeValue;
					AdjustGameSettings();
					
					pause = false;
					changeMenuItems = true;
					pauseMain = false;
					break;
				case "options":
					options = true;
					changeMenuItems = true;
					pauseMain = false;
					break;
				case "recommencer":
					Time.timeScale = 1;
					effectsVolumeValue = tempEffectsVolumeValue;
					AdjustGameSettings();
					changeMenuItems = true;
					StartCoroutine(FadeLoadLevel(Application.loadedLevel, 1));
					break;
				case "quitter":
					Time.timeScale = 1;
					effectsVolumeValue = tempEffectsVolumeValue;
					AdjustGameSettings();
					StartCoroutine(FadeLoadLevel(0, 1));
					break;
				case "facebook":
					if(Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer){					
						Application.ExternalEval("window.open('https://www.facebook.com/ExampleGamePage')");
					}else{			
						Application.OpenURL("https://www.facebook.com/ExampleGamePage");
					}
					break;

				}
			
			}
		}
	}
	
	/// <summary>
	/// Sliders and the toggle write straight into the fields; left or right on the focused control
	/// steps music and effects by 0.05 within 0 to 1, and axis speed by 0.1 within 0.1 to 2.
	/// </summary>
	private void showOptions() {
	
		if(changeMenuItems){
			
			selectedMenuItem = 0;
			menuOptions = new string[5];
			menuOptions[0] = "inverser";
			menuOptions[1] = "musique";
			menuOptions[2] = "effets";
			menuOptions[3] = "axe";
			menuOptions[4] = "retour";
			
			changeMenuItems = false;
		}
		
		
		GUI.BeginGroup (new Rect (0, 0, optimalWidth, optimalHeight));
		
		GUI.Box (new Rect (0,0,optimalWidth, optimalHeight), string.Empty);
		GUI.Box (new Rect (0,0, optimalWidth, optimalHeight), string.Empty);
		
   		//reverse controls
 		GUI.Label (new Rect (75, 117, 300, 30),  "Inverser sens de rotation de l'axe");		

		GUI.SetNextControlName ("inverser");		
  		invertControls = GUI.Toggle (new Rect (40,110,36,34), invertControls, string.Empty);
		
		//music bar
		GUI.Label (new Rect (40, 150, 200, 30),  "Volume Musique");
		GUI.SetNextControlName ("musique");		
		musicVolumeValue = GUI.HorizontalSlider (new Rect (240,155,169,30), musicVolumeValue, 0.0f, 1.0f);
		
		//effects bar
   		GUI.Label (new Rect (40, 190, 200, 30),  "Volume Effets");
		GUI.SetNextControlName ("effets");		
   		// Edits the saved copy, so effects stay muted while paused and the new level takes effect
   		// on resume.
   		tempEffectsVolumeValue = GUI.HorizontalSlider (new Rect (240,195,169,30), tempEffectsVolumeValue, 0.0f, 1.0f);
			
   		//Axe speed bar
 		GUI.Label (new Rect (40, 230, 200, 30),  "Vitesse Axe");
		GUI.SetNextControlName ("axe");
   		axeRotationSpeedValue = GUI.HorizontalSlider (new Rect (240,235,169,30), axeRotationSpeedValue, 0.1f, 2.0f);
		
		//Back Button
		GUI.SetNextControlName ("retour");
   		if (GUI.Button (new Rect (50,optimalHeight-100,150,75), "Back")) {
			options = false;
			pauseMain = true;
			changeMenuItems = true;
		}
   		
   		GUI.EndGroup();
		
		// button control
		GUI.FocusControl (menuOptions[selectedMenuItem]);

		if(!isPressingGo) {
			// Uses GetButtonDown, unlike the pause list, so a held A button fires only on the
			// first frame.
			if(Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown ("360_AButton")) {
			isPressingGo = true;
			
				string cont = GUI.GetNameOfFocusedControl();
		
				Debug.Log("cont= "+cont);
				
				switch (cont) {
				case "inverser":
					invertControls = !invertControls;
					break;
				// Sliders ignore Enter and A; they only change with left and right.
				case "musique":					
					break;
				case "effets":					
					break;
				case "axe":					
					break;
				case "retour":
					options = false;
					pauseMain = true;
					changeMenuItems = true;
					break;
				}
			
			}
		}            
		
		float arrowHorizValue = Input.GetAxisRaw("360_HorizontalDPad");
		// A lower threshold than the vertical 0.6, so a smaller horizontal push already counts.
		bool isMovingHorizontalLeft = (arrowHorizValue < -0.3);
		bool isMovingHorizontalRight = (arrowHorizValue > 0.3);
			
		if (Input.GetKeyDown(KeyCode.LeftArrow) || (isMovingHorizontalLeft && !isPressingDPad)) {
			isPressingDPad = true;
			string cont = GUI.GetNameOfFocusedControl();
		
			Debug.Log("cont= "+cont);
			
			switch (cont) {					
				case "inverser":
					break;
				case "musique":
					musicVolumeValue -= 0.05f;
					if(musicVolumeValue < 0) {
						musicVolumeValue = 0;
					}						
					Debug.Log("musicVolumeValue:"+musicVolumeValue);
					break;
				case "effets":
					tempEffectsVolumeValue -= 0.05f;
					if(tempEffectsVolumeValue < 0) {
						tempEffectsVolumeValue = 0;
					}				
					break;
				case "axe":
					// Clamped to the slider's minimum: from 0.15 one step gives 0.05, raised to
					// 0.1.
					axeRotationSpeedValue -= 0.1f;
					if(axeRotationSpeedValue < 0.1f) {
						axeRotationSpeedValue = 0.1f;
					}					
					break;
				case "retour":
					break;
			}			
					
		}		
		if (Input.GetKeyDown(KeyCode.RightArrow) || (isMovingHorizontalRight && !isPressingDPad)) {
			isPressingDPad = true;
			string cont = GUI.GetNameOfFocusedControl();
		
			Debug.Log("cont= "+cont);
			
			switch (cont) {
				case "inverser":
					break;
				case "musique":
					musicVolumeValue += 0.05f;
					if(musicVolumeValue > 1) {
						musicVolumeValue = 1;
					}					
					Debug.Log("musicVolumeValue:"+musicVolumeValue);
					break;
				case "effets":
					tempEffectsVolumeValue += 0.05f;
					if(tempEffectsVolumeValue > 1) {
						tempEffectsVolumeValue = 1;
					}					
					break;
				case "axe":
					axeRotationSpeedValue += 0.1f;
					if(axeRotationSpeedValue > 2.0f) {
						axeRotationSpeedValue = 2.0f;
					}					
					break;
				case "retour":
					break;
			}				
		}
		// The latch is shared with vertical navigation and released here only when both axes are
		// centred.
		if(isPressingDPad && !isMovingHorizontalRight && !isMovingHorizontalLeft && Mathf.Abs(Input.GetAxisRaw("360_VerticalDPad")) <= 0.6f) {
			isPressingDPad = false;
		}
		
		// Runs on every GUI pass while options are open, so changes reach GameSettings at once;
		// effectsVolumeValue is still 0 at this point.
		AdjustGameSettings();
	}
	
	/**
	* 	FadeLoadLevel
	* 	Permet de faire un fondu au noir puis charge le level demandé apres le court d'un délais
	*/
	IEnumerator FadeLoadLevel (int levelIndex, float duration) {

		//if level is not changing already
		if(!changingLevel){
			changingLevel = true;
			GetComponent<CameraFadeScreen>().StartFade(Color.black, duration);
			yield return new WaitForSeconds(duration);
			Application.LoadLevel(levelIndex);
		}		
		yield return new WaitForSeconds(duration);
	}

	/// <summary>
	/// The GUI matrix is scaled only for this script's drawing and put back at the end, so other
	/// GUI code keeps the identity layout.
	/// </summary>
	void OnGUI() {
	
		GUI.skin = newSkin;
		
		//calculating automatically the screen ratio
		scale.x = Screen.width / optimalWidth;
		scale.y = Screen.height / optimalHeight;
		scale.z = 1;
		
		var svMat = GUI.matrix;				
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);

		// if IHM is displayed / game is paused
		if(pauseMain) {
			showPauseMenu();
		}else if(options) {
			showOptions();
		}		
		GUI.matrix = svMat;
	
	}
	
	/**
	* 	AdjustGameSettings
	*/
	private void AdjustGameSettings(){
		
		GetComponent<GameSettings>().SetInvertedControls(invertControls);
		GetComponent<GameSettings>().SetMusicVolume(musicVolumeValue);
		GetComponent<GameSettings>().SetEffectsVolume(effectsVolumeValue);
		GetComponent<GameSettings>().SetAxeRotationSpeed(axeRotationSpeedValue);
	}

	/**
	* 	UpdateGameSettings
	*/
	private void UpdateGameSettings(){
		
		invertControls = GetComponent<GameSettings>().GetInvertedControls();
		musicVolumeValue = GetComponent<GameSettings>().GetMusicVolume();
		effectsVolumeValue = GetComponent<GameSettings>().GetEffectsVolume();
		axeRotationSpeedValue = GetComponent<GameSettings>().GetAxeRotationSpeed();
	}
	
	/**
	* 	menuSelection
	*/
	private int menuSelection(string[] menuItems, int selectedItem, string direction){		
	
		if(direction == "up"){				
			if(selectedItem == 0 ){
				selectedItem = menuItems.Length-1;
			}else{
				selectedItem--;
			}				
		}
		
		if(direction == "down"){
			if(selectedItem == menuItems.Length-1 ){
				selectedItem = 0;
			}else{
				selectedItem++;
			}
		}		
		
		return selectedItem;	
	}
	
}
