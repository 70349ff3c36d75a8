/*
 * Shows one of two mentors, each driven by a MentorResize, along with a sign faded by
 * FadeMaterial, and switches between the mentors as the public inside flags change. isMagic and
 * isTechno remember the chosen mentor even while the system is disabled, so enableSystem reopens
 * the right one, and disableSystem closes both and fades the sign out.
 */
using UnityEngine;

public class MentorSwitch : MonoBehaviour {
	public GameObject mentorMagique;
	public GameObject mentorTechno;
	public GameObject pancarte;
	private bool systemEnabled;
	public bool insideMagic = false;
	private bool isMagic = false;
	public bool insideTechno = false;
	private bool isTechno = true;

	// Use this for initialization
	void Start () {
		// Both mentors start closing and the sign stays hidden until enableSystem is called.
		disableSystem();
	}
	
	public void enableSystem(){
		if(isMagic)
			ChangeToMagic();
		if(isTechno)
			ChangeToTechno();
		if(pancarte.GetComponent<FadeMaterial>() != null)
			pancarte.GetComponent<FadeMaterial>().FadeIn();
		systemEnabled = true;
	}
	
	public void disableSystem(){
		if(mentorMagique.GetComponent<MentorResize>() != null)
			mentorMagique.GetComponent<MentorResize>().Close();
		if(mentorTechno.GetComponent<MentorResize>() != null)
			mentorTechno.GetComponent<MentorResize>().Close();	
		if(pancarte.GetComponent<FadeMaterial>() != null)
			pancarte.GetComponent<FadeMaterial>().FadeOut();		
		systemEnabled = false;
	}
	

	public void ChangeToTechno(){
		if(mentorMagique.GetComponent<MentorResize>() != null)
			mentorMagique.GetComponent<MentorResize>().Close();
		if(mentorTechno.GetComponent<MentorResize>() != null)
			mentorTechno.GetComponent<MentorResize>().Open();		
		isMagic = false;
		isTechno = true;
	}
	
	public void ChangeToMagic(){
		if(mentorMagique.GetComponent<MentorResize>() != null)
			mentorMagique.GetComponent<MentorResize>().Open();
		if(mentorTechno.GetComponent<MentorResize>() != null)
			mentorTechno.GetComponent<MentorResize>().Close();
		isMagic = true;
		isTechno = false;
	}
	
	// Update is called once per frame
	void Update () {
		// A switch happens only when exactly one zone flag is set and it differs from the current
		// mode. While the system is disabled, only the mode is recorded, for enableSystem to apply
		// later.
		if(insideMagic & !insideTechno & !isMagic){
			if(systemEnabled)
				ChangeToMagic();
			isMagic = true;
			isTechno = false;
		}
		if(insideTechno & !insideMagic & !isTechno){
			if(systemEnabled)
				ChangeToTechno();
			isMagic = false;
			isTechno = true;
		}
		
	}
}
