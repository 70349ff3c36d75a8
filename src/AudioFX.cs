using UnityEngine;

/*!	\class AudioFX
	*	\brief Applique le volume des bruitages des gameSettings a la source audio.
	*/
public class AudioFX : MonoBehaviour {
	// Use this for initialization
	void Start () {
		//recupere les gameSettings
		gs = Camera.mainCamera.GetComponent<GameSettings>();

		//initialise le volume de bruitage
		initialVolume = this.GetComponent<AudioSource>().volume;
	}

	// Update is called once per frame
	void Update () {
		//change le volume
		this.GetComponent<AudioSource>().volume = initialVolume * gs.GetEffectsVolume();
	}

	//c'est un objet GameSettings
	private GameSettings gs;
	//c'est un float 
	private float initialVolume;
}
