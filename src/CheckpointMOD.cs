using UnityEngine;

public class CheckpointMOD : MonoBehaviour
{
	public GameObject objetPlat ;
	public Material material_CP_On;
	public GameObject lightToControl;
	public GameObject particleToControl;
	public Transform burstParticlePrefab;
	/// <summary>
	/// Never read or set, so every entry into the trigger repeats the whole save.
	/// </summary>
	bool passed = false;

	void OnTriggerEnter(Collider other)
	{
		PlatformerPhysicsMOD controller = other.gameObject.GetComponent<PlatformerPhysicsMOD>();
		PlatformerControllerMOD platformController = other.gameObject.GetComponent<PlatformerControllerMOD>();


		// If the object entering is the player...
		if(controller)
		{
			// Set the respawnPos and spawn a nice particle.
			controller.SetRespawnPoint(transform.position);
			// Assumes the player also has a PlatformerControllerMOD; it is not null-checked like
			// controller.
			platformController.RefillHealth();
			objetPlat.renderer.material = material_CP_On;
			//particle activation
			particleToControl.GetComponent<ParticleSystem>().enableEmission = true;

			//light activation
			lightToControl.GetComponent<Light>().enabled = true;

			//Save des caisses //tricks : les destruction/creation alèatoire foutrait un bordel de merde dans la sauvegarde
			GameObject[] allCaisse= GameObject.FindGameObjectsWithTag("Caisse");
			// Crates are saved at each checkpoint so a respawn restores them to this moment.
			if(allCaisse.Length>0)
				foreach( GameObject caisse in allCaisse)
					if(caisse.GetComponent<ResetCaisse>()!=null)
						caisse.GetComponent<ResetCaisse>().SavePosition();

			//Save des Bonus
			GameObject[] allBonus= GameObject.FindGameObjectsWithTag("Bonus");
			// Bonuses without a Pickup component are skipped rather than failing.
			if(allBonus.Length>0)
				foreach( GameObject bonus in allBonus)
					if(bonus.GetComponent<Pickup>()!=null)
						bonus.GetComponent<Pickup>().SaveByCheckpoint();
		
			Instantiate (burstParticlePrefab,
			             transform.position + (Vector3.up * 0.5f),
			             burstParticlePrefab.rotation);
		}
	}
}
