/*
 * Plays the AudioSource on ChangeToTechno and pauses it on ChangeToMagic.
 */
using UnityEngine;

public class SonLanceAcide : MonoBehaviour {

    public void ChangeToTechno()
    {
        GetComponent<AudioSource>().Play();
    }

    public void ChangeToMagic()
    {
        GetComponent<AudioSource>().Pause();
    }
}
