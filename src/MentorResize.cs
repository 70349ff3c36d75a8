/*
 * Animates its object's local position and scale between an open pose and a closed pose over
 * duration seconds, and plays any AudioSource on the object while a move runs and pauses it
 * otherwise. Open and Close set the start pose, the end pose and a time window. Update then
 * interpolates by the share of that window that has elapsed. Calling one while the other's move is
 * still running turns the move around from the current point instead of restarting it.
 */
using UnityEngine;

public class MentorResize : MonoBehaviour {
	
	public Vector3 openLocalPosition = new Vector3(0, -2, 3);
	public Vector3 closedLocalPosition	= new Vector3(0, -2, 4);


	public Vector3 openLocalScale = new Vector3(3, 3, 3);
	public Vector3 closedLocalScale = new Vector3(0, 0, 0);
	
	private Vector3 destPosition = new Vector3(0, -2, 3);
	private Vector3 startPosition = new Vector3(0, -2, 3);
	private Vector3 destScale = new Vector3(3, 3, 3);
	private Vector3 startScale = new Vector3(3, 3, 3);
	
	public float duration = 1.0f;
	private float startTime;
	private float destTime;
	private bool moving;

	// Use this for initialization
	void Start () {
		// No move runs until Open or Close is called, because moving starts false, so these values
		// only give the window a default.
		startTime = 0.0f;
		destTime = 0.0f + duration;
	}
	
	// Update is called once per frame
	void Update () {
		if(moving){
			// percent grows past 1 after destTime, but Vector3.Lerp clamps its factor to 0..1, so
			// the pose holds at the destination until the check below stops the move.
			transform.localPosition = Vector3.Lerp(startPosition, destPosition, percent(startTime, destTime, Time.time));
			transform.localScale = Vector3.Lerp(startScale, destScale, percent(startTime, destTime, Time.time));
			
			if(GetComponent<AudioSource>() != null){
				if(!GetComponent<AudioSource>().isPlaying){
					GetComponent<AudioSource>().Play();
				}
			}
			// The move ends on the first frame at or past destTime, and isMoving reports false
			// from then on.
			if(percent(startTime, destTime, Time.time) >= 1){
				moving = false;
				if(GetComponent<AudioSource>() != null){
					if(GetComponent<AudioSource>().isPlaying){
						GetComponent<AudioSource>().Pause();
					}
				}
			}
		}else{
			if(GetComponent<AudioSource>() != null){
				if(GetComponent<AudioSource>().isPlaying){
					GetComponent<AudioSource>().Pause();
				}
			}
		}
	}
	
	public bool isMoving(){
		return moving;
	}
	
	public void Open(){
		startPosition = transform.localPosition;
		destPosition = openLocalPosition;
		startScale = transform.localScale;
		destScale = openLocalScale;
		// A reversal mid-move keeps the speed: the move runs from the closed pose and offset is
		// the share of the path left to cover. Example: duration 1 and offset 0.25 gives destTime
		// now+0.25 and startTime now-0.75.
		if(moving){
			startPosition = closedLocalPosition;
			startScale = closedLocalScale;
			float offset = 0.0f;
			if((destPosition - startPosition).magnitude != 0.0f){
				offset = (destPosition - transform.localPosition).magnitude / (destPosition - startPosition).magnitude;
			}
			destTime = Time.time + offset * duration;
			startTime = Time.time - (1.0f - offset) * duration;
		}else{
			destTime = Time.time + duration;
			startTime = Time.time;
			moving = true;
		}
	}
	
	public void Close(){
		startPosition = transform.localPosition;
		destPosition = closedLocalPosition;
		startScale = transform.localScale;
		destScale = closedLocalScale;
		// This mirrors the reversal in Open, with the open pose as the start of the path: duration
		// 1 and offset 0.6 give destTime now+0.6 and startTime now-0.4.
		if(moving){
			
			startPosition = openLocalPosition;
			startScale = openLocalScale;
			float offset = 0.0f;
			if((destPosition - startPosition).magnitude != 0.0f){
				offset = (destPosition - transform.localPosition).magnitude / (destPosition - startPosition).magnitude;
			}
			destTime = Time.time + offset * duration;
		 	startTime = Time.time - (1.0f - offset) * duration;
		}else{
			destTime = Time.time + duration;
			startTime = Time.time;
			moving = true;
		}
	}
	
	/// <summary>
	/// Returns the share of the window [min, max] that x has reached, without clamping: min 2, max
	/// 3 and x 2.5 give 0.5.
	/// </summary>
	private float percent(float min, float max, float x){
		return (x - min) / (max - min);
	}
}
