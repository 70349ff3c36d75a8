/*
 * Switches a crate between a light magic mass and a heavy techno mass on the rigidbody of
 * caissePhysique. Each switch is also passed to the SonCaisse component on the same object.
 */
using UnityEngine;

public class CaisseChangeMasse : MonoBehaviour {

	private bool isMagic;
	public float masseMagique = 0.5f;
	public float masseTechno = 10f;

	public bool insideMagic;
	public bool insideTechno;

	public Transform caissePhysique;
	bool isTechno = true;
	// Use this for initialization
	void Start () {
	
	}
	
	public void ChangeToTechno()
	{
		GetComponent<SonCaisse>().ChangeToTechno();
		if(caissePhysique.rigidbody != null)
		{
			caissePhysique.rigidbody.mass = masseTechno;
		}
		isMagic = false;
		isTechno = true;
	}
	
	public void ChangeToMagic()
	{
		GetComponent<SonCaisse>().ChangeToMagic();
		if(caissePhysique.rigidbody != null)
		{
			caissePhysique.rigidbody.mass = masseMagique;
		}
		isMagic = true;
		isTechno = false;
	}

	// Update is called once per frame
	void Update () {
		// While inside only the zone opposite the current mode, that zone's mass is applied every
		// frame without changing isMagic or isTechno.
		if(insideMagic && !insideTechno && !isMagic)
		{
			if(caissePhysique.rigidbody != null)
			{
				caissePhysique.rigidbody.mass = masseMagique;
			}
		}
		if(insideTechno && !insideMagic && !isTechno)
		{
			if(caissePhysique.rigidbody != null)
			{
				caissePhysique.rigidbody.mass = masseTechno;
			}
			
		}
	}
}
