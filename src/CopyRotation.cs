using UnityEngine;

public class CopyRotation : MonoBehaviour {

	public Transform axe;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Runs every frame, so this object follows axe with no lag; axe must be assigned.
		transform.rotation = axe.rotation;
	}
}
