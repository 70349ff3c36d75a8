/*
 * Cross-fades two objects, so that as one becomes opaque the other becomes transparent, and
 * switches between a magic state and a techno state. Each frame Update starts or continues a fade
 * toward the zone whose flag alone is set. FadeModel then writes the shared alphaParam to both
 * objects. The fade methods move alphaParam over half a second from the time stored in fadeStart,
 * and set isMagic or isTechno only when the fade reaches its end.
 */
using UnityEngine;

public class CrossFade : MonoBehaviour {

	public GameObject objetMagique;
	public GameObject objetTechno;

	public bool insideMagic = false;
	public bool insideTechno = false;

	private bool isMagic = true;
	private bool isTechno = false;
	private bool isFading = false;
	
	private float fadeStart;
	
	/// <summary>
	/// Alpha of the magic object; the techno object always gets 1 minus this value, so 1 shows only
	/// the magic object.
	/// </summary>
	private float alphaParam = 1.0f;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Being in both zones or in neither starts no fade; the state flag stops these calls once
		// the fade has finished.
		if (insideMagic && !insideTechno && !isMagic) {

			//FONCTION FADE MAGIC
			FadeToMagic(Time.time);
		}


		if (insideTechno && !insideMagic && !isTechno) {

			//FONCTION FADE TECHNO
			FadeToTechno(Time.time);

		}


		FadeModel(alphaParam);

	}

	/// <summary>
	/// Starts true, and turns false only when a fade to techno has completed.
	/// </summary>
	public bool currentWorld(){

		return isMagic;

	}

	/// <summary>
	/// Reads the material colour of each renderer (the MeshRenderer if present, otherwise the
	/// SkinnedMeshRenderer), changes its alpha and writes it back, since Color is a value type.
	/// With n at 0.3 the magic object gets alpha 0.3 and the techno object 0.7.
	/// </summary>
	public void FadeModel(float n)
	{

		Color colorObjetMagique;
		
		if(objetMagique.GetComponent<MeshRenderer>())
		{
			colorObjetMagique = objetMagique.GetComponent<MeshRenderer>().material.color;

		}
		else
		{
			colorObjetMagique = objetMagique.GetComponent<SkinnedMeshRenderer>().material.color;
		
		}


		Color colorObjetTechno;
		
		if(objetTechno.GetComponent<MeshRenderer>())
		{
			colorObjetTechno = objetTechno.GetComponent<MeshRenderer>().material.color;
		
		}
		else
		{
			colorObjetTechno = objetTechno.GetComponent<SkinnedMeshRenderer>().material.color;
		
			
		}


				
		colorObjetMagique.a = n;
		colorObjetTechno.a = 1.0f - n;



		if(objetMagique.GetComponent<MeshRenderer>())
		{
			objetMagique.GetComponent<MeshRenderer>().material.color = colorObjetMagique;
		
		}
		else
		{
			objetMagique.GetComponent<SkinnedMeshRenderer>().material.color = colorObjetMagique;
		
		}


		if(objetTechno.GetComponent<MeshRenderer>())
		{
			objetTechno.GetComponent<MeshRenderer>().material.color = colorObjetTechno;
		
			
		}
		else
		{
			objetTechno.GetComponent<SkinnedMeshRenderer>().material.color = colorObjetTechno;


		}
		
		
		
		
		
	}

	public void FadeToMagic(float currentTime)
	{
		
		
		if (!isFading) 
		{
			
			fadeStart = Time.time;
			
			Debug.Log("FADE TO MAGIC");
			isFading = true;
			
			
		}
		
		
		float startColor0 = 0;
		float stopColor0 = 1;
		
		// InverseLerp clamps to 0..1, so 0.25 s after fadeStart t0 is 0.5, and from 0.5 s on it
		// stays at 1.
		float t0 = Mathf.InverseLerp(fadeStart, fadeStart+.5f , Time.time);

		
		alphaParam = Mathf.Lerp(startColor0, stopColor0, t0);
		
		
		
			// The fade ends only when t0 has reached 1.
			if(alphaParam >= 1f)
			{
				
				isFading = false;
				isMagic = true;
				isTechno = false;
				
				
				
				
			}

		
		
		
	}
	
	
	
	
	public void FadeToTechno(float currentTime)
	{
		
		
		
		
		if(!isFading)
		{
			
			fadeStart = Time.time;
			
			Debug.Log("FADE TO TECHNO");
			isFading = true;
			
			
		}
		



		


		float startColor0 = 0.0f;
		float stopColor0 = 1.0f;
		
		float t0 = Mathf.InverseLerp(fadeStart, fadeStart+.5f , Time.time);

		
		alphaParam = Mathf.Lerp(startColor0, stopColor0, t0);

		// Inverted so that alpha runs from 1 down to 0; 0.25 s in, it is 0.5.
		alphaParam = 1.0f - alphaParam;

		
		
		
		
		
		
		if(alphaParam <= 0)
		{
			
			isFading = false;
			isTechno = true;
			isMagic = false;
			
			
			
			
		}




		
		
	}






}
