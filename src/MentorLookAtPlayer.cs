using UnityEngine;

/// <summary>
/// Turns this object about the vertical axis only, so a guide figure faces the player without
/// tilting up or down.
/// </summary>
public class MentorLookAtPlayer : MonoBehaviour {
	
	public Transform playerObject;

	void Start () {
		if(playerObject == null){
			// Falls back to the first object tagged "Player" when none is assigned in the
			// inspector.
			playerObject = GameObject.FindGameObjectWithTag("Player").transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 tempTarget = playerObject.transform.position; //je setup ta cible temporaire a la position du joueur
		tempTarget.y = transform.position.y; //je reset le y a la valeur actuelle du gameObject, pour que le gameobject ne bouge pas sur l'axe y
		transform.LookAt( tempTarget ); //je le fais regarder à la position de la cible, à sa propre hauteur
	}
}
