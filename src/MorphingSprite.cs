/*
 * Animates a sprite sheet on objetPlat by moving the texture offset and scale to show one tile per
 * frame. StartMorph picks the layout of the morph sheet by tag and plays spriteMorph once, forward
 * toward techno and backward toward magic. When the morph ends, Update puts on material_mag or
 * material_tech with that mode's layout and loops it. Start plays a techno morph, so each object
 * begins on its techno look.
 */
using UnityEngine;

public class MorphingSprite : MonoBehaviour {
	private bool reverse;
	public GameObject objetPlat;
	public Material spriteMorph;
	private bool morphing = false;
	// The material last given to objetPlat: reading renderer.material back gives a per-object
	// instance, which never equals the asset.
	private Material shownMaterial;
	public Material material_mag;
	public Material material_tech;
	/// <summary>
	/// These hold the tile layout and speed in use. StartMorph and SetAnimationTileUV overwrite
	/// them, and a tag that StartMorph does not list keeps whatever was set last.
	/// </summary>
	public int uvAnimationTileX = 24;

    public int uvAnimationTileY = 1;
    public float framesPerSecond = 10.0f; 
	private float startTime = -100.0f;
	
	/// <summary>
	/// Each group gives a sheet's rows, columns and speed for one tag and mode. Rows become
	/// uvAnimationTileY and columns become uvAnimationTileX.
	/// </summary>
	int nbLignes_SpritePF_Mag_Horizontale = 1; // horizontal
	int nbColonnes_SpritePF_Mag_Horizontale = 1;
	int fps_SpritePF_Mag_Horizontale = 12;
	
	int nbLignes_SpritePF_Tech_Horizontale = 36; // horizontal
	int nbColonnes_SpritePF_Tech_Horizontale = 1;
	int fps_SpritePF_Tech_Horizontale = 12;
	
	int nbLignes_SpritePF_Mag_Verticale = 36; // vertical
	int nbColonnes_SpritePF_Mag_Verticale = 1;
	int fps_SpritePF_Mag_Verticale = 12;
	
	int nbLignes_SpritePF_Tech_Verticale = 19; // vertical
	int nbColonnes_SpritePF_Tech_Verticale = 1;
	int fps_SpritePF_Tech_Verticale = 12;
	
	int nbLignes_SpriteMorph_Verticale = 15;
	int nbColonnes_SpriteMorph_Verticale = 1;
	int fps_SpriteMorph_Verticale = 40;
	
	int nbLignes_SpriteMorph_Horizontale = 15;
	int nbColonnes_SpriteMorph_Horizontale = 1;
	int fps_SpriteMorph_Horizontale = 40;
	
	int nbLignes_SpriteMorph_Caisse = 14;
	int nbColonnes_SpriteMorph_Caisse = 1;
	int fps_SpriteMorph_Caisse = 40;
	
	int nbLignes_SpriteMorph_Energitron = 8;
	int nbColonnes_SpriteMorph_Energitron = 1;
	int fps_SpriteMorph_Energitron = 22;
	
	int nbLignes_SpriteMorph_Arcanotron = 8;
	int nbColonnes_SpriteMorph_Arcanotron = 1;
	int fps_SpriteMorph_Arcanotron = 22;
	
	int nbLignes_SpriteMorph_TourelleFlammes = 8;
	int nbColonnes_SpriteMorph_TourelleFlammes = 1;
	int fps_SpriteMorph_TourelleFlammes = 22;
	
	int nbLignes_SpriteMorph_TourelleAcide = 8;
	int nbColonnes_SpriteMorph_TourelleAcide = 1;
	int fps_SpriteMorph_TourelleAcide = 22;
	
	int nbLignes_SpriteMorph_Bonus = 8;
	int nbColonnes_SpriteMorph_Bonus = 1;
	int fps_SpriteMorph_Bonus = 22;

	// Use this for initialization
	void Start () {
			StartMorph(false);
	}

    void Update() {
		if(morphing){
			if(shownMaterial != spriteMorph){
				objetPlat.renderer.material = spriteMorph;
				shownMaterial = spriteMorph;
			}
			// The frame counts from startTime and holds at the last tile. For example, 15 tiles at
			// 40 fps reach index 14 after 0.35 s, which ends the morph below.
			int index = (int)Mathf.Clamp((Time.time - startTime) * framesPerSecond, 0, uvAnimationTileX * uvAnimationTileY-1);

			index = index % (uvAnimationTileX * uvAnimationTileY);		// repeat when exhausting all frames
			if(index >= uvAnimationTileX * uvAnimationTileY - 1){
				morphing = false;
			}
			if(reverse){

				// Reversal plays the same frames from last to first: with 15 tiles, index 0
				// becomes 14.
				index = uvAnimationTileX * uvAnimationTileY - 1 - index;
			}
	        // Size of every tile
	        Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
	        // split into horizontal and vertical index
	        int uIndex = index % uvAnimationTileX;
	        int vIndex = index / uvAnimationTileX;
	        // Tile 0 sits at the top of the sheet because texture v grows upward. With 1 column
	        // and 15 rows, index 3 gives an offset of (0, 1 - 1/15 - 3/15) = (0, 11/15).
	        Vector2 offset = new Vector2(uIndex * size.x, 1.0f- size.y - vIndex * size.y);
	        objetPlat.renderer.material.SetTextureOffset ("_MainTex", offset);
	        objetPlat.renderer.material.SetTextureScale  ("_MainTex", size);
		}else{
			if(reverse){
				// Layout and material are set only on the first frame after a morph, while
				// shownMaterial still holds spriteMorph. Caisse and unlisted tags show the whole
				// texture as a single tile.
				if(	shownMaterial != material_mag){
					if(gameObject.tag == "PlateformeHorizontale"){
						SetAnimationTileUV(nbColonnes_SpritePF_Mag_Horizontale, nbLignes_SpritePF_Mag_Horizontale, fps_SpritePF_Mag_Horizontale);
					}else if(gameObject.tag == "PlateformeVerticale"){
						SetAnimationTileUV(nbColonnes_SpritePF_Mag_Verticale, nbLignes_SpritePF_Mag_Verticale, fps_SpritePF_Mag_Verticale);
					}else if(gameObject.tag == "Caisse"){
						SetAnimationTileUV(1, 1, 1);
					}else {
						SetAnimationTileUV(1, 1, 1);
					}
					objetPlat.renderer.material = material_mag;
					shownMaterial = material_mag;
				}
			}else{
				if(	shownMaterial != material_tech){
					if(gameObject.tag == "PlateformeHorizontale"){
						SetAnimationTileUV(nbColonnes_SpritePF_Tech_Horizontale, nbLignes_SpritePF_Tech_Horizontale, fps_SpritePF_Tech_Horizontale);
					}else if(gameObject.tag == "PlateformeVerticale"){
						SetAnimationTileUV(nbColonnes_SpritePF_Tech_Verticale, nbLignes_SpritePF_Tech_Verticale, fps_SpritePF_Tech_Verticale);
					}else if(gameObject.tag == "Caisse"){
						SetAnimationTileUV(1, 1, 1);
					}else {
						SetAnimationTileUV(1, 1, 1);
					}
					objetPlat.renderer.material = material_tech;
					shownMaterial = material_tech;
				}
			}
		
			// The loop counts from global time rather than startTime, so objects that share a
			// layout show the same frame. For example, 36 rows at 12 fps cycle every 3 s.
			int index = (int)(Time.time * framesPerSecond);
	        // repeat when exhausting all frames
			
			index = index % (uvAnimationTileX * uvAnimationTileY);
	        // Size of every tile
	        Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
	        // split into horizontal and vertical index
	        int uIndex = index % uvAnimationTileX;
	        int vIndex = index / uvAnimationTileX;
	        Vector2 offset = new Vector2(uIndex * size.x, 1.0f- size.y - vIndex * size.y);
	        objetPlat.renderer.material.SetTextureOffset ("_MainTex", offset);
	        objetPlat.renderer.material.SetTextureScale  ("_MainTex", size);
		}
    }
	
	/// <summary>
	/// When morphToMagic is true, the morph plays backward toward the magic look. The tag picks the
	/// morph layout, and tags not listed keep the current one.
	/// </summary>
	public void StartMorph(bool morphToMagic){
		reverse = morphToMagic;
		startTime = Time.time;
		morphing = true;
		
		if(gameObject.tag == "PlateformeHorizontale"){
			SetAnimationTileUV(nbColonnes_SpriteMorph_Horizontale, nbLignes_SpriteMorph_Horizontale, fps_SpriteMorph_Horizontale);
		}else if(gameObject.tag == "PlateformeVerticale"){
			SetAnimationTileUV(nbColonnes_SpriteMorph_Verticale, nbLignes_SpriteMorph_Verticale, fps_SpriteMorph_Verticale);
		}else if(gameObject.tag == "Caisse"){
			SetAnimationTileUV(nbColonnes_SpriteMorph_Caisse, nbLignes_SpriteMorph_Caisse, fps_SpriteMorph_Caisse);
		}else if(gameObject.tag == "Energitron"){
			SetAnimationTileUV(nbColonnes_SpriteMorph_Energitron, nbLignes_SpriteMorph_Energitron, fps_SpriteMorph_Energitron);
		}else if(gameObject.tag == "Arcanotron"){
			SetAnimationTileUV(nbColonnes_SpriteMorph_Arcanotron, nbLignes_SpriteMorph_Arcanotron, fps_SpriteMorph_Arcanotron);
		}else if(gameObject.tag == "TourelleLanceFlammes"){
			SetAnimationTileUV(nbColonnes_SpriteMorph_TourelleFlammes, nbLignes_SpriteMorph_TourelleFlammes, fps_SpriteMorph_TourelleFlammes);
		}else if(gameObject.tag == "TourelleLanceAcide"){
			SetAnimationTileUV(nbColonnes_SpriteMorph_TourelleAcide, nbLignes_SpriteMorph_TourelleAcide, fps_SpriteMorph_TourelleAcide);
		}else if(gameObject.tag == "Bonus"){
			SetAnimationTileUV(nbColonnes_SpriteMorph_Bonus, nbLignes_SpriteMorph_Bonus, fps_SpriteMorph_Bonus);
		}
	}

	
	/// <summary>
	/// Columns set the horizontal tile count and rows set the vertical one, while fps replaces
	/// framesPerSecond.
	/// </summary>
	public void SetAnimationTileUV(int colonnes, int lignes, int fps){
		uvAnimationTileX = colonnes;
		uvAnimationTileY = lignes;
		framesPerSecond = fps;
	}
	
	/// <summary>
	/// Each mode change restarts the morph from its first frame, even if a morph is already
	/// playing.
	/// </summary>
	public void ChangeToMagic(){
		StartMorph(true);
	}
	
	public void ChangeToTechno(){
		StartMorph(false);
	}
}
