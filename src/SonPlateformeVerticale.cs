/*
 * ChangeToMagic plays the AudioSource's clip, while ChangeToTechno pauses that clip and then plays
 * soundPlateformeTechnoOff once.
 */
using UnityEngine;

public class SonPlateformeVerticale : MonoBehaviour {
    public AudioClip soundPlateformeTechnoOff;

    public void ChangeToTechno() {
        GetComponent<AudioSource>().Pause();
        GetComponent<AudioSource>().PlayOneShot(soundPlateformeTechnoOff);
    }

    public void ChangeToMagic() {
        GetComponent<AudioSource>().Play();
    }
}
