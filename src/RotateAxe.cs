/*
 * Spins the object about its forward axis from the AxeHorizontal input, then sends its viewport
 * position and a screen direction to every material in backgroundList.
 */
using UnityEngine;

public class RotateAxe : MonoBehaviour {
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	
	public float yMinLimit = -20f;
	public float yMaxLimit = 80f;
    private GameSettings gs;
	public Material[] backgroundList;

	void Start () {
        gs = Camera.mainCamera.GetComponent<GameSettings>();
    }

	void Update () {
		// The turn this frame is the input times deltaTime times xSpeed, then scaled by the
		// GameSettings rotation speed and reversed when controls are inverted.
		float hRotation=Input.GetAxis("AxeHorizontal")*Time.deltaTime * xSpeed;

        float axeRotationSpeed;
        axeRotationSpeed = Camera.mainCamera.GetComponent<GameSettings>().GetAxeRotationSpeed();
			
        hRotation *= axeRotationSpeed;
		
		float leftOrRight=1.0f;
        if (gs.GetInvertedControls()) leftOrRight = -1.0f;

		transform.Rotate(Vector3.forward,-hRotation*leftOrRight);
	

		//Envoi des paramètres au distort
		Vector4 screenPos=Camera.mainCamera.WorldToViewportPoint(this.transform.position);
		Vector4 screenPosAxe=new Vector4(screenPos.x,screenPos.y,0,1);

		// The Z angle plus 90 degrees, in radians, gives a direction scaled by screen pixel size.
		// For example, at Z 0 this is 90 degrees, giving roughly (0, pixelHeight).
		float hypothenuse=(this.transform.rotation.eulerAngles.z+90.0f)*Mathf.Deg2Rad;
		float newhyp_x=Mathf.Cos(hypothenuse)*Camera.mainCamera.pixelWidth;
		float newhyp_y=Mathf.Sin(hypothenuse)*Camera.mainCamera.pixelHeight;
		Vector4 directionScreenMag=new Vector4(newhyp_x,newhyp_y,0.0f,1.0f);


		foreach(Material item in backgroundList){
			item.SetVector("_AxePosition",screenPosAxe);
			item.SetVector("_AxeDirectionMag",directionScreenMag);
		}
	
	}

}
