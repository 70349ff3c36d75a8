/*
 * Makes the player a child of this crate while it stands on it, so the player moves with the
 * crate, and detaches it when their collision ends.
 */
using UnityEngine;

public class CaisseGrabPlayer : MonoBehaviour {

	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.tag == "Player")
		{
			TesteAccroche(other);
		}
	}

	void OnCollisionStay(Collision other)
	{
		if(other.gameObject.tag == "Player")
		{
			TesteAccroche(other);
		}
	
	}
	
	void OnCollisionExit(Collision other)
	{
		if(other.gameObject.tag == "Player")
		{
			if(other.transform.parent == this.transform)
			{
				
				other.transform.parent = null;
			}
		}
	}
	
	 /// <summary>
	 /// Casts down from 75% of the player's collider height, 44.9% of its width to each side. E.g.
	 /// height 2 puts the origins 1.5 up, and a hit counts only under 1.55, about 0.05 below the
	 /// player's position, and only if it is this crate.
	 /// </summary>
	 void TesteAccroche(Collision other)
	{
		//hauteur du player :
		float hauteurPlayer = other.transform.collider.bounds.size.y;
		float largeur = other.transform.collider.bounds.size.x;
		//Ajout d'une marge d'erreur :
		float errMargin = 0.05f;
		
		//Raycast : colle boîte à player
		float hauteurOrigine = hauteurPlayer * 0.75f;
		float largeurFromCenter = largeur * 0.449f;
		Vector3 originDroite = other.transform.position + Vector3.right * largeurFromCenter + Vector3.up * hauteurOrigine;
		Vector3 originGauche = other.transform.position + Vector3.left * largeurFromCenter + Vector3.up * hauteurOrigine;
		
		Vector3 direction = Vector3.down;

		RaycastHit hit;
		int DistanceMax = 4;

		if(Physics.Raycast(originDroite, direction, out hit,DistanceMax ) && hit.distance<hauteurOrigine+errMargin){
			// Only an unparented player is attached, so an existing parent is kept.
			if((hit.transform == transform) && (other.transform.parent == null)){
				other.transform.parent = this.transform;
			}
		}
		else if(Physics.Raycast(originGauche, direction, out hit,DistanceMax) && hit.distance<hauteurOrigine+errMargin){
			if((hit.transform == transform) && (other.transform.parent == null)){
				other.transform.parent = this.transform;
			}
		}
	}
}
