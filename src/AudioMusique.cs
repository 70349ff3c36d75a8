using UnityEngine;

/*!	\class AudioMusique
	*	\brief Applique le volume de la musique des gameSettings a la source audio.
	*/

public class AudioMusique : MonoBehaviour {

	// Use this for initialization
	void Start () {
		//recupere les gamesSettings
		gs = Camera.mainCamera.GetComponent<GameSettings>();
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		//applique le volume des gameSettings a la musique
		this.GetComponent<AudioSource>().volume = (gs.GetMusicVolume() );
	}
	/// <summary>
	/// Set in Start from the main camera; each Update overwrites the source volume with the music
	/// volume.
	/// </summary>
	private GameSettings gs;
}
