/*
 * Runs a congratulations sequence that moves the camera object along cameraPath, one point per
 * advance. An advance comes from the on-screen button, or from Enter or the A button while the
 * control named "suite" has focus. Going past the last point marks the sequence complete and asks
 * CameraFadeScreen to fade to the next level. OnGUI lays out controls in a 960×600 space scaled to
 * the screen and rebuilds the one-item menu whose entry names the focused control. Update moves
 * the camera and handles the d-pad and key latches.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

public class FelicitationsCinematique : MonoBehaviour {


	//Mod
	Vector3 scale;
	
	public GUISkin newSkin;	
	
	private float optimalWidth = 960;
	private float optimalHeight = 600;


	
	/// <summary>
	/// The camera moves to cameraPath[currentIndex]. The index stays at -1 until the first advance
	/// or StartCutscene.
	/// </summary>
	public Transform[] cameraPath;
	public float travelDuration = 1.0f;
	
	
	//================================
	
	private bool sequenceStarted = false;
	private bool sequenceCompleted = false;
	
	private Vector3 velocity = Vector3.zero;
	public float distanceThreshold = 0.1f;
	private int currentIndex =-1;
	
	
	
	private bool bonusInfoLoaded = false;
	
	private bool bonusLevelUnlocked = false;

	private bool changingLevel = false;

	private bool lastScreen = false;

	
	private string[] menuOptions;
	
	private int selectedMenuItem;
	
	private bool changeMenuItems = true;
	
	
	
	private bool isPressingDPad = false;
	private bool isPressingGo = false;
	
	public bool test = false;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if(sequenceStarted && !sequenceCompleted)
		{
			
			
			// SmoothDamp uses travelDuration as its smoothing time and keeps velocity between
			// frames; the index must already be 0 or more here.
			transform.position = Vector3.SmoothDamp(transform.position,cameraPath[currentIndex].position, ref velocity,travelDuration);
			
			
		}
		
		
		
		
		float n = Input.GetAxisRaw("360_VerticalDPad");
		
		// The raw d-pad axis counts as pressed beyond ±0.6. isPressingDPad lets a held d-pad move
		// the selection only once, until the axis returns inside that band.
		bool dPadPressUp = ( n > 0.6f );
		bool dPadPressDown = ( n < -0.6f );
		
		//MenuItems:		
		
			if(Input.GetKeyDown(KeyCode.DownArrow) || (dPadPressDown && (isPressingDPad == false)))
			{
				
				isPressingDPad = true;
				
				selectedMenuItem = menuSelection(menuOptions, selectedMenuItem, "down");
				
				
			}

			if(Input.GetKeyDown(KeyCode.UpArrow) || (dPadPressUp && (isPressingDPad == false)))
			{
				
				isPressingDPad = true;
				
				selectedMenuItem = menuSelection(menuOptions, selectedMenuItem, "up");
				
				
			}

			if(isPressingDPad == true && (dPadPressUp == false && dPadPressDown == false))
			{
				
				isPressingDPad = false;
			
			}

			// Enter or A advances once a press: the latch is released when the key or button is.
			if(isPressingGo == true && (Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("360_AButton")))
			{
				
				isPressingGo = false;
			
			}

	}
	
	public void StartCutscene()
	{
		
		if(!sequenceStarted)
		{
			sequenceStarted = true;
			currentIndex = 0;
		}
		
	}
	
	/// <summary>
	/// Fades to black, waits duration seconds and loads the level by index. changingLevel is never
	/// cleared here, so a second call only waits.
	/// </summary>
	IEnumerator FadeLoadLevel(int levelIndex , float duration)
	{
		
		if(!changingLevel)
		{
			
			changingLevel = true;
			
			GetComponent<CameraFadeScreen>().StartFade(Color.black, duration);
			yield return new WaitForSeconds(duration);

			Application.LoadLevel(levelIndex);
			
		}
		
		yield return new WaitForSeconds(duration);
		
	}
	
	



	
	/// <summary>
	/// Wraps around: with three items, up from 0 gives 2 and down from 2 gives 0; with one item,
	/// both stay at 0. Any other direction string returns the index unchanged.
	/// </summary>
	private int menuSelection(string[] menuItems, int selectedItem, string direction)
	{
		
		if(direction == "up") //Si on agrippe en monté
		{
			if(selectedItem == 0)
				selectedItem = menuItems.Length - 1;
			else
				selectedItem -= 1;
		}
							  
		if(direction == "down")//Si on agrippe en descente
		{
			if(selectedItem == menuItems.Length - 1)
				selectedItem = 0;
			else
				selectedItem += 1;
		}
				
		return selectedItem;
			
	}
	
	private void OnGUI()
	{

		//Mod
		GUI.skin = newSkin;	
		// Controls are placed in 960×600 units and scaled to the screen; the matrix saved here is
		// restored at the end so later GUI code is not scaled.
		scale.x = Screen.width/optimalWidth; scale.y = Screen.height/optimalHeight; scale.z = 1;
		var svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);

		// lastScreen is only ever set to true, and only here.
		if(currentIndex == cameraPath.Length - 1)
			lastScreen = true;





		
		// Resets the selection to 0 each time an advance asks for a rebuild.
		if(changeMenuItems == true)
		{
			
			selectedMenuItem = 0;
			
			menuOptions = new string[1];
			
			
			menuOptions[0] = "suite";
			
			changeMenuItems = false;
		}	
		
		
		// Naming the next control lets FocusControl below target this button.
		GUI.SetNextControlName("suite");

			{
				if(GUI.Button(new Rect(optimalWidth - 200, optimalHeight/2 - 30, 180, 30),"Back to Menu"))
				{
					sequenceStarted = true;
				
					// The first advance moves the index from −1 to 0. Reaching Length completes
					// the sequence, and the clamp keeps cameraPath[currentIndex] a valid element
					// for the check above.
					currentIndex ++;
				
					changeMenuItems = true;
					Debug.Log("suite");
					if(currentIndex >= cameraPath.Length)
					{
						sequenceCompleted = true;
						
						currentIndex = cameraPath.Length - 1;
						
						GetComponent<CameraFadeScreen>().StartFadeToNextLevel(Color.black , 2.0f);
					}
				}
			}
		
	







		GUI.FocusControl(menuOptions[selectedMenuItem]);
		
		// isPressingGo is cleared in Update when Enter or A is released.
		if(isPressingGo == false)
		{
			// Enter counts only on the frame it goes down, while A counts whenever it is held; the
			// isPressingGo latch limits either one to a single advance per press.
			if(Input.GetKeyDown(KeyCode.Return) || Input.GetButton("360_AButton"))
			{
				
				isPressingGo = true;
				
				string control = GUI.GetNameOfFocusedControl();
				
				Debug.Log("cont= " +control);
				
				// Only "suite" is handled, and it does the same advance as the button.
				switch(control)
				{
				
			case "suite":
				
				sequenceStarted = true;
				
				currentIndex ++;
				
				changeMenuItems = true;
				
				if(currentIndex >= cameraPath.Length)
				{
				Debug.Log("fni");
					sequenceCompleted = true;
					
					currentIndex = cameraPath.Length - 1;
					
					GetComponent<CameraFadeScreen>().StartFadeToNextLevel(Color.black , 2.0f);
				}
				
				break;
				
				











				
				}
				
			}
			
			
		}		
		
		GUI.matrix = svMat;
		
	}
	
	
	
	
}
