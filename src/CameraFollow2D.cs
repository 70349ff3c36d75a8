/*
 * Each physics step moves the camera a quarter of the way toward a point extraHeight above the
 * target, at z = -distance and clamped inside the rectangle between the two corners. E.g. camera x
 * 0 and target x 8 go to 2, then 3.5.
 */
using UnityEngine;

public class CameraFollow2D : MonoBehaviour {
	public Transform target;
	public float distance = 10.0f;
	public float extraHeight = 2.0f;
	float origDist;

	public Vector2 botLeftCorner = new Vector2 (-100, -100);
	public Vector2 topRightCorner = new Vector2(100,100);

	void Start () {
		origDist = distance;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(target)
		{
			// Holding Left Control pulls the camera back to five times its starting distance.
			if(Input.GetKey (KeyCode.LeftControl))
			{
				distance = origDist * 5;
			} else {
				distance = origDist;

			}
			Vector3 targetPos = target.position+ Vector3.up*extraHeight;
			targetPos.z = -distance;
			if(targetPos.x <botLeftCorner.x)
			{
				targetPos = new Vector3(botLeftCorner.x, targetPos.y, targetPos.z);
			}
			if(targetPos.x >topRightCorner.x)
			{
				targetPos = new Vector3(topRightCorner.x, targetPos.y, targetPos.z);
			}
			if(targetPos.y <botLeftCorner.y)
			{
				targetPos = new Vector3(targetPos.x, botLeftCorner.y, targetPos.z);
			}
			if(targetPos.y >topRightCorner.y)
			{
				targetPos = new Vector3(targetPos.x, topRightCorner.y, targetPos.z);
			}
			transform.position -= (transform.position - targetPos)*0.25f;
			
			
		}
	
	}
	
	public void SetTarget(Transform inTarget )
	{
      target = inTarget;
     }
}
