/*
 * Sets the local Y scale once at start, to webPlayerScale under the Windows or OSX web player and
 * to standAloneScale elsewhere, keeping X and Z.
 */
using UnityEngine;

public class ResizeAxeParticles : MonoBehaviour {
	public float standAloneScale=1.0f;
	public float webPlayerScale=30.0f;

	void Start () {
		Vector3 scale=transform.localScale;
		Vector3 newScale=scale;
		if(Application.platform==RuntimePlatform.WindowsWebPlayer||Application.platform==RuntimePlatform.OSXWebPlayer){
			newScale=new Vector3(scale.x, webPlayerScale,scale.z);
		}else{
			newScale=new Vector3(scale.x,standAloneScale,scale.z);
		}
		transform.localScale=newScale;


	}
}
