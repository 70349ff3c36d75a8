/*
 * Marks objects as inside a techno zone, mirroring WorldMagicTrigger but writing insideTechno. A
 * collider overlapping this trigger gets the flag set on its CrossFade, SwapMaterial and
 * MentorSwitch components, each only if present, and cleared on exit. The magic flag is left
 * alone, so an object leaving a techno zone keeps whatever insideMagic holds.
 */
using UnityEngine;

public class WorldTechnoTrigger : MonoBehaviour {
	
		// Use this for initialization
		void Start () {
			
		}
		
		// Update is called once per frame
		void Update () {
		
		}
		
		/// <summary>
		/// GetComponent yields one component of each type on the collider's own GameObject, so a
		/// second component of the same type keeps its old flag.
		/// </summary>
		void OnTriggerStay (Collider other) {
				if(other.gameObject.GetComponent<CrossFade>() != null){
						other.gameObject.GetComponent<CrossFade>().insideTechno = true;
				}
				if(other.gameObject.GetComponent<SwapMaterial>() != null){
						other.gameObject.GetComponent<SwapMaterial>().insideTechno = true;
				}
				if(other.gameObject.GetComponent<MentorSwitch>() != null){
						other.gameObject.GetComponent<MentorSwitch>().insideTechno = true;
				}
		}
		/// <summary>
		/// Exit clears the flag even if the object still overlaps another techno trigger, until
		/// that trigger's next stay sets it back.
		/// </summary>
		void OnTriggerExit (Collider other) {
				if(other.gameObject.GetComponent<CrossFade>() != null){
						other.gameObject.GetComponent<CrossFade>().insideTechno = false;
				}
				if(other.gameObject.GetComponent<SwapMaterial>() != null){
						other.gameObject.GetComponent<SwapMaterial>().insideTechno = false;
				}
				if(other.gameObject.GetComponent<MentorSwitch>() != null){
						other.gameObject.GetComponent<MentorSwitch>().insideTechno = false;
				}
		}
		
		/// <summary>
		/// Collision overloads repeating the set and clear through collisionInfo.collider.
		/// </summary>
		void OnTriggerStay (Collision collisionInfo) {
				if(collisionInfo.collider.gameObject.GetComponent<CrossFade>() != null){
						collisionInfo.collider.gameObject.GetComponent<CrossFade>().insideTechno = true;
				}
				if(collisionInfo.collider.gameObject.GetComponent<SwapMaterial>() != null){
						collisionInfo.collider.gameObject.GetComponent<SwapMaterial>().insideTechno = true;
				}
				if(collisionInfo.collider.gameObject.GetComponent<MentorSwitch>() != null){
						collisionInfo.collider.gameObject.GetComponent<MentorSwitch>().insideTechno = true;
				}
		}
		void OnTriggerExit (Collision collisionInfo) {
				if(collisionInfo.collider.gameObject.GetComponent<CrossFade>() != null){
						collisionInfo.collider.gameObject.GetComponent<CrossFade>().insideTechno = false;
				}
				if(collisionInfo.collider.gameObject.GetComponent<SwapMaterial>() != null){
						collisionInfo.collider.gameObject.GetComponent<SwapMaterial>().insideTechno = false;
				}
				if(collisionInfo.collider.gameObject.GetComponent<MentorSwitch>() != null){
						collisionInfo.collider.gameObject.GetComponent<MentorSwitch>().insideTechno = false;
				}
		}
}
