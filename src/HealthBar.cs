/*
 * Keeps health in static fields shared by every instance and draws it as a row of 30-pixel icons:
 * maxhp backgrounds with curhp foregrounds on top. Each frame Update clamps health and applies the
 * Space and Left Control keys as +1 and −1. When health hits 0 it plays deathSound once from the
 * main camera's AudioSource. Two trailing cursors follow curhp, each at its own speed.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour {
	
	public Texture2D healthBackground;
	public Texture2D healthForeground;
	
	public Texture2D healthRefill;
	public Texture2D healthDamage;
	
	public AudioClip deathSound;
	
	private static int curhp = 4;
	private static int maxhp = 4;
	
	private static float healthBarWidth = 200;
	
	public float damageCursorDecaySpeed = 1;
	
	public float refillCursorDecaySpeed = 1;
	
	
	
	private static float damageCursor;
	
	private static float refillCursor;
	
	private bool gameOver;
	
	
	void Start () 
	{
		damageCursor = maxhp;
		
		refillCursor = curhp;
	
	}
	
	void Update () 
	{
	
		adjustHealthUpkeep ();
		
		// With adj 0 nothing is added. The cast truncates, so adj 30 in a 0.016 s frame adds
		// (int)0.48 = 0.
		adjustCurrentHealth (0);
		
		adjustDamageCursorPosition ();
		
		adjustRefillCursorPosition ();
	
	}
	
	/// <summary>
	/// Clearing gameOver lets the death sound play again the next time health drops to 0.
	/// </summary>
	public void Reset()
	{
		
		curhp = 4;
		
		maxhp = 4;
		
		damageCursor = maxhp;
		
		refillCursor = curhp;		
		
		gameOver = false;
		
		
	}
	
	void OnGUI()
	{
		
		GUI.BeginGroup(new Rect(50, 50, 30 * maxhp , 30));
		
		for(int i = 0; i < maxhp; i++)
		{
		
		GUI.DrawTexture(new Rect(30 * i, 0, 30, 30), healthBackground);
		}
	
	for(int j = 0; j < curhp; j++)
		{
		
			GUI.DrawTexture(new Rect(30 * j, 0, 30, 30), healthForeground);
		}
		 

		
		
		
		
		GUI.EndGroup();
		
	}
	
	/// <summary>
	/// Snaps up when it is below curhp, and otherwise drifts down by damageCursorDecaySpeed per
	/// second: from 4, with curhp 3 and speed 1, it reads 3.5 after half a second.
	/// </summary>
	private void adjustDamageCursorPosition()
	{
		
		if(damageCursor < curhp)
			damageCursor = curhp;
		else
			damageCursor -= damageCursorDecaySpeed * Time.deltaTime;
		
	}
	
	private void adjustRefillCursorPosition()
	{
		
		if(refillCursor > curhp)
			refillCursor = curhp;
		else
			refillCursor += refillCursorDecaySpeed * Time.deltaTime;
		
	}
	
	private void adjustHealthUpkeep () 
	{
		
		
		
	}
	
	/// <summary>
	/// Not clamped here; Update brings curhp back between 0 and maxhp on its next run.
	/// </summary>
	public void AddHealth(int bonusHealth)
	{
		
		
		
		curhp += bonusHealth;
		
		
		
	}
	
	public void RemoveHealth(int malusHealth)
	{
		
		
		
		curhp -= malusHealth;
		
		
		
	}
	
	
	private void adjustCurrentHealth(int adj)
	{
		
		//Mod
		curhp += (int) (adj * Time.deltaTime);
		
		
		if(Input.GetKeyDown (KeyCode.Space))
		{
			curhp += 1;
		}
		
		if(Input.GetKeyDown (KeyCode.LeftControl))
		{
			curhp -= 1;
		}
		
			if(curhp > maxhp)
			curhp = maxhp;
			if(curhp < 0)
			curhp = 0;
		
		// After clamping this means exactly 0; gameOver limits the sound to one play per death.
		if(curhp <= 0 && !gameOver)
		{
			
			curhp = 0;
			
			if(deathSound != null)
				Camera.mainCamera.GetComponent<AudioSource>().PlayOneShot(deathSound, 1.0f);
			
			gameOver = true;
			
			
		}
		
		
		
	}
	
}
