/*
 * Resumes a saved game by finding which level the save slot points to and loading it behind a
 * 2-second fade. The slot index comes from GameSettings on the main camera. On web player
 * platforms the level name is read from PlayerPrefs; elsewhere it comes from an XML file under the
 * data folder, whose flags pick one of six scene names. The changingLevel flag lets only the first
 * fade trigger a load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class LevelLoad : MonoBehaviour {
	
	bool n0s1 = false;
	
	bool n0s2 = false;
	
	bool n0s3 = false;
	
	bool n1s1 = false;
	
	bool n1s2 = false;
	
	bool n3 = false;
	
	bool changingLevel = false;
	

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	
	/// <summary>
	/// The final wait runs in both branches, so a call made after a load has begun only waits.
	/// </summary>
	IEnumerator FadeLoadLevel(int levelIndex , float duration)
	{
		
		if(!changingLevel)
		{

			changingLevel = true;

			GetComponent<CameraFadeScreen>().StartFade(Color.black, duration);
			yield return new WaitForSeconds(duration);
			
			Application.LoadLevel(levelIndex);
			
			
		}
		
		yield return new WaitForSeconds(duration);
		
	}
	
	
	IEnumerator FadeLoadLevel(string levelName , float duration)
	{
		
		if(!changingLevel)
		{
			
			changingLevel = true;
			
			GetComponent<CameraFadeScreen>().StartFade(Color.black, duration);
			yield return new WaitForSeconds(duration);
			
			//Name
			Application.LoadLevel(levelName);
			
			
		}
		
		yield return new WaitForSeconds(duration);
		
	}
	
	public void LoadSavedGame()
	{
		
		
		if(Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
		{
			
			LoadFromPlayerPrefs();
			
		}
		else
		{
			
			
			LoadFromXml();
			
		}
			
		
	}
	
	

	
	public void LoadFromPlayerPrefs()
	{
		
		
		int gameIndex = 0;
		
		gameIndex = Camera.mainCamera.GetComponent<GameSettings>().GetSavedGameIndex();
		
		// The key is "Level" plus the slot, e.g. "Level2" for slot 2. A missing key returns the
		// empty default, and then only an error is logged.
		string s = PlayerPrefs.GetString("Level" + gameIndex.ToString() , string.Empty);
		
		if(s != string.Empty)
		{
			
		StartCoroutine(FadeLoadLevel(s, 2.0f));
			
		}
		else
		{
		Debug.LogError("Unknown level name");
		
		}
		
	}
	
	
	public void LoadFromXml()
	{
		
		
		int gameIndex = 0;
		
		gameIndex = Camera.mainCamera.GetComponent<GameSettings>().GetSavedGameIndex();
		
		string filePath = Application.dataPath + "/bchbzk.xml";
		
		
		
		XmlDocument sDoc = new XmlDocument(); //Instanciation d'un objet XmlDocument
		// Without a resolver, external references such as a DTD are not fetched while loading.
		sDoc.XmlResolver = null;
		
		if(File.Exists(filePath))
		{
			
			sDoc.Load(filePath);
			
			
			
			
				// Matches elements named "save" plus the slot, e.g. "save0". Every match is
				// scanned, and later ones overwrite flags set by earlier ones.
				XmlNodeList save = sDoc.GetElementsByTagName("save" + gameIndex.ToString());
			
			
				foreach(XmlNode rootinSave in save)
			
				{
			
					XmlNodeList contentinSave = rootinSave.ChildNodes;
			
					foreach(XmlNode infoinSave in contentinSave)
					{
				
						if(infoinSave.Name == "unlockedLevels")
						{
							XmlNodeList levels = infoinSave.ChildNodes;
						
							foreach(XmlNode levelItem in levels)
							{
							
								if(levelItem.Name == "level0_seq1")
								{
									// bool.Parse accepts true or false in any letter case and
									// throws FormatException on any other text.
									n0s1 = bool.Parse(levelItem.InnerText);
								}
							
								if(levelItem.Name == "level0_seq2")
								{
									n0s2 = bool.Parse(levelItem.InnerText);
								}

								if(levelItem.Name == "level0_seq3")
								{
									n0s3 = bool.Parse(levelItem.InnerText);
								}


								if(levelItem.Name == "level1_seq1")
								{
									n1s1 = bool.Parse(levelItem.InnerText);
								}
							
								if(levelItem.Name == "level1_seq2")
								{
									n1s2 = bool.Parse(levelItem.InnerText);
								}

								if(levelItem.Name == "level3")
								{
									n3 = bool.Parse(levelItem.InnerText);
								}


				
							
							}
						}
					
					
					}
			
				}


				
				// The first true flag in this order wins: with level0_seq2 and level3 both true,
				// N0S2 loads. With none true, or no unlockedLevels found, N0S1 loads. The flags
				// are fields and are never cleared here, so values from an earlier call still
				// count.
				if(n0s1)
				{
					
					
					StartCoroutine(FadeLoadLevel("N0S1", 2.0f));

				}
				else if(n0s2)
				{

					
					StartCoroutine(FadeLoadLevel("N0S2", 2.0f));
					
				}

				else if(n0s3)
				{

					
					StartCoroutine(FadeLoadLevel("N0S3", 2.0f));
					
				}

				else if(n1s1)
				{

					
					StartCoroutine(FadeLoadLevel("N1S1", 2.0f));
					
				}

				
				else if(n1s2)
				{

					
					StartCoroutine(FadeLoadLevel("N1S2", 2.0f));
					
				}

				else if(n3)
				{

					
					StartCoroutine(FadeLoadLevel("N3", 2.0f));
					
				}

				else
				{
					//Premier
					
					StartCoroutine(FadeLoadLevel("N0S1", 2.0f));					
					
				}
				
			
			
			
			
		}
		else
		{
			
			// No level is loaded when the file is missing.
			Debug.Log("File not found");	
			
		}
		
		
		
	}
	
	
}
