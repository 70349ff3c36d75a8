using UnityEngine;

public class AnimatedSprite : MonoBehaviour {
	/// <summary>
	///start values
	/// </summary>
	public int         uvAnimationTileX    = 24; //Here you can place the number of columns of your sheet
	/// <summary>
	/// Neither count may be zero, or the frame modulo throws a DivideByZeroException.
	/// </summary>
	public int         uvAnimationTileY    = 1;  //Here you can place the number of rows of your sheet
	public float     framesPerSecond        = 10.0f;

	/// <summary>
	/// The frame comes from Time.time, e.g. 24x1 tiles at 10 fps and t = 3 s give frame 6, u offset
	/// 0.25.
	/// </summary>
	void  Update ()
	{
		//Calculate index
		int index = (int)(Time.time * framesPerSecond);	//current frame number
		
		//calculate index if the animation is over
		index = index % (uvAnimationTileX * uvAnimationTileY);	//the 'cyclic' number of frames
		
		// Size of every tile
		Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);	//size of the frame
		
		// split into horizontal and vertical index
		int uIndex = index % uvAnimationTileX;
		// Row 0 is the top of the sheet and gets v offset 1 - size.y, since texture v grows
		// upward.
		int vIndex = index / uvAnimationTileX;
		
		// build Offsets
		Vector2 offset = new Vector2 (uIndex * size.x , (1.0f - size.y) - vIndex * size.y);		//new offset
		
		//recupere owner
		Material material = renderer.material;
		
		//compte the new offset for the owner
		material.SetTextureOffset ("_MainTex", offset);
		
		//change the size for the owner
		material.SetTextureScale  ("_MainTex", size);
 	}

	/// <param name="colonnes">colonnes</param>
	/// <param name="lignes">lignes</param>
	/// <summary>
	/// Sets the animation tile Sprite UV.
	/// </summary>
	public void SetAnimationTileUV(int colonnes, int lignes)
	{
		//set the animation
		this.uvAnimationTileX = colonnes;
		this.uvAnimationTileY = lignes;


	}
}
