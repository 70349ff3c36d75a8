using UnityEngine;

/// <summary>
/// Enables the guide system while the player is inside this trigger and disables it on exit.
/// </summary>
public class MentorTrigger : MonoBehaviour {
	
	// le mentor a changer
	public GameObject mentorSwapper;
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			// active le system
			mentorSwapper.GetComponent<MentorSwitch>().enableSystem();
		}
	}
	
	void OnTriggerExit(Collider other){
		if(other.tag == "Player"){
			// desactive le system
			mentorSwapper.GetComponent<MentorSwitch>().disableSystem();
		}
	}
}
