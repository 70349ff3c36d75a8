/*
 * Slides the object's local position between a standing and a crouching offset over duration
 * seconds. Stand and Crouch set the endpoints and a start/end time window, and Update lerps by the
 * fraction of that window elapsed, clearing moving once it reaches 1.
 */
using UnityEngine;

public class AxeCrouch : MonoBehaviour 
{
	Vector3 destPosition = new Vector3(0,0.5f,0);
	public Vector3 standingLocalPosition = new Vector3(0,1,0f);
	public Vector3 crouchingLocalPosition = new Vector3(0,0.5f,0);
	Vector3 startPosition = new Vector3(0,0.5f,0);

	float startTime;
	float destTime;
	public float duration = 0.5f;
	
	bool moving;
	
	void Start()
	{
		startTime = 0;
		destTime = 0 + duration;
	}

	void Update()
	{
		if(moving)
		{
			// Vector3.Lerp clamps the fraction to 0..1, so a late frame lands exactly on
			// destPosition.
			transform.localPosition = Vector3.Lerp(startPosition, destPosition, percent(startTime, destTime, Time.time));
			if(percent(startTime, destTime, Time.time) >= 1)
			{
				moving = false;
			}
		}
	}
	
	public bool isMoving()
	{
		return moving;
	}
	
	public void Stand()
	{
		startPosition = crouchingLocalPosition;
		destPosition = standingLocalPosition;
		
		if(!moving)
		{
			destTime = Time.time + duration;
			startTime = Time.time;
			moving = true;
		}else{
			Vector3 diff = destPosition - transform.localPosition;
			// On reversal, ratio is the distance left over the full span, and the window is
			// shifted so now sits at 1 - ratio of it; e.g. duration 0.5 and halfway gives start
			// now-0.25, end now+0.25.
			float ratio = diff.magnitude/(destPosition - startPosition).magnitude;
			destTime = Time.time + (ratio)*duration;
			startTime = Time.time - (1-ratio)*duration;
			
		}
	}
	
	public void Crouch()
	{
		startPosition = standingLocalPosition;
		destPosition = crouchingLocalPosition;
		
		if(!moving){
			destTime = Time.time + duration;
			startTime = Time.time;
			moving = true;
		}else{
			Vector3 diff = destPosition - transform.localPosition;
			float ratio = diff.magnitude/(destPosition - startPosition).magnitude;
			destTime = Time.time + (ratio)*duration;
			startTime = Time.time - (1-ratio)*duration;
			
		}
	
	}
	
	private float percent( float min, float max, float x ){
        return (x - min) / (max - min);
    }
}
