/*
 * Pauses the MovingPlatform timer on parentPlatform while an object tagged Player or Caisse
 * touches this object or sits inside its trigger, and resumes the timer when that object leaves.
 */
using UnityEngine;

public class SecurePlatform : MonoBehaviour {
	public GameObject parentPlatform;

	void Start () {}
	
	void Update () {}
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.tag == "Player" || other.tag == "Caisse")
			parentPlatform.GetComponent<MovingPlatform>().StopTimer();
	}
	
	/// <summary>
	/// The Stay callbacks repeat the pause on each physics step for as long as contact lasts.
	/// </summary>
	void OnTriggerStay(Collider other) 
	{
		if(other.tag == "Player" || other.tag == "Caisse")
			parentPlatform.GetComponent<MovingPlatform>().StopTimer();
	}
	
	void OnTriggerExit(Collider other) 
	{
		if(other.tag == "Player" || other.tag == "Caisse")
			parentPlatform.GetComponent<MovingPlatform>().ContinueTimer();
	}

	void OnCollisionEnter(Collision info) 
	{
		if(info.collider.tag == "Player" || info.collider.tag == "Caisse" )
			parentPlatform.GetComponent<MovingPlatform>().StopTimer();
	}
	
	void OnCollisionStay(Collision info) 
	{
		if(info.collider.tag == "Player" || info.collider.tag == "Caisse") 
			parentPlatform.GetComponent<MovingPlatform>().StopTimer();
	}
	
	void OnCollisionExit(Collision info) 
	{
		if(info.collider.tag == "Player" || info.collider.tag == "Caisse") 
			parentPlatform.GetComponent<MovingPlatform>().ContinueTimer();
	}
}
