using UnityEngine;

/// <summary>
/// While the left button is held, turns the object about local z by the angle the cursor has swept
/// around the object's screen position.
/// </summary>
public class mouseAxe : MonoBehaviour
{

		private bool _cursorLocked = false;
		private float _initial_axis_rot;
		private Vector2 _initial_cursor_dir;

		// Use this for initialization
		void Start ()
		{
				
		}

		// Update is called once per frame
		void Update ()
		{
				KeepAngle();
		}

		void KeepAngle ()
		{
				//mouse
				if (Input.GetMouseButton (0)) {

						//get position of object on screen
						Vector3 wp = Camera.mainCamera.WorldToScreenPoint (transform.position);

						//if we are entering the main control mode, record stuff.
						if (!_cursorLocked) {
								_initial_axis_rot = transform.localRotation.eulerAngles.z;
								// The start direction is taken once per press, so the rotation is
								// always relative to where the drag began.
								_initial_cursor_dir = new Vector2 (Input.mousePosition.x - wp.x, Input.mousePosition.y - wp.y);
								_initial_cursor_dir.Normalize ();
								_cursorLocked = true;
						} else {
								//rotate object
								Vector2 curr_cursor_dir = new Vector2 (Input.mousePosition.x - wp.x, Input.mousePosition.y - wp.y);

								//sometimes, this division may fail, since the cursor dir MAY be 2x0...
								//not sure why this is happenning, its odd.
								if (curr_cursor_dir.magnitude > 0) {
										curr_cursor_dir.Normalize ();
										// Example: the drag starts at (1,0) and the cursor is now
										// at (0,-1). The dot product is 0, giving 90 degrees; the
										// cross product is -1, so the result is -90 and z becomes
										// the start angle minus 90. The clamp keeps a rounded dot
										// product of the same direction at 1.
										float arc_cos = Mathf.Acos (Mathf.Clamp (_initial_cursor_dir.x * curr_cursor_dir.x + _initial_cursor_dir.y * curr_cursor_dir.y, -1f, 1f)) * Mathf.Rad2Deg;
										if (_initial_cursor_dir.x * curr_cursor_dir.y - _initial_cursor_dir.y * curr_cursor_dir.x < 0)
												arc_cos = -arc_cos;
										
										// No rotation is applied while timeScale is 0.
										if(Time.timeScale != 0){
												try {
														Quaternion target = Quaternion.Euler (new Vector3 (0, 270, _initial_axis_rot + arc_cos));
														transform.localRotation = target;
												} catch (System.DivideByZeroException e) {
														Debug.LogException (e);
												}
										}
								} else
										UnityEngine.Debug.LogWarning ("Curseur au centre de l'axe");

						}
				} else {
						// Releasing the button clears the lock, so the next press records a new
						// start angle and direction.
						_cursorLocked = false;
				}
		}
}
