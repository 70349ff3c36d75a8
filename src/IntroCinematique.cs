/*
 * Plays an intro by moving the camera object toward successive cameraPath points, one for each
 * press of NEXT. Going past the last point, or pressing SKIP INTRO, marks the sequence complete
 * and asks CameraFadeScreen to fade to the next level. The buttons are laid out in a 960×600 space
 * scaled to the screen.
 */
using UnityEngine;
using System.Xml.Serialization;

public class IntroCinematique : MonoBehaviour {


	//Mod
	Vector3 scale;
	
	public GUISkin newSkin;	
	
	private float optimalWidth = 960;
	private float optimalHeight = 600;


	
	public Transform[] cameraPath;
	public float travelDuration = 1.0f;
	
	
	//================================
	
	private bool sequenceStarted = false;
	private bool sequenceCompleted = false;
	
	private Vector3 velocity = Vector3.zero;
	public float distanceThreshold = 0.1f;
	/// <summary>
	/// The index is -1 until NEXT is first pressed or StartCutscene is called, which moves the
	/// camera to the first path point.
	/// </summary>
	private int currentIndex =-1;

	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if(sequenceStarted && !sequenceCompleted)
		{
			
			
			// SmoothDamp keeps velocity across frames and uses travelDuration as its smoothing
			// time.
			transform.position = Vector3.SmoothDamp(transform.position,cameraPath[currentIndex].position, ref velocity,travelDuration);
			
			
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


	
	
	
	private void OnGUI()
	{

		//Mod
		GUI.skin = newSkin;	
		scale.x = Screen.width/optimalWidth; scale.y = Screen.height/optimalHeight; scale.z = 1;
		var svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
		
		
			{
				if(GUI.Button(new Rect(optimalWidth - 120, optimalHeight/2 - 30, 100, 30),"NEXT"))
				{
					sequenceStarted = true;
				
					// The clamp below keeps the index on the last point once the path runs out.
					currentIndex ++;
				
					if(currentIndex >= cameraPath.Length)
					{
						Debug.Log("fni");
						sequenceCompleted = true;
					
						currentIndex = cameraPath.Length - 1;
					
						GetComponent<CameraFadeScreen>().StartFadeToNextLevel(Color.black , 2.0f);
					}
				}
			}
		

			if(GUI.Button(new Rect(optimalWidth/2 - 100, optimalHeight - 50, 200, 30),"SKIP INTRO"))
				{
				Debug.Log("fni");
				// The index is left as it is, so the camera stops wherever it is when the intro is
				// skipped.
				sequenceCompleted = true;


				GetComponent<CameraFadeScreen>().StartFadeToNextLevel(Color.black , 2.0f);
			}
			
		
		
		
		
		
		GUI.matrix = svMat;
		
	}
	
	
	
	
}
