/*
 * ChangeToMagic plays soundArcanotronOn once and ChangeToTechno plays soundArcanotronOff once on
 * the object's AudioSource.
 */
using UnityEngine;

public class SonArcanotron : MonoBehaviour {
	public AudioClip soundArcanotronOn;
	public AudioClip soundArcanotronOff;

	public void ChangeToTechno() {
		GetComponent<AudioSource>().PlayOneShot(soundArcanotronOff);
	}
	
	public void ChangeToMagic() {
		GetComponent<AudioSource>().PlayOneShot(soundArcanotronOn);
	}
}
