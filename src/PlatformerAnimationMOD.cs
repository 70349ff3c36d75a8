using UnityEngine;

/// <summary>
/// Turns the player's model to face the way it moves, and plays the clip of the player's state on
/// the model's Animation, when it has one.
/// </summary>
public class PlatformerAnimationMOD : MonoBehaviour
{
	// The player model that will be animated
	public Transform animatedPlayerModel;
	// Below this speed along x the model keeps its facing.
	public float turnDeadZone = 0.1f;
	// As long as the controller takes control away on a hit.
	public float hitDuration = 0.5f;

	PlatformerPhysicsMOD mPhysics;
	bool mDead;
	bool mPushing;
	float mHitTime = -100;
	string mClip;

	void Start()
	{
		mPhysics = GetComponent<PlatformerPhysicsMOD>();
	}

	void Update()
	{
		// While dead, facing and clips wait for PlayerLives.
		if (mDead) {
			return;
		}
		float speed = rigidbody.velocity.x;
		bool moving = Mathf.Abs(speed) > turnDeadZone;
		if (moving) {
			// localScale.z sign is the facing that the push rays read; the size is kept.
			Vector3 scale = animatedPlayerModel.localScale;
			scale.z = Mathf.Abs(scale.z) * Mathf.Sign(speed);
			animatedPlayerModel.localScale = scale;
		}

		if (Time.time - mHitTime < hitDuration) {
			PlayClip("hit");
		} else if (mPushing) {
			PlayClip("push");
		} else if (mPhysics && !mPhysics.IsOnGround()) {
			PlayClip("jump");
		} else if (moving) {
			PlayClip("walk");
		} else {
			PlayClip("idle");
		}
	}

	public void PlayerHit()
	{
		// While dead, the death clip stays until PlayerLives.
		if (mDead) {
			return;
		}
		mHitTime = Time.time;
		PlayClip("hit");
	}

	public void PlayerDied()
	{
		mDead = true;
		PlayClip("death");
	}

	public void PlayerLives()
	{
		mDead = false;
		mHitTime = -100;
	}

	void StartedPushing()
	{
		mPushing = true;
	}

	void StoppedPushing()
	{
		mPushing = false;
	}

	// A clip is started when the state changes, not every frame.
	void PlayClip(string clip)
	{
		if (clip == mClip) {
			return;
		}
		mClip = clip;
		if (animatedPlayerModel && animatedPlayerModel.animation) {
			animatedPlayerModel.animation.Play(clip);
		}
	}
}
