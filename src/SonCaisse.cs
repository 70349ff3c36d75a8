/*
 * Accepts ChangeToTechno and ChangeToMagic calls but plays nothing for either one.
 */
using UnityEngine;

public class SonCaisse : MonoBehaviour {
    public void ChangeToTechno()
    {
    }

    public void ChangeToMagic()
    {
    }
}
