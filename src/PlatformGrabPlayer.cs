/*
 * Makes bodies tagged Player or Caisse that touch this platform its children so they move with it;
 * on contact exit the player is unparented, and a crate is handed to ResetCaisse.ReturnToParent.
 */
using UnityEngine;

public class PlatformGrabPlayer : MonoBehaviour {
	
	void Start () {

	}
	
	void Update () {
	
	}

    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag=="Player" || other.gameObject.tag=="Caisse")
        other.transform.parent = this.transform;
    }

    /// <summary>
    /// Re-parenting on every contact step puts the child back if something else changed its parent
    /// while it still touches the platform.
    /// </summary>
    void OnCollisionStay(Collision other)
    {
        if (other.gameObject.tag == "Player" || other.gameObject.tag == "Caisse")
        other.transform.parent = this.transform;
    }

    void OnCollisionExit(Collision other)
    {
        if (other.gameObject.tag == "Player" )
        other.transform.parent = null;
        else if(other.gameObject.tag == "Caisse" )
        other.gameObject.GetComponent<ResetCaisse>().ReturnToParent();
    }
}
