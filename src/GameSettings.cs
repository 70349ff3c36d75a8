/*
 * Holds player settings in static fields, so every instance reads and writes the same values, and
 * they last across scene loads while the application runs. Each method only stores or returns one
 * value, with no range checks. Defaults are an empty player name, volumes of 0.5 and a rotation
 * speed of 1. Slot and difficulty start at zero and inverted controls at false.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour {

	
	
	private static string playerName = string.Empty;
	
	private static int savedGameIndex;
	
	private static bool invertControls;

	private static float musicVolumeValue = 0.5f;
	private static float effectsVolumeValue = 0.5f;
	
	private static float axeRotationSpeedValue = 1;

	private static int difficultyInt;

	/// <summary>
	/// Fixed at 7; no setter changes it.
	/// </summary>
	private static int numberOfBonusInGame = 7;	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetPlayerName(string n)
	{
	
		playerName = n;
	
	}
	
	public string GetPlayerName()
	{
	
		return playerName;
	
	}
	
	public void SetSavedGameIndex(int i)
	{
	
		savedGameIndex = i;
	
	}
	
	
	public int GetSavedGameIndex()
	{
		
		return savedGameIndex;
		
	}

	public void SetInvertedControls(bool yesno)
	{
	
		invertControls = yesno;
	
	}
	
	public bool GetInvertedControls()
	{
	
		return invertControls;
	
	}
	
	public void SetDifficulty(int d)
	{
	
		difficultyInt = d;
	
	}
	
	public int GetDifficulty()
	{
	
		return difficultyInt;
	
	}
	
	
	public void SetMusicVolume(float mv)
	{
		
		musicVolumeValue = mv;
		
	}
	
	public float GetMusicVolume()
	{
		
		return musicVolumeValue;
		
	}
	
	
	public void SetEffectsVolume(float ev)
	{
		
		effectsVolumeValue = ev;
		
	}
	
	public float GetEffectsVolume()
	{
		
		return effectsVolumeValue;
		
	}


	public void SetAxeRotationSpeed(float s)
	{
		
		axeRotationSpeedValue = s;
		
	}
	
	public float GetAxeRotationSpeed()
	{
		
		return axeRotationSpeedValue;
		
	}
	
	
	public int GetBonusCount()
	{
		
		return numberOfBonusInGame;
		
	}







}
