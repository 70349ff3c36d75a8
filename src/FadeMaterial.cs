/*
 * Fades the alpha of the shared material on this object's MeshRenderer, or else its
 * SkinnedMeshRenderer, from startAlpha to destAlpha over duration seconds. FadeIn and FadeOut set
 * the end values and the time window, and Update applies the interpolated alpha each frame until
 * the window ends. Color.magenta marks that no renderer was found, and then nothing changes. While
 * no fade runs, a playing AudioSource on the object is paused.
 */
using UnityEngine;

public class FadeMaterial : MonoBehaviour {
	float startTime;
	float destTime;
	bool fading;
	
	public float duration = 0.5f;
	
	private float startAlpha = 1.0f;
	private float destAlpha = 1.0f;
	
	// Use this for initialization
	void Start () {
		startTime = 0;
		destTime = 0 + duration;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(fading)
		{
		
			Color c = Color.magenta;
		
			if(GetComponent<MeshRenderer>()) 
			{
				// sharedMaterial is the material asset itself, so every object that uses it fades
				// along with this one.
				c = GetComponent<MeshRenderer>().sharedMaterial.color;
			}
			else if(GetComponent<SkinnedMeshRenderer>())
			{
			c = GetComponent<SkinnedMeshRenderer>().sharedMaterial.color;
			}
		
			if(c != Color.magenta)
			{
			
				// Mathf.Lerp clamps its parameter, so after destTime the alpha stays at destAlpha.
				c.a = Mathf.Lerp(startAlpha, destAlpha, percent(startTime, destTime, Time.time));
			
				if(GetComponent<MeshRenderer>()) 
				{
					GetComponent<MeshRenderer>().sharedMaterial.color = c;
				}
				else if(GetComponent<SkinnedMeshRenderer>())
				{
					GetComponent<SkinnedMeshRenderer>().sharedMaterial.color = c;
				}
		
				if(percent(startTime, destTime, Time.time) >= 1)
					fading = false;
			}
		} else {
			if(GetComponent<AudioSource>() != null)	
				if(GetComponent<AudioSource>().isPlaying)
					GetComponent<AudioSource>().Pause();
		}
	
	}
	
	public bool isfading()
	{
		return fading;
	}
	
	public void FadeIn()
	{

		Color c = Color.magenta;
		
		if(GetComponent<MeshRenderer>()) 
		{
			c = GetComponent<MeshRenderer>().sharedMaterial.color;
		}
		else if(GetComponent<SkinnedMeshRenderer>())
		{
			c = GetComponent<SkinnedMeshRenderer>().sharedMaterial.color;
		}
		
		if(c != Color.magenta)
		{
		
			startAlpha = c.a;
			destAlpha = 1.0f;
			
			if(fading)
			{
				// Mid-fade, the whole way runs from 0 and the share of it left keeps the speed.
				startAlpha = 0.0f;
				// With c.a at 0.4 and duration 0.5, the share left is 0.6, so destTime becomes now
				// + 0.3 and startTime now − 0.2. percent then gives 0.4, and the alpha carries on
				// from 0.4.
				float totalDelta = destAlpha - c.a;
				
				float percentDelta = totalDelta / (destAlpha - startAlpha);
				
				destTime = Time.time + (percentDelta * duration);
				startTime = Time.time - ((1 - percentDelta) * duration);
			} else {
				destTime = Time.time + duration;
				startTime = Time.time;
				
				fading = true;
			}
		}	
		
	
	}
	
	
	
	public void FadeOut()
	{
	Color c = Color.magenta;
		
		if(GetComponent<MeshRenderer>()) 
		{
			c = GetComponent<MeshRenderer>().sharedMaterial.color;
		}
		else if(GetComponent<SkinnedMeshRenderer>())
		{
			c = GetComponent<SkinnedMeshRenderer>().sharedMaterial.color;
		}
		
		if(c != Color.magenta)
		{
		
			startAlpha = c.a;
			destAlpha = 0f;
			
			if(fading)
			{
				// Mid-fade the whole way runs from 1. With c.a at 0.4 the share left is −0.4 / −1
				// = 0.4, which gives destTime now + 0.2 and startTime now − 0.3, and that maps
				// back to alpha 0.4.
				startAlpha = 1.0f;
				float totalDelta = destAlpha - c.a;
				
				float percentDelta = totalDelta / (destAlpha - startAlpha);
				
				destTime = Time.time + (percentDelta * duration);
				startTime = Time.time - ((1 - percentDelta) * duration);
			} else {
			
				destTime = Time.time + duration;
				startTime = Time.time;
				
				
				
				
				
				
				fading = true;
				
			}
		}
	
	
	
	}
	
	
	/// <summary>
	/// Not clamped; when max equals min, as with a duration of 0, the result is not finite.
	/// </summary>
	private float percent(float min, float max, float x)
	{
		
		return (x-min)/(max-min);
		
	}
}
