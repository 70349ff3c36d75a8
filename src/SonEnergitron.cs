/*
 * ChangeToTechno plays soundEnergitronOn once and ChangeToMagic plays soundEnergitronOff once on
 * the object's AudioSource.
 */
using UnityEngine;

public class SonEnergitron : MonoBehaviour {
	public AudioClip soundEnergitronOn;
	public AudioClip soundEnergitronOff;
	
	public void ChangeToTechno() {
		GetComponent<AudioSource>().PlayOneShot(soundEnergitronOn);
	}
	
	public void ChangeToMagic() {
		GetComponent<AudioSource>().PlayOneShot(soundEnergitronOff);
	}
}
