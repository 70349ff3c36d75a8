/*
 * Moves the crate as a platformer body driven by forces on its rigidbody, with its own gravity.
 * Each FixedUpdate checks walls, then ground, then adds gravity in the air and finally applies
 * friction and speed limits, so the wall check sees the ground flag from the previous step. Walk
 * pushes along the ground slope and records how hard it was pressed, which the next friction step
 * uses and then resets. Reset returns the crate to its start position, or to the point given by
 * SetRespawnPoint, with zero velocity.
 */
using UnityEngine;

public class CaissePhysics : MonoBehaviour
{
	#region Public member variables
	public float accelerationWalking = 35;
	public float accelerationSprinting = 60;
	public float maxSpeedWalking = 15;
	public float maxSpeedSprinting = 20;
	public float moveFriction = 0.9f;
	public float speedToStopAt = 5.0f;
	public float airFriction = 0.98f;
	public float maxGroundWalkingAngle = 30;
	public float wallStickyness = 0.5f;
	public float gravityMultiplier = 3.5f;
	#endregion
	
	#region Internal member variables
	Vector3 mGroundDirection = Vector3.right;

	protected bool mOnGround;
	protected bool mSprinting;
	
	bool mGoingRight = true;
	
	bool mOnWall;
	bool mWallIsOnRightSide;
	float mWallStickynessLeft;

	float mStoppingForce;

	float mCharacterHeight;
	float mCharacterWidth;
	#endregion
	
	
	
	Vector3 mStartPosition;
	
	protected float origColliderCenterY;
	protected float origColliderSizeY;
	
	#region Unity interface methods
	public void Start()
	{
		mStartPosition = transform.position;
		// Bounds are measured only here, so the raycast offsets use the collider size at start.
		RecalcBounds();
		
		// The cast requires a BoxCollider on the same object.
		origColliderCenterY = ((BoxCollider)collider).center.y;
		origColliderSizeY = ((BoxCollider)collider).size.y;
		
		if (!rigidbody) {
			Debug.LogError("The PlatformerPhysics component requires a rigidbody.");
		}
		if (rigidbody.useGravity) {
			Debug.LogWarning("You shouldn't turn on 'use gravity' on the platformer rigidbody. This will give strange behaviour.");
		}
	}
	
	public virtual void Reset()
	{
		mOnGround = false;
		mGroundDirection = Vector3.right;

		mOnWall = false;
		mWallIsOnRightSide = false;

		mStoppingForce = 0;
		
		transform.position = mStartPosition;
		rigidbody.velocity = Vector3.zero;
		
		mGoingRight = true;
	}
	
	void FixedUpdate()
	{
		UpdateWallInfo();
		UpdateGroundInfo();
		ApplyGravity();
		ApplyMovementFriction();
	}
	#endregion
	
	#region Public accessor methods
	public void Walk(float direction)
	{
		//If we are on a wall and we have wall stickyness left,
		//don't apply any movement
		if (mOnWall && mWallStickynessLeft > 0) {
			//We can leave the wall if we press away from the wall.
			if((mWallIsOnRightSide && direction<0) || 
			   (!mWallIsOnRightSide && direction>0)) {
				// Stickiness is time in seconds: each call pressing away subtracts one fixed step,
				// so wallStickyness 0.5 at a 0.02 s step needs 25 calls before the crate moves
				// off.
				mWallStickynessLeft -= Time.fixedDeltaTime;
			}
			return;
		}
		
		float accel = mSprinting ? accelerationSprinting : accelerationWalking;
		
		rigidbody.AddForce(mGroundDirection * direction * accel, ForceMode.Acceleration);

		// No input gives 1, full stopping; full input gives 0.
		mStoppingForce = 1 - Mathf.Abs(direction);

		if (direction < 0 && mGoingRight)
		{
			mGoingRight = false;
		} 
		if (direction > 0 && !mGoingRight)
		{
			mGoingRight = true;
		} 
	}
	#endregion
	
	#region Internal physics methods
	void ApplyGravity()
	{
		//We only want to apply fake gravity
		//if we aren't on the ground.
		if (!mOnGround) {
			rigidbody.AddForce(Physics.gravity*gravityMultiplier, ForceMode.Acceleration);
		}
	}
	
	void ApplyMovementFriction()
	{
		Vector3 currentVelocity = rigidbody.velocity;

		if (mOnGround && mStoppingForce > 0) {
			
			// Only the velocity along the ground is damped: at stopping force 1 and moveFriction
			// 0.9 it keeps 90%, at 0 it is untouched.
			Vector3 groundVelocity = Vector3.Dot(currentVelocity, mGroundDirection) * mGroundDirection;
			Vector3 goalVelocity = groundVelocity * Mathf.Lerp(1,moveFriction,mStoppingForce);
			
			currentVelocity -= (groundVelocity - goalVelocity);
		}
		
		// Air friction scales the whole velocity every step, on the ground too.
		currentVelocity *= airFriction;
		
		float absSpeed = Mathf.Abs(currentVelocity.x);
		float maxSpeed = mSprinting ? maxSpeedSprinting : maxSpeedWalking;
		// Horizontal speed is capped; e.g. 20 against a walking cap of 15 scales x by 0.75.
		if (absSpeed > maxSpeed) {
			currentVelocity.x *= maxSpeed/absSpeed;
		}
		
		// Uses the speed before capping; a crate below speedToStopAt with no input this step stops
		// at once.
		if (absSpeed < speedToStopAt && mStoppingForce == 1) {
			currentVelocity.x = 0;
		}
			
		rigidbody.velocity = currentVelocity;
		// Reset so a step without a Walk call counts as no input.
		mStoppingForce = 1;
	}
	
	void UpdateGroundInfo()
	{
		const float errMargin = 0.05f;
		
		float traceLen = mCharacterHeight * 0.75f;
		float traceFromCenter = mCharacterWidth * 0.449f;
		Vector3 rightOrigin = transform.position + Vector3.right * traceFromCenter + Vector3.up * traceLen;
		Vector3 leftOrigin = transform.position + Vector3.left * traceFromCenter + Vector3.up * traceLen;
		
		Vector3 direction = Vector3.down;

		RaycastHit hit;
		int maxDistance = 4;
		// HitGround records walkable ground and answers whether it found it; a steep hit tries the
		// other ray, then counts as air.
		if (Physics.Raycast(rightOrigin, direction, out hit, maxDistance) && hit.distance<traceLen+errMargin && HitGround(rightOrigin, hit)) {
			
		} else if (Physics.Raycast(leftOrigin, direction, out hit, maxDistance) && hit.distance<traceLen+errMargin && HitGround(leftOrigin, hit)) {
			
		} else {
			
			mOnGround = false;
			mGroundDirection = Vector3.right;
		}
	}
	
	bool HitGround(Vector3 origin,RaycastHit hit)
	{
		// A vector perpendicular to the hit normal in the XY plane; a flat normal (0,1,0) gives
		// (1,0,0), and its angle to its own X projection is the slope angle.
		mGroundDirection = new Vector3(hit.normal.y, -hit.normal.x,0);
		
		float angle = Vector3.Angle(mGroundDirection,new Vector3(mGroundDirection.x,0,0));

		if(angle <= maxGroundWalkingAngle){
			Debug.DrawLine(hit.point+Vector3.up,hit.point,Color.green);
			Debug.DrawLine(hit.point,hit.point+mGroundDirection,Color.magenta);
			mOnGround = true;
			mOnWall = false;
		} else
		{
			Debug.DrawLine(hit.point,hit.point+mGroundDirection,Color.grey);
		}
		// A steep hit leaves mOnGround unchanged but overwrites mGroundDirection; the caller then
		// tries the other ray or resets both.
		return angle <= maxGroundWalkingAngle;
	}
	
	void UpdateWallInfo()
	{
		// Uses one raycast on each side of the character to ascertain whether
		// the player is standing next to a wall or not.
		
		const float errMargin = 0.05f;
		
		float traceFromCenter = mCharacterWidth * 0.5f;
		Vector3 traceOrigin = transform.position+Vector3.up*mCharacterHeight*0.5f;
		
		RaycastHit hit;
		
		// ---
		// Right side
		if (Physics.Raycast(traceOrigin, Vector3.right, out hit) &&
		    hit.distance<traceFromCenter+errMargin && !mOnGround)
		{
			//Teleport the character back
			transform.position += Vector3.left * (traceFromCenter-hit.distance);
			
			// The shift just applied is half the width minus the hit distance, so a hit inside the
			// 0.05 margin past the edge pulls the crate in until flush.
			HitWall(true);
			
			Debug.DrawLine(traceOrigin,hit.point,Color.yellow);
			return;
		} 
		// ---
		
		// ---
		// Left side
		if  (Physics.Raycast(traceOrigin, Vector3.left, out hit) &&
		     hit.distance<traceFromCenter+errMargin && !mOnGround)
		{
			//Teleport the character back
			transform.position += Vector3.right * (traceFromCenter-hit.distance);
			
			HitWall(false);
			
			Debug.DrawLine(traceOrigin,hit.point,Color.yellow);
			return;
		} 
		// ---

		mWallStickynessLeft = 0;
		mOnWall = false;
	}

	void HitWall(bool onRightSide)
	{

		mWallIsOnRightSide = onRightSide;
		mGoingRight = mWallIsOnRightSide;
		
		// Only the first contact zeroes horizontal speed and reloads stickiness; staying on the
		// wall lets the timer run down.
		if(!mOnWall){
			rigidbody.velocity = new Vector3(0,rigidbody.velocity.y,0);
			mWallStickynessLeft = wallStickyness;
			mOnWall = true;
		}
		
		mOnWall = true;
		
	}

	void RecalcBounds()
	{
		mCharacterHeight = collider.bounds.size.y;
		mCharacterWidth = collider.bounds.size.x;
	}
	#endregion
	
	#region Public accessor methods
	public void SetRespawnPoint(Vector3 spawnPoint)
	{
		mStartPosition = spawnPoint;
	}
	
	public bool IsWallOnRightSide()
	{
		return mWallIsOnRightSide;
	}
	
	public bool IsOnWall()
	{
		return mOnWall;
	}
	
	public bool IsOnGround()
	{
		return mOnGround;
	}
	#endregion
}
