/*
 * Swings the platform between position1 and position2 along a cosine curve while the current mode
 * allows it, and passes mode changes on to the platform's sound component chosen by tag. By
 * default it moves in techno mode and stands still in magic mode. StopTimer and ContinueTimer
 * pause and resume the motion without resetting the timer.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour {
	
	public Vector3 position1 = new Vector3(0,0,0);
	public Vector3 position2 = new Vector3(2,0,0);
	public float halfDuration = 1.0f;
	private float timer;
	
	public bool arretSiTech = false;
	
	public bool arretSiMag = true;
	private bool isMagic = false;
	private bool isTechno = true;
	private bool isStopped;

	private Vector3 direction;
	private Vector3 previousPosition;
	
	private float travelLength;
	
	
	private bool directionReversed;
	// Use this for initialization
	void Start () {
		isTechno = true;
		previousPosition = position1;
		direction = (position2 - position1).normalized;
		travelLength = (position2 - position1).magnitude;
	}
	public void ChangeToTechno(){
		if(tag == "PlateformeHorizontale"){
			GetComponent<SonPlateformeHorizontale>().ChangeToTechno();
		}else if(tag == "PlateformeVerticale"){
			GetComponent<SonPlateformeVerticale>().ChangeToTechno();
		}
		isMagic = false;
		isTechno = true;
	}
	
	public void ChangeToMagic(){
		if(tag == "PlateformeHorizontale"){
			GetComponent<SonPlateformeHorizontale>().ChangeToMagic();
		}else if(tag == "PlateformeVerticale"){
			GetComponent<SonPlateformeVerticale>().ChangeToMagic();
		}
		isMagic = true;
		isTechno = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isTechno && !arretSiTech && !isStopped){
			timer += Time.deltaTime;
			// The timer wraps after one full cosine period, so halfDuration 1 wraps at about 6.28
			// s.
			if(timer >= 2.0f * Mathf.PI * halfDuration){
				timer = 0;
			}
			
			// A factor of 1 at timer 0 puts the platform on position1, and a factor of 0 at timer
			// π·halfDuration puts it on position2, so each leg takes about 3.14 s when
			// halfDuration is 1.
			transform.position = Vector3.Lerp(position2, position1, 0.5f * Mathf.Cos(timer/halfDuration) + 0.5f);
		}
		if(isMagic && !arretSiMag && !isStopped){
			timer += Time.deltaTime;
			if(timer >= 2.0f * Mathf.PI * halfDuration){
				timer = 0;
			}
			
			transform.position = Vector3.Lerp(position2, position1, 0.5f * Mathf.Cos(timer/halfDuration) + 0.5f);
		}
	}
	
	public void StopTimer(){
		isStopped = true;
	}
	
	public void ContinueTimer(){
		isStopped = false;
	}

	void ReverseDirection(){
		if(!directionReversed){
			direction *= -1;
			directionReversed = true;
		}
	}
}
