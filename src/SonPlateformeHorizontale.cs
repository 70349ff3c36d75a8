/*
 * ChangeToTechno plays the AudioSource's clip, while ChangeToMagic pauses that clip and then plays
 * soundPlateformeMagiqueOff once.
 */
using UnityEngine;

public class SonPlateformeHorizontale : MonoBehaviour {
    public AudioClip soundPlateformeMagiqueOff;

    public void ChangeToTechno() {
        GetComponent<AudioSource>().Play();
    }

    public void ChangeToMagic() {
        GetComponent<AudioSource>().Pause();
        GetComponent<AudioSource>().PlayOneShot(soundPlateformeMagiqueOff);
    }
}
