/*
 * Stores the crate's position and parent at Start so it can be put back: Reset restores the stored
 * position and ReturnToParent restores the stored parent.
 */
using UnityEngine;

public class ResetCaisse : MonoBehaviour {

	private Vector3 initialPosition;
	private Transform initialParent;

	// Use this for initialization
	void Start () {
		initialPosition = transform.position;
		initialParent = transform.parent;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SavePosition()
	{
        Debug.Log("je suis une caisse et je tente une save");
        // The checkpoint position is only updated while the crate has its starting parent, not
        // while another object has taken it as a child.
        if(transform.parent==initialParent)
        {
		    initialPosition = transform.position;
            Debug.Log("je suis une caisse et je tente une save REUSSIE");
        }
	}

	public void Reset()
	{
		transform.position = initialPosition;
	}

	public void ReturnToParent()
	{
			transform.parent = initialParent;
	}

}
