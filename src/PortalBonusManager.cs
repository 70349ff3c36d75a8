using UnityEngine;
using System.Collections;

public class PortalBonusManager : MonoBehaviour {
	/// <summary>
	/// Each entry is an int[2] {id, type}. The list exists only after Start.
	/// </summary>
	private ArrayList collectedBonusList;

	// Use this for initialization
	void Start () 
	{
		collectedBonusList = new ArrayList();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/*
	 *	Ajoute un nouveau bonus a collectedBonusList sous la forme d'un entier[2] correspondant à {id, type}.
	 *
	 *
	 *	id   -> identifiant unique du bonus, attribué dans SaveManager, 
	 *	type -> -1 si magique, 1 si technologique, 0 si erreur.
	 *
	 */
	public void AddBonus(int id, bool mag)
	{
		int[] newBonus = new int[2];
		newBonus[0] = id;
		newBonus[1] = 0;
		if(mag)
		{
			newBonus[1] = -1; //magique
		}
		else
		{
			newBonus[1] = 1;  // Techno
		}
		collectedBonusList.Add(newBonus);
        Debug.Log("Bonus (id:" + id + ", type:" + newBonus[1] + ") added");
	}

	/*
	 *	Supprime le bonus portant l'id spécifié de collectedBonusList
	 */
	public void RemoveBonus(int id)
	{
		int[] removeBonus = null;
		// AddBonus does not check for duplicates, so only the last entry with this id is removed
		// per call.
		foreach(int[] item in collectedBonusList)
		{
			if(item[0] == id)
			{
				removeBonus = item;
			}
		}
		if(removeBonus != null)
		{
			// Removed after the loop because changing an ArrayList during foreach throws.
			collectedBonusList.Remove(removeBonus);
            Debug.Log("Bonus id:" + id + " removed");
		}
	}


	/*
	 *	Renvoi la liste des bonus actuellement collectionnés.
	 */
	public ArrayList getCollectedBonusList()
	{
		// This is the live list, so callers' changes affect later saves.
		return collectedBonusList;
	}

	/*
	 *	Sauvegarde la liste des bonus actuellement en jeu.
	 */
	public void SaveBonusList()
	{
		foreach (int[] item in collectedBonusList)
		{
			bool mag=true;
			// Any type other than 1 is saved as magic, including 0.
			if(item[1] == 1)
				mag=false;

			GetComponent<BonusSave>().SaveBonus(item[0], mag); // Save the current Bonuses to the next level
		}

	}

}
