/*
 * Marks objects as inside a magic zone. While a collider overlaps this trigger, insideMagic is set
 * on any CrossFade, SwapMaterial and MentorSwitch component of that collider's GameObject, and it
 * is cleared when the collider leaves. Only insideMagic is written, so insideTechno, set by
 * WorldTechnoTrigger, keeps its own value, and both can be true where zones overlap. Start and
 * Update are empty.
 */
using UnityEngine;

public class WorldMagicTrigger : MonoBehaviour {

		// Use this for initialization
		void Start () {
		
		}
		
		// Update is called once per frame
		void Update () {
		
		}

		/// <summary>
		/// Runs on each physics step of the overlap, so the flag is set again even if something
		/// else cleared it meanwhile. Components on parent or child objects are not reached.
		/// </summary>
		void OnTriggerStay (Collider other) {
				if(other.gameObject.GetComponent<CrossFade>() != null){
						other.gameObject.GetComponent<CrossFade>().insideMagic = true;
				}
				if(other.gameObject.GetComponent<SwapMaterial>() != null){
						other.gameObject.GetComponent<SwapMaterial>().insideMagic = true;
				}
				if(other.gameObject.GetComponent<MentorSwitch>() != null){
						other.gameObject.GetComponent<MentorSwitch>().insideMagic = true;
				}
		}
		void OnTriggerExit (Collider other) {
				if(other.gameObject.GetComponent<CrossFade>() != null){
						other.gameObject.GetComponent<CrossFade>().insideMagic = false;
				}
				if(other.gameObject.GetComponent<SwapMaterial>() != null){
						other.gameObject.GetComponent<SwapMaterial>().insideMagic = false;
				}
				if(other.gameObject.GetComponent<MentorSwitch>() != null){
						other.gameObject.GetComponent<MentorSwitch>().insideMagic = false;
				}
		}
		
		/// <summary>
		/// Collision overloads doing the same set and clear through collisionInfo.collider.
		/// </summary>
		void OnTriggerStay (Collision collisionInfo) {
				if(collisionInfo.collider.gameObject.GetComponent<CrossFade>() != null){
						collisionInfo.collider.gameObject.GetComponent<CrossFade>().insideMagic = true;
				}
				if(collisionInfo.collider.gameObject.GetComponent<SwapMaterial>() != null){
						collisionInfo.collider.gameObject.GetComponent<SwapMaterial>().insideMagic = true;
				}
				if(collisionInfo.collider.gameObject.GetComponent<MentorSwitch>() != null){
						collisionInfo.collider.gameObject.GetComponent<MentorSwitch>().insideMagic = true;
				}
		}
		void OnTriggerExit (Collision collisionInfo) {
				if(collisionInfo.collider.gameObject.GetComponent<CrossFade>() != null){
						collisionInfo.collider.gameObject.GetComponent<CrossFade>().insideMagic = false;
				}
				if(collisionInfo.collider.gameObject.GetComponent<SwapMaterial>() != null){
						collisionInfo.collider.gameObject.GetComponent<SwapMaterial>().insideMagic = false;
				}
				if(collisionInfo.collider.gameObject.GetComponent<MentorSwitch>() != null){
						collisionInfo.collider.gameObject.GetComponent<MentorSwitch>().insideMagic = false;
				}
		}
}
