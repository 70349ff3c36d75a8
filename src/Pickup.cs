/*
 * A collectible that reacts when an object with a PlatformerControllerMOD enters its trigger: it
 * plays a sound, registers bonus_ID with the PortalBonusManager on the object tagged ExitPortal,
 * hides pickupPhysique and stops particle emission. The used flag lets it be collected once until
 * Reset clears it. SaveByCheckpoint keeps a collected pickup collected, and Reset, called from the
 * player's death sequence, otherwise re-arms it and withdraws its bonus from the portal.
 */
using UnityEngine;

public class Pickup : MonoBehaviour {
    enum PickupType { BonusMagique, BonusTechno };

    public int bonus_ID;
    public int amount = 1;
    public AudioClip sound;
    private bool used;
    public float soundVolume = 2.0f;

    public Transform pickupPhysique;
    public GameObject particleToControl;

    /// <summary>
    /// Starts as techno until ChangeToMagic is called, and SendToPortal reads it at collection
    /// time.
    /// </summary>
    private PickupType pickupType = PickupType.BonusTechno;

    /// <summary>
    /// Set only by SaveByCheckpoint and never cleared here, so once it is set, every later Reset
    /// leaves this pickup as it is.
    /// </summary>
    private bool savedByCheckpoint = false;

    void Start(){
     
    }

    public void ChangeToTechno()
    {
        pickupType = PickupType.BonusTechno;
    }

    public void ChangeToMagic()
    {
        pickupType = PickupType.BonusMagique;
    }

    private bool ApplyPickup(PlatformerControllerMOD playerController) {
        switch (pickupType) {
            case PickupType.BonusMagique:
                break;
            case PickupType.BonusTechno:
                break;
        }

        // Returns true for both types, so whether collection happens depends only on used and on
        // the collider carrying the controller.
        return true;
    }

    private void OnTriggerEnter(Collider col) {
        PlatformerControllerMOD playerController = col.GetComponent<PlatformerControllerMOD>();

        // The used check makes a second trigger entry do nothing until Reset clears the flag.
        if (!used && playerController != null && ApplyPickup(playerController)) {
           

            used = true;
            if (sound) {
                AudioSource.PlayClipAtPoint(sound, transform.position, soundVolume);
            }

            // Both branches register the bonus, hide the model and stop emission; they differ only
            // in playing the clip when an Animation with a clip is present.
            if (animation && animation.clip)
            {
                SendToPortal();
                animation.Play();
                pickupPhysique.renderer.enabled = false;
                particleToControl.GetComponent<ParticleSystem>().enableEmission = false;
            }
            else
            {
                SendToPortal();
                pickupPhysique.renderer.enabled = false;
                particleToControl.GetComponent<ParticleSystem>().enableEmission = false;
            }
        }
    }

    private void SendToPortal()
    {
        switch (pickupType)
        {
            case PickupType.BonusMagique:
                // The second argument is true for magic and false for techno, and it is the only
                // difference between the two calls.
                GameObject.FindGameObjectWithTag("ExitPortal").GetComponent<PortalBonusManager>().AddBonus(bonus_ID, true);
                break;
            case PickupType.BonusTechno:
                GameObject.FindGameObjectWithTag("ExitPortal").GetComponent<PortalBonusManager>().AddBonus(bonus_ID, false);
                break;
        }
    }

    private void RemoveFromPortal()
    {
        GameObject.FindGameObjectWithTag("ExitPortal").GetComponent<PortalBonusManager>().RemoveBonus(bonus_ID);
    }

    public void SaveByCheckpoint()
    {
        // A pickup not yet collected when the checkpoint is reached stays resettable.
        if (used == true)
        {
            savedByCheckpoint = true;
            Debug.Log("bonus id:" + bonus_ID + " sauve");
        }
    }

    public void Reset()
    {
        // Runs whether or not the pickup was collected, so RemoveBonus also receives the ID of
        // pickups that were never taken.
        if(!savedByCheckpoint)
        {
            if (collider == null)
            {
                gameObject.AddComponent<BoxCollider>();
            }

            // The collider must be a trigger for OnTriggerEnter to fire again after the reset.
            collider.isTrigger = true;
            RemoveFromPortal();
            pickupPhysique.renderer.enabled = true;
            particleToControl.GetComponent<ParticleSystem>().enableEmission = true;
            used = false;
            Debug.Log("bonus id:" + bonus_ID + " has been reset");
        }
    }
}
