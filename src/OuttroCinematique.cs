using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;

/// <summary>
/// End-of-game cutscene: each NEXT press moves the camera to the next waypoint, and past the last
/// one the bonus state is checked to offer the secret level, a restart or the main menu.
/// </summary>
public class OuttroCinematique : MonoBehaviour {

	private Vector3 scale;
	
	public GUISkin newSkin;
	
	public Transform[] cameraPath;                     // The different control points for the coordinates
	public float travelDuration = 1.0f;
	private Vector3 velocity = Vector3.zero;           // The variable used for the smoothing function                      
	public float distanceThreshold = 0.1f;              // The thresold from the position that we need to go so we don't take a long time to go where we are going

	private int currentIndex = -1;                     // The current index position of the camera
	
	private bool sequenceStarted = false;
	private bool sequenceCompleted = false;
	private bool bonusInfoLoaded = false;
	private bool bonusLevelUnlocked = false;
	private bool changingLevel = false;

	private bool lastScreen = false;
	
	private float optimalWidth = 960;
	private float optimalHeight = 600;
	
	private string[] menuOptions;
	private int selectedMenuItem = 0;
	private bool changeMenuItems = true;
	private bool isPressingDPad = false;
	private bool isPressingGo = false;

	public bool test = false;
	
	
	void Start() {
	}
	
	void Update() {

		// If we started the sequence
		if(sequenceStarted && !sequenceCompleted) {			
			// SmoothDamp eases toward the current waypoint over travelDuration, keeping velocity
			// between frames; currentIndex is at least 0 here because sequenceStarted is only set
			// alongside an increment or by StartCutscene, which starts at the first point.
			transform.position = Vector3.SmoothDamp(transform.position, cameraPath[currentIndex].position, ref velocity, travelDuration);
		}


		//menu-------------		
		float arrowVertValue = Input.GetAxisRaw("360_VerticalDPad");
		// The D-pad axis counts as pressed beyond ±0.6 so small drift does not move the selection.
		bool isMovingVerticalDown = arrowVertValue < -0.6f;
		bool isMovingVerticalUp = arrowVertValue > 0.6f;
		
		// isPressingDPad makes a held D-pad move the selection once; keyboard arrows need no latch
		// because GetKeyDown fires only on the press frame.
		if (Input.GetKeyDown(KeyCode.DownArrow) || (isMovingVerticalDown && !isPressingDPad)) {
			isPressingDPad = true;
			selectedMenuItem = menuSelection(menuOptions,selectedMenuItem,"down");
		}		
		if (Input.GetKeyDown(KeyCode.UpArrow) || (isMovingVerticalUp && !isPressingDPad)) {				
			isPressingDPad = true;				
			selectedMenuItem = menuSelection(menuOptions,selectedMenuItem,"up");				
		}
		// The latch is released only once the axis returns inside the dead zone.
		if(isPressingDPad && !isMovingVerticalUp && !isMovingVerticalDown) {
			isPressingDPad = false;
		}
		
		// isPressingGo blocks repeat confirms until Return or the A button is released, since
		// OnGUI polls GetButton, which stays true while held.
		if(isPressingGo) {
			if(Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("360_AButton"))
				isPressingGo = false;
		}
		
		
		
	}
	
	/**
	*	StartCutscene
	* 	Lance la cinématique pour bouger la caméra
	* 
	*/
	public void StartCutscene(){
		
		// We start the sequence
		if(!sequenceStarted){			
			sequenceStarted = true;
			currentIndex = 0;
		}
	}
	
	/**
	* 	FadeLoadLevel
	* 	Permet de faire un fondu au noir puis charge le level demandé apres le court d'un délais
	*/
	IEnumerator FadeLoadLevel (int levelIndex, float duration) {

		//if level is not changing already
		if(!changingLevel){
			changingLevel = true;
			// The fade and the wait share one duration, so the scene loads just as the screen
			// reaches black.
			GetComponent<CameraFadeScreen>().StartFade(Color.black, duration);
			yield return new WaitForSeconds(duration);
			// changingLevel is never reset, so any later call on this component skips loading;
			// this guards against several buttons or frames starting overlapping loads.
			Application.LoadLevel(levelIndex);
		}		
		yield return new WaitForSeconds(duration);
	}
	
	/**
	* 	HasUnlockedBonusLevel
	* 	Permet de determiner si le level bonus est debloqué
	*/
	private bool HasUnlockedBonusLevel(){
		
		int bonusCount = GetComponent<GameSettings>().GetBonusCount();
		int gameIndex = GetComponent<GameSettings>().GetSavedGameIndex();

		// Outside the web player the XML save is copied into PlayerPrefs first, so the check below
		// always reads PlayerPrefs on every platform.
		if(Application.platform != RuntimePlatform.OSXWebPlayer && Application.platform != RuntimePlatform.WindowsWebPlayer){				
			// put info from the xml save file into player prefs
			string pName = string.Empty;
			string[,] bonusList = new string[bonusCount, 2];			
			
			LoadBonusInfoFromXml(gameIndex, out pName, out bonusList);
				
			for(int i = 1; i < (bonusCount+1); i++){					
				// Keys take the form G{game}B{bonus}M and …T, with bonus numbered from 1; for game
				// 2, bonus 3 these are "G2B3M" and "G2B3T".
				PlayerPrefs.SetString("G"+gameIndex+"B"+i+"M", bonusList[i-1, 0] );
				PlayerPrefs.SetString("G"+gameIndex+"B"+i+"T", bonusList[i-1, 1] );
			}				
				
		}
		
		string[,] bonusInfo = new string[bonusCount, 2];
			
		for(int i = 1; i < (bonusCount+1); i++){				
			// A missing key defaults to "false", so a bonus that was never saved counts as not
			// found.
			bonusInfo [i-1, 0] = PlayerPrefs.GetString("G" + gameIndex + "B" + i + "M", "false" );				
			bonusInfo [i-1, 1] = PlayerPrefs.GetString("G" + gameIndex + "B" + i + "T", "false" );			
		}

		bool isBonusAvailable = true;		
		
		for(int i = 0; i < bonusCount; i++){						
			// A bonus counts as found if either of its two flags is "true"; bool.Parse throws on
			// any other text, including an empty string.
			bool isResolved = bool.Parse (bonusInfo[i, 0]) || bool.Parse (bonusInfo[i, 1]);			
			// All bonuses must be found; with zero bonuses the result stays true.
			isBonusAvailable &= isResolved;			
		}
		
		
		return isBonusAvailable;
		
	}	
	
	/**
	* 	LoadBonusInfoFromXml
	* 	Permet de charger les infos de bonus depuis l'xml en fonction du nombre de bonus dans le jeu
	*/
	public void LoadBonusInfoFromXml(int gameIndex, out string pName, out string[,] bonusList){
		
		pName = "Toto";
		int bonusCount = GetComponent<GameSettings>().GetBonusCount();		
		bonusList = new string[bonusCount, 2];
		
		// Every slot starts as "false", so a missing file or a missing bonus node still leaves
		// parseable values.
		for(int i=0; i<bonusCount; i++){
				bonusList[i, 0] = "false";
				bonusList[i, 1] = "false";
		}
		
		string path = Application.dataPath+"/milsabor.xml";		
		XmlDocument xmlDoc = new XmlDocument();
		
		if(File.Exists(path)){
			xmlDoc.Load(path);
			XmlNodeList nodeSaveList = xmlDoc.GetElementsByTagName("save"+gameIndex);
			
			foreach(XmlNode saveInfo in nodeSaveList){		
					
				XmlNodeList childList = saveInfo.ChildNodes;
				
				foreach(XmlNode info in childList){
					if(info.Name == "name"){
						pName = info.InnerText;
					}
					for(int i=1; i<(bonusCount+1); i++){
						// Bonus nodes are numbered from 1 ("bonus1"), stored at index i-1.
						if(info.Name == "bonus"+i){
							
							string paper = string.Empty;
							string artwork = string.Empty;

							XmlNodeList bChildList = info.ChildNodes;
							foreach(XmlNode bInfo in bChildList){
								
								if(bInfo.Name == "paper"){
									paper = bInfo.InnerText;
								}
								if(bInfo.Name == "artwork"){
									artwork = bInfo.InnerText;
								}
							}							
							// If a bonus node lacks a paper or artwork child, that slot becomes an
							// empty string, which bool.Parse later rejects.
							bonusList[i-1, 0] = paper;
							bonusList[i-1, 1] = artwork;
							
						}
					}
	
				}	

			}
			
			
		}else{
			Debug.Log("File not found");
		}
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
	
	/**
	* 	OnGUI
	* 	La fonction sert à l'affichage des w*dgets de l'interfce D:
	*/
	void OnGUI() {
		
		GUI.skin = newSkin;
		
		//calculating automatically the screen ratio
		scale.x = Screen.width / optimalWidth;
		scale.y = Screen.height / optimalHeight;
		scale.z = 1;
		
		var svMat = GUI.matrix;				
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);				
		

		// lastScreen latches once the final waypoint is reached and is never cleared, which
		// switches the GUI to the end menu.
		if(currentIndex == cameraPath.Length-1) {
			lastScreen = true;
		}
		
		
		if(!lastScreen) {
			//Label		
			if(changeMenuItems){
				
				selectedMenuItem = 0;
				// The names in menuOptions must match the SetNextControlName strings, because
				// FocusControl selects by that name.
				menuOptions = new string[1];
				menuOptions[0] = "suite";
				
				changeMenuItems = false;
			}
			
			GUI.SetNextControlName ("suite");			
					
			if (GUI.Button (new Rect (optimalWidth-120, optimalHeight/2-30,100,30), "NEXT")) {
				
				// We start the sequence
				sequenceStarted = true;
				
				currentIndex++;
				changeMenuItems = true;
				
				Debug.Log("suite");
				// If current index is bigger than the control path no translatition will be done
				if(currentIndex >= cameraPath.Length) {
					sequenceCompleted = true;
					// Clamped to the last index so the SmoothDamp target and the lastScreen check
					// never index past the array.
					currentIndex = cameraPath.Length-1;
					GetComponent<CameraFadeScreen>().StartFadeToNextLevel(Color.black, 2);					
				}
							
			}
			
			
			//MENU control
			GUI.FocusControl (menuOptions[selectedMenuItem]);				
			if(!isPressingGo) {
				if(Input.GetKeyDown(KeyCode.Return) || Input.GetButton ("360_AButton")) {
				isPressingGo = true;
				
				
					string cont = GUI.GetNameOfFocusedControl();
			
					Debug.Log("cont= "+cont);
					
					switch (cont) {
					case "suite":
						// We start the sequence
						sequenceStarted = true;
				
						currentIndex++;
						changeMenuItems = true;
				
						// If current index is bigger than the control path no translatition will be done
						if(currentIndex >= cameraPath.Length) {
							Debug.Log("fni");
							sequenceCompleted = true;
							currentIndex = cameraPath.Length-1;
							GetComponent<CameraFadeScreen>().StartFadeToNextLevel(Color.black, 2);					
						}
						break;

					}
				
				}
			}
		
		
		}else {
			
			if(!bonusInfoLoaded) {
				// Bonus state is read once; the XML and PlayerPrefs work does not run on every
				// OnGUI call.
				bonusLevelUnlocked = HasUnlockedBonusLevel();
				bonusInfoLoaded = true;
			}
		
		
		//Label		
			if(changeMenuItems){
				
				selectedMenuItem = 0;
				if(bonusLevelUnlocked){
					menuOptions = new string[3];
					menuOptions[0] = "bonusLevel";
					menuOptions[1] = "recommencer";
					menuOptions[2] = "quitter";
				}else{
					menuOptions = new string[2];
					menuOptions[0] = "recommencer";
					menuOptions[1] = "quitter";
				}
				
				changeMenuItems = false;
			}
			
			GUI.SetNextControlName ("bonusLevel");
			
			if(bonusLevelUnlocked){
			
			if (GUI.Button (new Rect (optimalWidth-250, optimalHeight/2, 230,30), "Go to the secret level!")) {
				Debug.Log("fni");
				sequenceCompleted = true;
				StartCoroutine(FadeLoadLevel(8, 2));
			}
			}else{
				
			}
			GUI.SetNextControlName ("recommencer");
			if (GUI.Button (new Rect (optimalWidth-250, optimalHeight/2+50, 230,30), "Find missing Bonus")) {
				Debug.Log("fni");
				sequenceCompleted = true;
				StartCoroutine(FadeLoadLevel(5, 2));
			}
			GUI.SetNextControlName ("quitter");
			if (GUI.Button (new Rect (optimalWidth-250, optimalHeight/2+100, 230,30), "Back to Menu")) {
				Debug.Log("fni");
				sequenceCompleted = true;
				StartCoroutine(FadeLoadLevel(0, 2));
			}
					
			
			//MENU control
			GUI.FocusControl (menuOptions[selectedMenuItem]);		
			if(!isPressingGo) {
				if(Input.GetKeyDown(KeyCode.Return) || Input.GetButton ("360_AButton")) {
				isPressingGo = true;
				
					string cont = GUI.GetNameOfFocusedControl();
			
					Debug.Log("cont= "+cont);
					
					switch (cont) {
						case "bonusLevel":
							sequenceCompleted = true;
							StartCoroutine(FadeLoadLevel(8, 2));
							break;
						case "recommencer":
							sequenceCompleted = true;
							StartCoroutine(FadeLoadLevel(5, 2));
							break;
						case "quitter":
							sequenceCompleted = true;
							StartCoroutine(FadeLoadLevel(0, 2));
							break;

					}
				
				}
			}		
		}
		
		GUI.matrix = svMat;		
	}
}
