using UnityEngine;

/// <summary>
/// The crate is attached to this transform while the ray from the player hits the same crate it
/// touches.
/// </summary>
public class PlayerGrabCaisse : MonoBehaviour {
	public Transform animatedPlayerModel;

	void Start () {
	}

	void Update () {
	}

	// detecte une caisse en contact avec le joueur. si la caisse est juste devant le joueur (où son modèle animé)
	// alors elle devient enfant de ce dernier et donc le bouge en même temps lui.
	// On rajoute un signal StartedPushing() pour notifier le joueur qu'il est en train de pousser, et donc avoir accès 
	// a diverses fonctionnalités (son, animation, ...). Si la caisse n'est plus devant le joueur, elle devient orpheline
	// et le joueur est notifié qu'il a cessé de pousser.
	void OnCollisionStay(Collision info)
	{

		if (info.gameObject.tag == "Caisse")
		{
			RaycastHit hit;
			Vector3 rayOrigin = transform.position+Vector3.up;
			// The sign of the model's Z scale flips the ray to the way the model faces;
			// normalizing keeps the drawn line one unit long.
			Vector3 rayDirection = (transform.forward*animatedPlayerModel.localScale.z).normalized
				;
			Debug.DrawLine (rayOrigin, rayOrigin+rayDirection, Color.red);

			if (Physics.Raycast (rayOrigin, rayDirection, out hit))
			{
				// Another crate in front of the player is never grabbed; only the one being
				// touched is parented.
				if (hit.transform.tag == "Caisse" && hit.transform.Equals(info.transform))
				{
					info.transform.parent = transform;
					SendMessage("StartedPushing");
				}
				// The pushed crate is let go once the ray meets something else, a wall or another
				// object; a crate only touched keeps its parent.
				else if (info.transform.parent == transform)
				{
					info.transform.parent = null;
					SendMessage("StoppedPushing");
				}
			} 
			else 
			{
				// Released when the ray hits nothing.
				info.transform.parent = null;
				SendMessage("StoppedPushing");
			}
		}

	}

	// Si le joueur quitte des yeux la caisse, celle ci redevient orpheline et ne bouge plus en même temps que lui.
	// On notifie de plus le joueur que cette dernière a cessé de la pousser.

	void OnCollisionExit(Collision info)
	{
		if (info.gameObject.tag == "Caisse")
		{
			Debug.Log("salut salut salut et merci bien pour le poisson !");
			info.transform.parent = null;
			SendMessage("StoppedPushing");
		}
	}


}
