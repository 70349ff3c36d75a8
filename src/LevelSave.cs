/*
 * Saves the current player's progress when the object starts. It reads the player name and
 * saved-game slot number from the GameSettings component on the main camera and stores them with
 * the loaded scene name. PlayerPrefs gets two keys per slot. An XML file under
 * Application.dataPath gets one element per slot under its root. WriteToXml calls createFile to
 * make sure the file exists, loads it, rewrites or appends the slot element, and saves the whole
 * document back to the same path.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public class LevelSave : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Web player builds write only PlayerPrefs; other platforms write the XML file first and
		// then PlayerPrefs.
		if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer) {
			SaveToPlayerPrefs ();
		} else {
			WriteToXml ();
			SaveToPlayerPrefs ();
		}
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter (Collider info)
	{

	}

	/// <summary>
	/// Keys carry the slot index as a suffix, so index 2 writes "Name2" and "Level2"; saving the
	/// same slot again overwrites both values.
	/// </summary>
	public void SaveToPlayerPrefs()
	{
		string name = Camera.mainCamera.GetComponent<GameSettings>().GetPlayerName();
		int index = Camera.mainCamera.GetComponent<GameSettings>().GetSavedGameIndex();
		PlayerPrefs.SetString("Name" + index.ToString(), name);
		PlayerPrefs.SetString("Level" + index.ToString(), Application.loadedLevelName);
	}

	/// <summary>
	/// Returns true if the file already exists or could be created; an existing file is left as it
	/// is, whatever it contains.
	/// </summary>
	public bool createFile()
	{
		string appPath = Application.dataPath;
		string filePath = appPath + "/bchbzk.xml";
		bool exist = false;
		if ( System.IO.File.Exists( filePath ) ) 
		{
			exist = true;
		} else 
		{
			XmlWriterSettings objXmlWriterSettings = new XmlWriterSettings();
			objXmlWriterSettings.Indent = true;
			// A new file holds only the XML declaration and a root element named "save", which
			// WriteToXml later loads as DocumentElement.
			using ( XmlWriter objXmlWriter = XmlWriter.Create( filePath, objXmlWriterSettings ) ) {				
				objXmlWriter.WriteStartDocument();
				objXmlWriter.WriteStartElement( "save" );	
				objXmlWriter.Close();
			}
			// Checked again so that false is returned only when the writer left no file at the
			// path.
			if ( System.IO.File.Exists( filePath ) ) 
			{
				exist = true;
			}
		}
		return exist;
	}

	/// <summary>
	/// Builds or replaces the element for the current slot, holding the player name and six level
	/// flags, then writes the whole document back to disk.
	/// </summary>
	public void WriteToXml()
	{
		string levelName = Application.loadedLevelName;
		Debug.Log("Application Path:" + Application.dataPath);
		string appPath = Application.dataPath;
		string filePath = appPath +  "/bchbzk.xml";
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, Load does not fetch external DTDs or entities that the file refers to.
		xmlDoc.XmlResolver = null;
		
		if (createFile ()) {
			xmlDoc.Load (filePath);
			XmlElement docRoot = xmlDoc.DocumentElement;
			int index = 0;
			
			index = Camera.mainCamera.GetComponent<GameSettings>().GetSavedGameIndex();
			string name = Camera.mainCamera.GetComponent<GameSettings>().GetPlayerName();
			
			// The root's direct children are the slot elements, each named "save" followed by the
			// slot index.
			XmlNodeList nodeList = docRoot.ChildNodes;
			if (nodeList!=null) {
				bool slotFound = false;
				foreach(XmlNode childnode in nodeList)
				{
					// Slots are matched by element name, so index 3 matches "save3"; every child
					// with that name is rewritten and marks the slot as found.
					if(childnode.Name == ("save" + index.ToString())) {
						// RemoveAll clears the slot's old name, flags and attributes, so flags
						// from an earlier save are replaced rather than merged.
						childnode.RemoveAll();
							
						XmlElement nameElement = xmlDoc.CreateElement ("name");
						nameElement.InnerText = name;
						childnode.AppendChild (nameElement);
							
						XmlElement nodeElement = xmlDoc.CreateElement ("unlockedLevels");
							
						XmlElement level0_seq1 = xmlDoc.CreateElement ("level0_seq1");
						// At most one of the six flags is "true": the one whose scene name equals
						// the loaded scene. For example, scene "N1S2" sets level1_seq2 to "true"
						// and the other five to "false"; a scene matching none of them leaves all
						// six "false".
						if (levelName == "N0S1") {
							level0_seq1.InnerText = "true";
						} else {
							level0_seq1.InnerText = "false";
						}
						XmlElement level0_seq2 = xmlDoc.CreateElement ("level0_seq2");
						if (levelName == "N0S2") {
							level0_seq2.InnerText = "true";
						} else {
							level0_seq2.InnerText = "false";
						}
						XmlElement level0_seq3 = xmlDoc.CreateElement ("level0_seq3");
						if (levelName == "N0S3") {
							level0_seq3.InnerText = "true";
						} else {
							level0_seq3.InnerText = "false";
						}
						XmlElement level1_seq1 = xmlDoc.CreateElement ("level1_seq1");
						if (levelName == "N1S1") {
							level1_seq1.InnerText = "true";
						} else {
							level1_seq1.InnerText = "false";
						}
						XmlElement level1_seq2 = xmlDoc.CreateElement ("level1_seq2");
						if (levelName == "N1S2") {
							level1_seq2.InnerText = "true";
						} else {
							level1_seq2.InnerText = "false";
						}
						XmlElement level3 = xmlDoc.CreateElement ("level3");
						if (levelName == "N3") {
							level3.InnerText = "true";
						} else {
							level3.InnerText = "false";
						}
						
						// Flags are appended in a fixed order, so every slot's unlockedLevels
						// lists them the same way.
						nodeElement.AppendChild (level0_seq1);
						nodeElement.AppendChild (level0_seq2);
						nodeElement.AppendChild (level0_seq3);
						nodeElement.AppendChild (level1_seq1);
						nodeElement.AppendChild (level1_seq2);
						nodeElement.AppendChild (level3);
						childnode.AppendChild (nodeElement);
						slotFound = true;	
					}
				}
				// No child had the slot's name, so a new slot element with the same layout is
				// appended after the existing slots.
				if(!slotFound) {
					XmlElement saveElement = xmlDoc.CreateElement ("save" + index.ToString());
						
					XmlElement nameElement = xmlDoc.CreateElement ("name");
					nameElement.InnerText = name;
					saveElement.AppendChild (nameElement);
						
					XmlElement nodeElement = xmlDoc.CreateElement ("unlockedLevels");
						
					XmlElement level0_seq1 = xmlDoc.CreateElement ("level0_seq1");
					if (levelName == "N0S1") {
						level0_seq1.InnerText = "true";
					} else {
						level0_seq1.InnerText = "false";
					}
					XmlElement level0_seq2 = xmlDoc.CreateElement ("level0_seq2");
					if (levelName == "N0S2") {
						level0_seq2.InnerText = "true";
					} else {
						level0_seq2.InnerText = "false";
					}
					XmlElement level0_seq3 = xmlDoc.CreateElement ("level0_seq3");
					if (levelName == "N0S3") {
						level0_seq3.InnerText = "true";
					} else {
						level0_seq3.InnerText = "false";
					}
					XmlElement level1_seq1 = xmlDoc.CreateElement ("level1_seq1");
					if (levelName == "N1S1") {
						level1_seq1.InnerText = "true";
					} else {
						level1_seq1.InnerText = "false";
					}
					XmlElement level1_seq2 = xmlDoc.CreateElement ("level1_seq2");
					if (levelName == "N1S2") {
						level1_seq2.InnerText = "true";
					} else {
						level1_seq2.InnerText = "false";
					}
					XmlElement level3 = xmlDoc.CreateElement ("level3");
					if (levelName == "N3") {
						level3.InnerText = "true";
					} else {
						level3.InnerText = "false";
					}
						
					nodeElement.AppendChild (level0_seq1);
					nodeElement.AppendChild (level0_seq2);
					nodeElement.AppendChild (level0_seq3);
					nodeElement.AppendChild (level1_seq1);
					nodeElement.AppendChild (level1_seq2);
					nodeElement.AppendChild (level3);
					saveElement.AppendChild (nodeElement);
					docRoot.AppendChild(saveElement);
				}
			}
			else {
				// Builds the same slot layout as above and appends it directly to the root.
				XmlElement saveElement = xmlDoc.CreateElement ("save" + index.ToString());
					
				XmlElement nameElement = xmlDoc.CreateElement ("name");
				nameElement.InnerText = name;
				saveElement.AppendChild (nameElement);
					
				XmlElement nodeElement = xmlDoc.CreateElement ("unlockedLevels");
					
				XmlElement level0_seq1 = xmlDoc.CreateElement ("level0_seq1");
				if (levelName == "N0S1") {
					level0_seq1.InnerText = "true";
				} else {
					level0_seq1.InnerText = "false";
				}
				XmlElement level0_seq2 = xmlDoc.CreateElement ("level0_seq2");
				if (levelName == "N0S2") {
					level0_seq2.InnerText = "true";
				} else {
					level0_seq2.InnerText = "false";
				}
				XmlElement level0_seq3 = xmlDoc.CreateElement ("level0_seq3");
				if (levelName == "N0S3") {
					level0_seq3.InnerText = "true";
				} else {
					level0_seq3.InnerText = "false";
				}
				XmlElement level1_seq1 = xmlDoc.CreateElement ("level1_seq1");
				if (levelName == "N1S1") {
					level1_seq1.InnerText = "true";
				} else {
					level1_seq1.InnerText = "false";
				}
				XmlElement level1_seq2 = xmlDoc.CreateElement ("level1_seq2");
				if (levelName == "N1S2") {
					level1_seq2.InnerText = "true";
				} else {
					level1_seq2.InnerText = "false";
				}
				XmlElement level3 = xmlDoc.CreateElement ("level3");
				if (levelName == "N3") {
					level3.InnerText = "true";
				} else {
					level3.InnerText = "false";
				}
					
				nodeElement.AppendChild (level0_seq1);
				nodeElement.AppendChild (level0_seq2);
				nodeElement.AppendChild (level0_seq3);
				nodeElement.AppendChild (level1_seq1);
				nodeElement.AppendChild (level1_seq2);
				nodeElement.AppendChild (level3);
				saveElement.AppendChild (nodeElement);
				docRoot.AppendChild(saveElement);
			}
			// Save overwrites the file with the whole in-memory document, so other slots are
			// written back unchanged.
			xmlDoc.Save (filePath);
		} else {
			// When createFile returns false, nothing is written and only this message is logged.
			Debug.Log("File not found");
		}
	}
}
