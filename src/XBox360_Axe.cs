using UnityEngine;

/// <summary>
/// Turns the object about local z by the angle the right stick has swept since it was pushed past
/// the threshold.
/// </summary>
public class XBox360_Axe : MonoBehaviour {
		
		private bool cursorLocked = false;
		private float initial_axis_rot;
		private Vector2 initial_cursor_dir;
		
		// Use this for initialization
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
				KeepAngle();
		}
		void KeepAngle(){
				
				float hrz = Input.GetAxisRaw("360_RightStickHorizontal"); // (in [-1,1])
				float vert = Input.GetAxisRaw("360_RightStickVertical"); // (in [-1,1])
				Vector2 cursorDir360 = new Vector2( vert, hrz);
				
				// Only a nearly full tilt (length over 0.9) drives the rotation; anything less
				// ends the drag.
				bool cursorDirLargeEnough = Mathf.Abs(cursorDir360.magnitude) > 0.9f;
				
				if( cursorDirLargeEnough )
				{
						//get position of object on screen
						Vector3 wp = Camera.mainCamera.WorldToScreenPoint(transform.position);
						
						//if we are entering the main control mode, record stuff.
						if( !cursorLocked )
						{
								initial_axis_rot = transform.localRotation.eulerAngles.z;
								initial_cursor_dir = new Vector2(vert, hrz);
								initial_cursor_dir.Normalize();
								cursorLocked = true;
						}
						else
						{
								//rotate object
								Vector2 curr_cursor_dir = new Vector2( vert, hrz);
								
								curr_cursor_dir.Normalize();
								// Acos of the dot product gives the unsigned angle and the cross
								// product's sign gives its direction. For example, from (1,0) to
								// (0,1) gives 90 degrees with a positive cross product, so +90. The
								// clamp keeps a rounded dot product of the same direction at 1.
								float arc_cos = Mathf.Acos( Mathf.Clamp( initial_cursor_dir.x * curr_cursor_dir.x + initial_cursor_dir.y * curr_cursor_dir.y, -1f, 1f ) ) * Mathf.Rad2Deg;
								if( initial_cursor_dir.x * curr_cursor_dir.y - initial_cursor_dir.y * curr_cursor_dir.x < 0 )
										arc_cos = -arc_cos;
								
								// While the game is paused (timeScale 0), the rotation is left
								// alone.
								if(Time.timeScale != 0){
										// Y stays fixed at 270; z is the recorded start angle plus
										// the swept angle.
										transform.localRotation = Quaternion.Euler( new Vector3(0, 270, initial_axis_rot + arc_cos) );
								}
						}
				}
				else
				{
						cursorLocked = false;
				}
		}
}
