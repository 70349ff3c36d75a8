/*
 * Switches the object between magic and techno: each Change method forwards to SonArcanotron,
 * opens or closes any Porte on objetMagique, and records the state. Each frame, Update opens or
 * closes that Porte again when the inside flags disagree with the recorded state.
 */
using UnityEngine;

public class ArcanotronActive : MonoBehaviour {
	
	public GameObject objetMagique;
	
	public bool insideMagic = false;
	private bool isMagic = false;
	
	public bool insideTechno = false;
	/// <summary>
	/// Starts true, so the object begins in the techno state.
	/// </summary>
	private bool isTechno = true;

	// Use this for initialization
	void Start () {
	
	}
	
	public void ChangeToTechno()
	{
		GetComponent<SonArcanotron>().ChangeToTechno();
		if(objetMagique.GetComponent<Porte>() != null)
		{
			objetMagique.GetComponent<Porte>().Close();
		}

		isMagic = false;
		isTechno = true;
	}
	
	public void ChangeToMagic()
	{
		GetComponent<SonArcanotron>().ChangeToMagic();
		if(objetMagique.GetComponent<Porte>() != null)
		{	
			objetMagique.GetComponent<Porte>().Open();
		}

		isMagic = true;
		isTechno = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(insideMagic == true && insideTechno == false && isMagic == false)
			if(objetMagique.GetComponent<Porte>() != null)
			{
				objetMagique.GetComponent<Porte>().Open();
			}

		if(insideTechno == true && insideMagic == false && isTechno == false)
			if(objetMagique.GetComponent<Porte>() != null)
			{	
				objetMagique.GetComponent<Porte>().Close();
			}
	}
}
