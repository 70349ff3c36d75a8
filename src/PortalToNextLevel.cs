using UnityEngine;
using System.Collections;

public class PortalToNextLevel : MonoBehaviour {
	public int nextLevelIndex;
	bool changingLevel;

	void Start () {}
	
	void Update () {}
	
	/* Sauvegardes : communiquer au bonus manager que l'on veut sauver les bonus*/
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player" && !changingLevel) 
		{
			// Set before anything else so entering the trigger again during the fade neither saves
			// nor loads twice.
			changingLevel = true;
			other.GetComponent<PlatformerControllerMOD>().RemoveControl();
			GetComponent<PortalBonusManager>().SaveBonusList(); // Save the current Bonuses to the next level

            // Eject le CD du joueur courant avant de changer de level !
            GameObject.FindGameObjectWithTag("HautParleurMagique").GetComponent<PersistanceObjet>().Eject();
            GameObject.FindGameObjectWithTag("HautParleurTechno").GetComponent<PersistanceObjet>().Eject();

            // Fades for 2 seconds, then loads nextLevelIndex.
            StartCoroutine(FadeLoadLevel(nextLevelIndex, 2.0f));
		}
	}
	
	IEnumerator FadeLoadLevel(int levelIndex, float duration)
	{
		if(changingLevel)
		{
			Camera.mainCamera.GetComponent<CameraFadeScreen>().StartFade(Color.black, duration);
			
			// Wait for fadeout
			yield return new WaitForSeconds(duration);
			
			// Load new level
			Application.LoadLevel (levelIndex);
		}
		yield return new WaitForSeconds(duration);
	}
}
