/*
 * Destroys its own game object AutoDestructTimer seconds after Start, using a coroutine that waits
 * and then calls Destroy.
 */
using UnityEngine;
using System.Collections;

public class SelfDestruct : MonoBehaviour {
	public float AutoDestructTimer = 1.0f;

	void Start() {
		// Auto destruct after AutoDestructTimer seconds
		StartCoroutine(AutoDestructAfter(AutoDestructTimer));
	}
	
	IEnumerator AutoDestructAfter(float seconds) {
		yield return new WaitForSeconds(seconds);
		Destroy(gameObject); // Auto destroy
	}
	}
