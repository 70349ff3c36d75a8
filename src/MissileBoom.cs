/*
 * On any collision, deals damageToPlayer through PlatformerControllerMOD if the hit object is the
 * Player, spawns explosionPrefab at the missile and destroys the missile.
 */
using UnityEngine;

public class MissileBoom : MonoBehaviour {
	public Transform explosionPrefab;
	public int damageToPlayer = 2;
	
	void OnCollisionEnter(Collision collision){
		if(collision.gameObject.tag == "Player")
		{
			collision.gameObject.GetComponent<PlatformerControllerMOD>().HitPlayer(damageToPlayer);
			Debug.Log("Boum t'es mort !");
		}
		
			
		ContactPoint contact = collision.contacts[0];
		// Turns the explosion so that its up axis points along the surface normal of the first
		// contact.
		Quaternion rot = Quaternion.FromToRotation (Vector3.up, contact.normal);
		Instantiate(explosionPrefab, transform.position, rot);
		Destroy(gameObject);
	}
	
	void OnCollisionEnter(Collider other){
		if(other.tag == "Player")
		{
			other.gameObject.GetComponent<PlatformerControllerMOD>().HitPlayer(damageToPlayer);
			Debug.Log("Boum t'es mort !");
		}
		Instantiate(explosionPrefab, transform.position, explosionPrefab.rotation);
		Destroy(gameObject);
	}
}
