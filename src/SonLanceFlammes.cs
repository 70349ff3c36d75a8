/*
 * Pauses the AudioSource on ChangeToTechno and plays it on ChangeToMagic.
 */
using UnityEngine;

public class SonLanceFlammes : MonoBehaviour {

    public void ChangeToTechno()
    {
        GetComponent<AudioSource>().Pause();
    }

    public void ChangeToMagic()
    {
        GetComponent<AudioSource>().Play();
    }
}
