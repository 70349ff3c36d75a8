using UnityEngine;

/// <summary>
/// The player's physics: the crate physics of CaissePhysics, plus jumping, sprinting and crouching.
/// </summary>
public class PlatformerPhysicsMOD : CaissePhysics
{
	public float jumpSpeed = 15;
	// The player's axe, lowered while crouching. Optional.
	public AxeCrouch axeCrouch;

	bool mCrouching;

	/// <summary>
	/// Called every physics step while a jump button is held. Only the ground gives a jump, so
	/// holding the button never flies.
	/// </summary>
	public void Jump()
	{
		if (mOnGround) {
			Vector3 velocity = rigidbody.velocity;
			velocity.y = jumpSpeed;
			rigidbody.velocity = velocity;
			mOnGround = false;
		}
	}

	public void StartSprint()
	{
		mSprinting = true;
	}

	public void StopSprint()
	{
		mSprinting = false;
	}

	/// <summary>
	/// Called every frame while held. The first call halves the collider from the top: its bottom
	/// stays where it is.
	/// </summary>
	public void Crouch()
	{
		if (mCrouching) {
			return;
		}
		mCrouching = true;
		BoxCollider box = (BoxCollider)collider;
		box.size = new Vector3(box.size.x, origColliderSizeY * 0.5f, box.size.z);
		box.center = new Vector3(box.center.x, origColliderCenterY - origColliderSizeY * 0.25f, box.center.z);
		if (axeCrouch) {
			axeCrouch.Crouch();
		}
	}

	public void UnCrouch()
	{
		if (!mCrouching) {
			return;
		}
		mCrouching = false;
		BoxCollider box = (BoxCollider)collider;
		box.size = new Vector3(box.size.x, origColliderSizeY, box.size.z);
		box.center = new Vector3(box.center.x, origColliderCenterY, box.center.z);
		if (axeCrouch) {
			axeCrouch.Stand();
		}
	}

	public override void Reset()
	{
		base.Reset();
		UnCrouch();
		StopSprint();
	}
}
