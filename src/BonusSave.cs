/*
 * Records that a bonus item was collected for the current save slot. Web player builds store it as
 * a PlayerPrefs flag, and other platforms use an XML file in Application.dataPath. The slot index,
 * player name and bonus count come from the GameSettings component on the main camera. WriteToXml
 * first makes sure the file exists through createFile. If the slot has no save block, it adds one
 * with every bonus set to false, then sets the requested flag to true in both the XML and
 * PlayerPrefs and saves the file.
 */
using System.Xml;
using System.IO;

using UnityEngine;


public class BonusSave : MonoBehaviour {

	public void SaveBonus(int bonusID, bool paperYes){
	if(Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
	{
		SaveToPlayerPrefs(bonusID, paperYes);
	}else{
		WriteToXml(bonusID, paperYes);
	}

	}
	
	
	/// <summary>
	/// Keys are "G" + slot + "B" + bonus + "M" for paper and "T" for artwork, so slot 2, bonus 3,
	/// paper gives "G2B3M".
	/// </summary>
	public void SaveToPlayerPrefs(int bonusID, bool paperYes){
		int saved = Camera.mainCamera.GetComponent<GameSettings>().GetSavedGameIndex();
		if (paperYes){
			PlayerPrefs.SetString("G"+saved.ToString()+"B"+bonusID.ToString()+"M","true");
		
		}else {
			PlayerPrefs.SetString("G"+saved.ToString()+"B"+bonusID.ToString()+"T","true");	
		}

	}
	/// <summary>
	/// Returns whether the file exists, writing a new document with a root "bonus" element only
	/// when it is missing.
	/// </summary>
	public bool createFile(){
		bool exist = false;
		string path = Application.dataPath+"/" + "milsabor.xml";
		if (File.Exists(path)){
			exist = true;

		} else {
			XmlWriterSettings ws = new XmlWriterSettings();
			ws.Indent = true;
			using (XmlWriter writer = XmlWriter.Create(path, ws)){
				writer.WriteStartDocument();
      			writer.WriteStartElement("bonus");
				writer.Close();
			} 

			if (File.Exists(path)){
				exist = true;

			}


		}
		return exist;
	}

	public void WriteToXml(int bonusID, bool paperYes){
		Debug.Log ("Application Path:"+Application.dataPath);
		string filepath = Application.dataPath+"/" + "milsabor.xml";
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;

		if (createFile()){
			doc.Load(filepath);	
		// get the root element
			XmlElement root = doc.DocumentElement;

			int index = 0;
			index = Camera.mainCamera.GetComponent<GameSettings>().GetSavedGameIndex();
			string player = Camera.mainCamera.GetComponent<GameSettings>().GetPlayerName();
			int nBonus= Camera.mainCamera.GetComponent<GameSettings>().GetBonusCount();
			
			Debug.Log("gameIndex: "+index+", player: "+player);
			XmlNodeList modules = doc.GetElementsByTagName("save"+ index.ToString());
			//create new content and append to existing document
			if (modules.Count ==0){
				// A new block holds the player name and bonus1..bonusN, each with paper and
				// artwork set to false, and the matching PlayerPrefs keys are reset to "false"
				// too.
				Debug.Log("Il n'y a pas de bloc sauvegarde bonus pour cet emplacement !");
				
				XmlElement save = doc.CreateElement("save"+index.ToString());
				
				XmlElement name = doc.CreateElement("name");
				name.InnerText = player;
				save.AppendChild(name);
				
				
				for(int i=1; i<=nBonus; i++){
					XmlElement bonus = doc.CreateElement("bonus"+i.ToString());
					
					XmlElement paper = doc.CreateElement("paper");
					paper.InnerText = "false";
					bonus.AppendChild(paper);
					PlayerPrefs.SetString("G"+index.ToString()+"B"+i.ToString()+"M","false");
					
					XmlElement artwork = doc.CreateElement("artwork");
					artwork.InnerText = "false";
					bonus.AppendChild(artwork);
					PlayerPrefs.SetString("G"+index.ToString()+"B"+i.ToString()+"T","false");
					
					
					save.AppendChild(bonus);
				}
				
				
				root.AppendChild(save);
			}
			// Queried again so a block appended just above is found by the loop below.
			modules = doc.GetElementsByTagName("save"+ index.ToString());

			if (modules.Count!=0){
				//search the right suite for XML building
				foreach (XmlNode saveAnswersElement in modules)
				{
					XmlNodeList saveContent = saveAnswersElement.ChildNodes ;							
					foreach (XmlNode content in saveContent) //module element inside save
					{
						// If bonusID is above the bonus count, no child matches and nothing is
						// marked.
						if (content.Name=="bonus"+bonusID.ToString()){
							XmlNodeList contentList = content.ChildNodes;
							foreach(XmlNode child in contentList){
								if (paperYes){
									if( child.Name=="paper"){
										
										child.InnerText = "true";
										PlayerPrefs.SetString("G"+index.ToString()+"B"+bonusID.ToString()+"M","true");
									}
								}else{
									if( child.Name=="artwork"){
										
										child.InnerText = "true";
										PlayerPrefs.SetString("G"+index.ToString()+"B"+bonusID.ToString()+"T","true");
									}									
								}
							}
							
						}	
						
					}
				}
				
			}
			
			// Save the document to a file and auto-indent the output.
			doc.Save(filepath);
			
		}else{
			Debug.Log("File not found");
		}
	}




}
