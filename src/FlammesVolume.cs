using UnityEngine;

public class FlammesVolume : MonoBehaviour
{
	public int damageToPlayer = 2;

	/// <summary>
	/// This is called on every physics step while the player is inside. IsVulnerable keeps damage
	/// from landing on every one of those steps.
	/// </summary>
	void OnTriggerStay( Collider other )
	{
		
		// Get a reference to the player controller..
		PlatformerControllerMOD platformController = (PlatformerControllerMOD)other.gameObject.GetComponent( typeof( PlatformerControllerMOD ) );
		
		// If there IS a player controller component and we're colliding with the player, and the player was vulnerable, hit the player.
		if( platformController && other.gameObject.tag == "Player" && platformController.IsVulnerable() )
		{
			other.gameObject.GetComponent<PlatformerControllerMOD>().HitPlayer( damageToPlayer );
			
			Debug.Log("Floush tu crames !");
		}
	}
}
