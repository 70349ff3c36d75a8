/*
 * Runs a four-entry menu drawn with the immediate-mode GUI. Update moves the selected index with
 * the arrow keys or a D-pad axis. OnGUI draws four buttons whose control names match menuOptions,
 * so the selected entry gets keyboard focus, and Return or the A button then logs the focused
 * entry.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {
	
	private string[] menuOptions;
	// Menu selection index
	private int selectedMenuItem = 0;
	private bool isPressingDPad = false;
	// Use this for initialization
	void Start () {
		menuOptions = new string[4];
		
		menuOptions[0] = "Tutorial";
		menuOptions[1] = "Play";
		menuOptions[2] = "High Scores";
		menuOptions[3] = "Exit";
	}
	
	/// <summary>
	/// Steps the index with wraparound: with four entries, up from 0 goes to 3 and down from 3 goes
	/// to 0. Any other direction string returns the index unchanged.
	/// </summary>
	int menuSelection(string[] menuItems, int selectedItem, string direction){
		if(direction == "up"){
			if(selectedItem == 0)
				selectedItem = menuItems.Length - 1;
			else
				selectedItem--;
		}
		
		if(direction == "down"){
			if(selectedItem == menuItems.Length - 1)
				selectedItem = 0;
			else
				selectedItem++;
		}
		
		return selectedItem;
	}
	
	
	// Update is called once per frame
	void Update () {
		float vertDpad = Input.GetAxisRaw("360_VerticalDPad");
		bool isPressDAxisDown = vertDpad < -0.6f;
		bool isPressDAxisUp = vertDpad > 0.6f;
		
		// The D-pad is an axis that reads as held on every frame, so isPressingDPad limits it to
		// one step per press. A reading past 0.6 in either direction counts as pressed.
		if(Input.GetKeyDown(KeyCode.DownArrow) || (isPressDAxisDown && !isPressingDPad)){
			isPressingDPad = true;
			selectedMenuItem = menuSelection(menuOptions, selectedMenuItem, "down");
		}
		
		if(Input.GetKeyDown(KeyCode.UpArrow) || (isPressDAxisUp && !isPressingDPad)){
			isPressingDPad = true;
			selectedMenuItem = menuSelection(menuOptions, selectedMenuItem, "up");
		}
		
		// The latch clears once the axis is back inside -0.6..0.6, which allows the next press to
		// step again.
		if(isPressingDPad && !isPressDAxisDown && !isPressDAxisUp) 
			isPressingDPad = false;
		
		if(Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("360_AButton")){
			Debug.Log("UUUUP");
		}
	}
	
	// Draw the interface
	void OnGUI(){
		GUI.SetNextControlName("Tutorial");
		if(GUI.Button(new Rect(10, 70, 100, 30), "View Tutorial")){
			Debug.Log("Le tuto");
		}
		
		GUI.SetNextControlName("Play");
		if(GUI.Button(new Rect(10, 100, 100, 30), "Play Game")){
			Debug.Log("Le play");
		}
		
		GUI.SetNextControlName("High Scores");
		if(GUI.Button(new Rect(10, 130, 100, 30), "High Scores")){
			Debug.Log("Le score");
		}
		
		GUI.SetNextControlName("Exit");
		if(GUI.Button(new Rect(10, 160, 100, 30), "Exit")){
			Debug.Log("Le sortie");
		}
		
		// Focus is set by control name, so each SetNextControlName above must match an entry in
		// menuOptions.
		GUI.FocusControl(menuOptions[selectedMenuItem]);
		
		
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetButton("360_AButton")){
			string focused = GUI.GetNameOfFocusedControl();
			switch (focused){
				case "Tutorial":
					Debug.Log("Le tuto");
					break;
				case "Play":
					Debug.Log("Le play");
					break;
				case "new1":
					Debug.Log("Le tuto");
					break;
				case "High Scores":
					Debug.Log("Le score");
					break;
				case "Exit":
					Debug.Log("Le exit");
					break;
				default:
					break;
			}
		}
	}
}
