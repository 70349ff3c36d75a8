/*
 * Reads input each frame and drives the PlatformerPhysicsMOD on the same object, but only while
 * mHasControl is set: sprint and crouch in Update, jump and walk in FixedUpdate. It also tracks
 * health with an invulnerability window. HitPlayer subtracts damage and mirrors it on
 * HealthCircle, then either takes control away briefly through PlayerHit or, at zero or below,
 * runs PlayerDeath. PlayerDeath resets crates, pickups, physics and animation and then restores
 * control and health. Collisions with crates are turned into StartedPushing and StoppedPushing
 * messages.
 */
using UnityEngine;
using System.Collections;

public class PlatformerControllerMOD : MonoBehaviour {
	// The player model that will be animated
	public Transform animatedPlayerModel;

	// Reference to the physics script
	private PlatformerPhysicsMOD mPlayer;
	
	// Does the player have control over the character?
	private bool mHasControl;

    public int maxHealth = 4;
    public Transform DeathFeedbackPrefab;
    public float invulnerabilityDuration = 2.0f;

    private int currentHealth;
    private bool isTryingCrouch = false;
    /// <summary>
    /// Starts far in the past so the player is vulnerable at once: at Time.time 0, 0 minus -100 is
    /// 100, which is more than the default 2.
    /// </summary>
    private float lastTimeHit = -100.0f;
	
	void Start() {
        currentHealth = maxHealth;
		mHasControl = true;
		
		mPlayer = GetComponent<PlatformerPhysicsMOD>();
		if (mPlayer == null) {
			Debug.LogError("This object also needs a PlatformerPhysicsMOD component attached for the controller to function properly");
		}
	}
	
	void Update() {
		if (mPlayer && mHasControl) {
            float axisValue = Input.GetAxisRaw("360_VerticalDPad");
            // A D-pad value below -0.8 counts as holding down, the same as the Vertical button.
            bool pressingDown = axisValue < -0.8f;

            if (Input.GetKeyDown(KeyCode.RightShift) || Input.GetKeyDown(KeyCode.LeftShift))
            {
                mPlayer.StartSprint();
            }

            if (Input.GetKeyUp(KeyCode.RightShift) || Input.GetKeyUp(KeyCode.LeftShift))
            {
                mPlayer.StopSprint();
            }
			
			// Crouch is called every frame while held; isTryingCrouch records that this script
			// started the crouch, so UnCrouch is sent once on release.
			if (Input.GetButton("Vertical") || pressingDown) {
				isTryingCrouch = true;
                mPlayer.Crouch();
            }

            

            // The test passes when both the Vertical button and the D-pad down are no longer held.
            if ((Input.GetButtonUp("Vertical") && !pressingDown) || !pressingDown && !Input.GetButton("Vertical"))
            {
                if (isTryingCrouch)
                {
                    isTryingCrouch=false;
                    mPlayer.UnCrouch();
                }
			}
            
            // A manual restart: it goes straight to PlayerDeath without checking health and
            // without HealthCircle.InstantDeath.
            if (Input.GetKeyDown(KeyCode.R) || Input.GetButtonDown("360_BackButton"))
            {
                StartCoroutine(PlayerDeath(gameObject));
            }
		}
	}
	
	void FixedUpdate() {
		if (mPlayer && mHasControl) {
            float axisValue = Input.GetAxisRaw("360_VerticalDPad");
            bool pressingUP = axisValue > 0.7f;

            // GetButton reports holding, not pressing, so Jump is called on every physics step
            // while any of these buttons is down.
            if (Input.GetButton("Jump") || Input.GetButton("360_AButton") || Input.GetButton("360_XButton") || Input.GetButton("360_RightBumper"))
            {
                mPlayer.Jump();
            }

            mPlayer.Walk(Input.GetAxisRaw("Horizontal"));

        }
	}
	
	// Give player control
	public void GiveControl() {
		mHasControl = true;
	}
	// Remove control from player
	public void RemoveControl() {
		mHasControl = false;
	}
	
	// Does player have control?
	public bool HasControl() {
		return mHasControl;
	}

    IEnumerator PlayerHit(GameObject player)
    {
        Instantiate(DeathFeedbackPrefab,transform.position,transform.localRotation);
        player.GetComponent<PlatformerAnimationMOD>().PlayerHit();
        player.GetComponent<PlatformerControllerMOD>().RemoveControl();
        yield return new WaitForSeconds(.5f);
        player.GetComponent<PlatformerControllerMOD>().GiveControl();
    }

    /// <summary>
    /// Feedback and the death animation play first, then control stays off for 2.5 s in total
    /// before the level objects are reset.
    /// </summary>
    IEnumerator PlayerDeath(GameObject player)
    {
        Instantiate(DeathFeedbackPrefab, transform.position, transform.localRotation);
        player.GetComponent<PlatformerAnimationMOD>().PlayerDied();
        player.GetComponent<PlatformerControllerMOD>().RemoveControl();
        yield return new WaitForSeconds(1.5f);
        // Setting the hit time here starts invulnerability late: with a death at 10.0 it runs from
        // 11.5 to 13.5, so it lasts 1 s past the respawn at 12.5.
        lastTimeHit = Time.time;
        yield return new WaitForSeconds(1.0f);
        GameObject[] caisses=GameObject.FindGameObjectsWithTag("Caisse");
        if(caisses.Length>0)
        {
            foreach (GameObject c in caisses)
            {
                if(c.GetComponent<ResetCaisse>()!=null)
                {
                    // A pushed crate is still the player's child: it leaves before the player's Reset.
                    c.GetComponent<ResetCaisse>().ReturnToParent();
                    c.GetComponent<ResetCaisse>().Reset();
                }
            }
        }
        GameObject[] bonuses = GameObject.FindGameObjectsWithTag("Bonus");
        if (bonuses.Length > 0)
        {
            foreach (GameObject b in bonuses)
            {
                if (b.GetComponent<Pickup>() != null)
                    b.GetComponent<Pickup>().Reset();
            }
        }
        player.GetComponent<PlatformerPhysicsMOD>().Reset();
        player.GetComponent<PlatformerAnimationMOD>().PlayerLives();
        player.GetComponent<PlatformerControllerMOD>().GiveControl();
        // Health is refilled last, after control returns, which also resets HealthCircle.
        player.GetComponent<PlatformerControllerMOD>().RefillHealth();
    }

    public bool IsVulnerable()
    {
        bool result=false;

        // Both conditions must hold: after a hit at 10.0 the player is still protected at 11.9 and
        // vulnerable at 12.1, and at zero health the player is never vulnerable until
        // RefillHealth.
        if ((Time.time - lastTimeHit) > invulnerabilityDuration && currentHealth > 0)
        {
            result=true;
        }

        return result;
    }

    void LoseHealth(int n)
    {
        // Health can drop below zero: 1 health and damage 3 give -2, which still leads to
        // KillPlayer.
        currentHealth -= n;
        GetComponent<HealthCircle>().RemoveHealth(n);
        if(currentHealth<=0)
        {
            KillPlayer();
        }
    }

    public void RefillHealth()
    {
        currentHealth = maxHealth;
        GetComponent<HealthCircle>().Reset();
    }

    public void KillPlayer()
    {
        GetComponent<HealthCircle>().InstantDeath();
        StartCoroutine(PlayerDeath(gameObject));
    }

    public void HitPlayer(int damage)
    {
        // HitPlayer does not check IsVulnerable itself, and it restarts the invulnerability window
        // on every call.
        lastTimeHit = Time.time;
        LoseHealth(damage);
        // When health reaches zero, LoseHealth has already started PlayerDeath, so the short hit
        // stun is skipped.
        if(currentHealth>0)
        StartCoroutine(PlayerHit(gameObject));
    }

    void OnCollisionStay(Collision info)
    {
        if (info.gameObject.tag == "Caisse")
        {
            RaycastHit hit;
            Vector3 rayPos=transform.position+Vector3.up;            
            // Forward is scaled by the model's z scale and then normalized, so only its sign
            // counts and the ray follows a mirrored model.
            Vector3 rayDir = transform.forward*animatedPlayerModel.localScale.z;
                rayDir.Normalize();
            Debug.DrawLine(rayPos, rayPos + rayDir , Color.red);

            if (Physics.Raycast(rayPos, rayDir, out hit))
            {

                // Pushing starts only when the first object the ray hits is the crate being
                // touched; a hit on anything else sends neither message.
                if (hit.transform.tag == "Caisse" && hit.transform.Equals(info.transform))
                {
                    SendMessage("StartedPushing");
                }
            }
            else
            {
                // No hit at all ends pushing even though contact with the crate continues.
                SendMessage("StoppedPushing");
            }
        }
    }

    void OnCollisionExit(Collision info)
    {         
        if (info.gameObject.tag == "Caisse")
        {
           
            SendMessage("StoppedPushing");
        }
    }

}
