using UnityEngine;
using System.Collections;

/// <summary>
/// Fires missiles one at a time. Launching depends only on isTechno and arretSiTech.
/// </summary>
public class TourelleVH90LanceMissiles : MonoBehaviour {
	
		public Transform missilePrefab;
		public Transform smokePrefab;

		public float missileRespawnTime = 5.0f;
		
		private Object currentMissile;
		private bool missileLaunching;
		
		bool isMagic;
		public bool arretSiTech = false;
		private bool isTechno = true;
		public bool arretSiMag = true;
	
		void Start ()
		{
				// currentMissile holding the prefab itself means no missile is in flight.
				currentMissile = missilePrefab;
				
				//on lance directement lemissile
				if (isTechno && !arretSiTech && !missileLaunching){
						missileLaunching = true;
						// The first shot has no delay. The flag set just above keeps Update from
						// queueing another launch in the same frame.
						StartCoroutine(LaunchMissileAfter (0));
				}

		}

		public void ChangeToTechno() {
				isMagic = false;
				isTechno = true;
				
		}
		
		public void ChangeToMagic() {
				isMagic = true;
				isTechno = false;
				
		}

		
		void Update ()
		{
				// A destroyed Unity object compares equal to null, so a destroyed missile returns
				// the turret to the ready state.
				if (currentMissile == null)
				{
						//Renew after missile was destroyed (outside collision)
						currentMissile = missilePrefab;
				}

				if (currentMissile == missilePrefab)
				{
						//Launch missile from tube
						//First of all check if is not
						//in process of launching another missile 
						if (isTechno && !arretSiTech && !missileLaunching){
								missileLaunching = true;
								StartCoroutine(LaunchMissileAfter (missileRespawnTime));
						}
				}
		}
		
		IEnumerator LaunchMissileAfter (float seconds)
		{
				missileLaunching = true;
				yield return new WaitForSeconds (seconds);
				// A world that turned magic during the wait cancels the launch; Update queues the
				// next one once it is techno again.
				if (!isTechno){
						missileLaunching = false;
						yield break;
				}
				
				// Smoke and missile both appear 1.5 units along the turret's negative right axis.
				Instantiate(smokePrefab, transform.position - transform.right * 1.5f, transform.localRotation);
				// Holding the new instance makes currentMissile differ from the prefab until that
				// missile is destroyed.
				currentMissile = Instantiate(missilePrefab, transform.position - transform.right * 1.5f, transform.localRotation);
				missileLaunching = false;
		}
		

}
