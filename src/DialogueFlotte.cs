using UnityEngine;

public class DialogueFlotte : MonoBehaviour {

	public float duration = 2.5F; 
	public float extraHeight = 0.2F; 
	Vector3 initialPosition; 


	// Use this for initialization
	void Start () {
	
		initialPosition = transform.position;

	}
	
	// Update is called once per frame
	void Update () {

		
		Vector3 newPosition = initialPosition; 
		
		// One full bob takes 2 * duration. With 2.5 and 0.2, that is a 5 s cycle moving ±0.1
		// around the start height.
		newPosition.y += Mathf.Sin(Time.time / duration * Mathf.PI) * extraHeight / 2; 
		
		transform.position = newPosition; 

	
	}
}
