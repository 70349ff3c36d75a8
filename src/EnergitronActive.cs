/*
 * Passes magic and techno switches on to the SonEnergitron component, and opens or closes a Porte
 * on objetTech when that object has one: techno opens it and magic closes it.
 */
using UnityEngine;

public class EnergitronActive : MonoBehaviour {
	
	
	public GameObject objetTech;
	
	public bool insideMagic = false;
	private bool isMagic = false;
	
	public bool insideTechno = false;
	private bool isTechno = true;

	// Use this for initialization
	void Start () {
	

	}

	public void ChangeToTechno()
	{
		GetComponent<SonEnergitron>().ChangeToTechno();




		if(objetTech.GetComponent<Porte>() != null)
			objetTech.GetComponent<Porte>().Open();

		isMagic = false;
		isTechno = true;
		
	}
	
	public void ChangeToMagic()
	{
		
	GetComponent<SonEnergitron>().ChangeToMagic();

		


		if(objetTech.GetComponent<Porte>() != null)
			objetTech.GetComponent<Porte>().Close();
		
		isMagic = true;
		isTechno = false;
	}
	
	
	// Update is called once per frame
	void Update () {

				// isMagic and isTechno change only in the Change methods, so while this condition
				// holds the door is told to close again every frame.
				if (insideMagic && !insideTechno && !isMagic)
				{
			
				if(objetTech.GetComponent<Porte>() != null)
					objetTech.GetComponent<Porte>().Close();
			
				}
				
				
				if (insideTechno && !insideMagic && !isTechno)
				{

				if(objetTech.GetComponent<Porte>() != null)
					objetTech.GetComponent<Porte>().Open();
			
				}






	}
}
