/*
 * Keeps health in static fields shared by every instance and shows it as one of five textures
 * chosen by curhp, drawn in a 960×600 space scaled to the screen. Each frame Update clamps health
 * and, the first time it reaches 0, plays deathSound from this object's AudioSource. AddHealth,
 * RemoveHealth and InstantDeath change curhp without clamping and leave the clamp to Update.
 */
using UnityEngine;

public class HealthCircle : MonoBehaviour {
	
		Vector3 scale;
		
		public Texture2D healthBackground;
		public Texture2D healthForeground;

		public Texture2D t_pv0;
		public Texture2D t_pv1;
		public Texture2D t_pv2;
		public Texture2D t_pv3;
		public Texture2D t_pv4;
		
		public AudioClip hitSound;
		public AudioClip deathSound;

		private static int curhp = 4;
		private static int maxhp = 4;

		private static float circleDiameter = 100;

		private bool gameOver;


		private float optimalWidth = 960;
		private float optimalHeight = 600;

		private int textureWidth = 100;
		
		void Start () 
		{
		
		}
		
		void Update () 
		{
		
			adjustCurrentHealth (0);

		
		}
		
		
		/// <summary>
		/// Refills to maxhp and clears gameOver, so the next death plays the sound again.
		/// </summary>
		public void Reset()
		{

			curhp = maxhp;

			gameOver = false;
		
		
		}
		
		void OnGUI()
		{
		//MOD
			scale.x = Screen.width/optimalWidth; scale.y = Screen.height/optimalHeight; scale.z = 1;
			var svMat = GUI.matrix;
			GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);





			  // Only the values 0 to 4 have a texture and any other value draws nothing, so with a
			  // maxhp above 4 the higher values would show no circle.
			  switch(curhp) {
			  case 0:
					GUI.DrawTexture(new Rect (25, 25, textureWidth, textureWidth), t_pv0);
			        break;
			  case 1:
					GUI.DrawTexture(new Rect(25, 25, textureWidth, textureWidth), t_pv1);
			        break;
			  case 2:
					GUI.DrawTexture(new Rect(25, 25, textureWidth, textureWidth), t_pv2);
			        break;
			  case 3:
					GUI.DrawTexture(new Rect(25, 25, textureWidth, textureWidth), t_pv3);
			        break;
			  case 4:
				GUI.DrawTexture(new Rect(25, 25, textureWidth, textureWidth), t_pv4);
			        break;
              default: break;
			  }
			
			
			GUI.matrix = svMat;			
			
		}
		
	
		
		
		public void AddHealth(int bonusHealth)
		{
			
		
			
			curhp += bonusHealth;
			
		
		
		}
		
		public void RemoveHealth(int malusHealth)
		{
		
		
		
			curhp -= malusHealth;
		
		
		}

		/// <summary>
		/// Subtracting maxhp takes any health at or below maxhp to 0 or less, e.g. 3 − 4 = −1. The
		/// next Update clamps that to 0 and treats it as death.
		/// </summary>
		public void InstantDeath()
		{
			
			
			
			curhp -= maxhp;
			
			
			
		}
	
	
		private void adjustCurrentHealth(int adj)
		{
		
			//Mod
			curhp += (int) (adj * Time.deltaTime);

			
			// Health stays within 0 and maxhp, also for damage after death.
			if(curhp > maxhp)
			curhp = maxhp;
			if(curhp < 0)
			curhp = 0;
		
			if(curhp <= 0 && !gameOver)
			{
			
				curhp = 0;
			
				if(deathSound != null)
				GetComponent<AudioSource>().PlayOneShot(deathSound, 1.0f);
			
				gameOver = true;
			
			
			}
		
		
		
		}


	
	}
