/*
 * Stops or starts a turret's particle emitter according to the world mode. Each frame Update
 * checks the mode against its stop flag. When the particles are in the other state, it stops or
 * plays them and switches the emitter's collider off or on half a particle duration later.
 * ChangeToTechno and ChangeToMagic switch the mode and forward it to SonLanceAcide.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TourelleLanceAcide : MonoBehaviour {

		public GameObject flammes;
		private ParticleSystem flammesPS;

		bool isMagic;
		public bool arretSiTech;
		/// <summary>
		/// The defaults start in techno mode with arretSiTech false, so the particles keep running
		/// until a switch to magic, where arretSiMag stops them.
		/// </summary>
		private bool isTechno = true;
		public bool arretSiMag = true;

		
		// Use this for initialization
		void Start () {
				// If flammes has no ParticleSystem this stays null, and every branch of Update is
				// skipped.
				flammesPS = flammes.GetComponent<ParticleSystem>();
		}

		public void ChangeToTechno() {
				gameObject.GetComponent<SonLanceAcide>().ChangeToTechno();
				isMagic = false;
				isTechno = true;
		}
		
		public void ChangeToMagic() {
				gameObject.GetComponent<SonLanceAcide>().ChangeToMagic();
				isMagic = true;
				isTechno = false;
		}
		
		// Update is called once per frame
		void Update () {
				if (isMagic && arretSiMag){
						if (flammesPS != null) {
								if (flammesPS.isPlaying){
										flammesPS.Stop();
										// Example: with a 2 s duration, the collider turns off 1 s
										// after Stop.
										StartCoroutine(DisableColliderAfter(flammesPS.duration * 0.5f));
								}
						}
				}
				
				if (isMagic && !arretSiMag){
						if(flammesPS != null){
								if (flammesPS.isStopped){
										flammesPS.Play();
										StartCoroutine(EnableColliderAfter(flammesPS.duration * 0.5f));
								}
						}
				}
				if (isTechno && arretSiTech){
						if (flammesPS != null) {
								if (flammesPS.isPlaying){
										flammesPS.Stop();
										StartCoroutine(DisableColliderAfter(flammesPS.duration * 0.5f));
								}
						}
				}
				
				if (isTechno && !arretSiTech){
						if(flammesPS != null){
								if (flammesPS.isStopped){
										flammesPS.Play();
										StartCoroutine(EnableColliderAfter(flammesPS.duration * 0.5f));
								}
						}
				}
		}

		private IEnumerator DisableColliderAfter(float seconds) {
				yield return new WaitForSeconds(seconds);
				flammes.collider.enabled = false;
				yield break;
		}
		
		private IEnumerator EnableColliderAfter(float seconds) {
				yield return new WaitForSeconds(seconds);
				flammes.collider.enabled = true;
				yield break;
		}	
}
