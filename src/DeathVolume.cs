using UnityEngine;

/*!	\class DeathVolume
	*	\brief Zone qui tue le joueur quand il y entre.
	*/
public class DeathVolume : MonoBehaviour {
 void OnTriggerEnter(Collider other) {
  PlatformerControllerMOD player =
  other.gameObject.GetComponent<PlatformerControllerMOD>();
  // Only a Player-tagged object with the controller dies, and only while HasControl() returns
  // true.
  if ((player) && (other.gameObject.tag == "Player") && player.HasControl()) {
   other.gameObject.GetComponent<PlatformerControllerMOD>().KillPlayer();
   Debug.Log("Boum t'es mort !");
  }
 }
}
