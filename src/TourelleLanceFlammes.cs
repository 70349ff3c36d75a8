/*
 * Keeps a turret's particle emitter running or stopped to match the world mode. Update tests the
 * mode and its stop flag every frame and acts only when the particles are in the other state. A
 * coroutine then switches the emitter's collider half a particle duration later. ChangeToTechno
 * and ChangeToMagic set the mode and forward it to SonLanceFlammes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TourelleLanceFlammes : MonoBehaviour {

		public GameObject flammes;
		private ParticleSystem flammesPS;

		bool isMagic;
		public bool arretSiMag = false;
		private bool isTechno = true;
		/// <summary>
		/// With these defaults the flames stop in techno mode, which is the starting mode, and run
		/// in magic mode.
		/// </summary>
		public bool arretSiTech = true;


		// Use this for initialization
		void Start () {
				// flammes must be assigned. If it has no ParticleSystem, flammesPS stays null and
				// Update does nothing.
				flammesPS = flammes.GetComponent<ParticleSystem>();
		}

		public void ChangeToTechno() {
				gameObject.GetComponent<SonLanceFlammes>().ChangeToTechno();
				isMagic = false;
				isTechno = true;
		}
		
		public void ChangeToMagic() {
				gameObject.GetComponent<SonLanceFlammes>().ChangeToMagic();
				isMagic = true;
				isTechno = false;
		}
		
		// Update is called once per frame
		void Update () {
				if (isMagic && arretSiMag){
						if (flammesPS != null) {
								if (flammesPS.isPlaying){
										flammesPS.Stop();
										// Example: with a 3 s duration, the collider turns off 1.5
										// s after Stop.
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
