/*
 * Shifts this object along x against the main camera's travel since Start, scaled by speedFactor,
 * to give a parallax drift.
 */
using UnityEngine;

public class ParallaxeAuto : MonoBehaviour {

	public float speedFactor = 0.5f;

	private Transform theCamera;
	
	private Vector3 cameraStartPos;
	private Vector3 cameraCurrentPos;
	
	private Vector3 myStartPos;
	private Vector3 myNewPos;
	
	private Vector3 diff;
	
	// Use this for initialization
	void Start () {
		theCamera = GameObject.FindGameObjectWithTag("MainCamera").transform;
		cameraStartPos = theCamera.position;
		cameraCurrentPos = cameraStartPos;
		
		
		myStartPos = transform.position;
		myNewPos = myStartPos;
		
		diff = new Vector3(0,0,0);
	}
	
	// Update is called once per frame
	void Update () {
		cameraCurrentPos = theCamera.transform.position;
		diff = cameraCurrentPos - cameraStartPos;
		
		
		myNewPos = myStartPos;
		
		
		// Rebuilt from the start positions each frame, so error never builds up: camera x +10 with
		// speedFactor 0.5 gives start x − 5.
		myNewPos.x += diff.x * -1 * speedFactor;
		
		transform.position = myNewPos;
	}
}
