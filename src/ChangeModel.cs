/*
 * Swaps this object's child model between two prefabs every five seconds: Start spawns model2,
 * then Update calls SwapModel, which clones the other prefab at this transform, destroys the
 * current clone and parents the new one.
 */
using UnityEngine;

public class ChangeModel : MonoBehaviour {

	public GameObject model1 ;
	public GameObject model2 ;
	private GameObject currentModel ;
	private bool showingModel1;
	/// <summary>
	/// Time of the last swap; it starts at zero, so the first swap comes once Time.time passes 5.
	/// </summary>
	float chrono;

	// Use this for initialization
	void Start () 
	{
		currentModel = Instantiate(model2, transform.position,transform.rotation) as GameObject;
		currentModel.transform.parent = this.transform;
		showingModel1 = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time-chrono>5)
		{
			SwapModel();
			chrono = Time.time;
		}

	}

	public void SwapModel()
	{
		Debug.Log("CHaNNGE");
		// showingModel1 decides which prefab replaces the current one, so it must stay in step
		// with currentModel.
		if(showingModel1)
		{
			GameObject clone = Instantiate(model2, transform.position,transform.rotation) as GameObject;
			GameObject.Destroy(currentModel);
			clone.transform.parent = this.transform;
			currentModel = clone;
			showingModel1 = false;

		}
		else
		{
			GameObject clone = Instantiate(model1, transform.position,transform.rotation) as GameObject;
			GameObject.Destroy(currentModel);
			clone.transform.parent = this.transform;
			currentModel = clone;
			showingModel1 = true;
		}

	}
}
