using UnityEngine;

/// <summary>
/// Moves the missile along its own local left axis at speed units per second, independent of frame
/// rate.
/// </summary>
public class MissilePropulsion : MonoBehaviour {
	public float speed = 1.0f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.left * speed * Time.deltaTime);
	}
	
	/// <summary>
	/// Reads the first contact's rotation and point, but nothing uses them.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		ContactPoint contact = collision.contacts[0];
		Quaternion rot = Quaternion.FromToRotation (Vector3.up, contact.normal);
		Vector3 pos = contact.point;
	}
}
