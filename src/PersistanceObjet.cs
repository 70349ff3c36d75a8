using UnityEngine;

/// <summary>
/// Keeps this object across scene loads, and on each load disables other objects with the same tag
/// so a single copy stays active.
/// </summary>
public class PersistanceObjet : MonoBehaviour {

	//C'est la fonction qui se lance une fois au début du jeu
		// attache le script a un objet gameObject de la scene
	void Awake () {
		
	
		DontDestroyOnLoad (gameObject);
	}
	
	void OnLevelWasLoaded(int level) {
		GameObject[] persistantList = GameObject.FindGameObjectsWithTag(tag);
		   for (int i = 0; i < persistantList.Length; i++) {
			   if (persistantList[i] != gameObject) {	 
				
				// Disabled rather than destroyed; this copy is never among them since it is
				// compared by reference.
				persistantList[i].SetActive(false);	
			}
		}	
		
		if(tag == "HautParleurMagique") {
			
			GameObject axeMusical = GameObject.FindGameObjectWithTag("AxeMusical");
			if(axeMusical != null){
				// Speaker objects are re-parented to the musical axis so they rotate with it, 25
				// units above or below; with no axis in the scene they are removed.
				transform.parent = axeMusical.transform;
				Vector3 newPos = new Vector3(0,25,5);
				transform.localPosition = newPos;
			}else{
				Destroy(gameObject);
			}
		}
		
		if(tag == "HautParleurTechno") {
						
			GameObject axeMusical = GameObject.FindGameObjectWithTag("AxeMusical");
			if(axeMusical != null){
				transform.parent = axeMusical.transform;
				Vector3 newPos = new Vector3(0,-25,5);
				transform.localPosition = newPos;
			}else{
				Destroy(gameObject);
			}
		}

		
	}
	
		// ejecte l'objet du groupe axe. l'objet peut donc tourner
	
	public void Eject () {
   	   
		 // Unparenting detaches the object from the axis rotation while it stays in the scene.
		 this.transform.parent = null;
		
	}
}
