/*
 * Switches the object between a magic and a techno state, polled every frame from two flags set
 * elsewhere. When exactly one flag is set and that state isn't already current, it records the
 * state and calls the matching change method on each optional sibling component that is present.
 * Without a MorphingSprite, it swaps objetPlat's material instead.
 */
using UnityEngine;

public class SwapMaterial : MonoBehaviour
{
	public GameObject objetPlat;

	public Material material_mag;
	public Material material_tech;

	/// <summary>
	/// When both flags or neither flag is true, neither branch runs and the last applied state
	/// stays.
	/// </summary>
	public bool insideMagic;
	/// <summary>
	/// isMagic and isTechno start false and hold the last applied state, so each switch fires once
	/// per transition rather than on every frame.
	/// </summary>
	private bool isMagic;

	public bool insideTechno;
	private bool isTechno;

	void Start()
	{

	}

	void Update()
	{


		if(insideMagic == true && insideTechno == false && isMagic == false)
		{
			isMagic = true;
			isTechno = false;
			if(GetComponent<CaisseChangeMasse>() != null)
			{
				GetComponent<CaisseChangeMasse>().ChangeToMagic();
			}

			if(GetComponent<MovingPlatform>() != null)
			{
				GetComponent<MovingPlatform>().ChangeToMagic();
			}

			if(GetComponent<EnergitronActive>() != null)
			{
				GetComponent<EnergitronActive>().ChangeToMagic();
			}

			if(GetComponent<ArcanotronActive>() != null)
			{
				GetComponent<ArcanotronActive>().ChangeToMagic();
			}
			
			if(GetComponent<TourelleVH90LanceMissiles>() != null)
			{
				GetComponent<TourelleVH90LanceMissiles>().ChangeToMagic();
			}

			if(GetComponent<TourelleLanceFlammes>() != null)
			{
				GetComponent<TourelleLanceFlammes>().ChangeToMagic();
			}

			if(GetComponent<TourelleLanceAcide>() != null)
			{
				GetComponent<TourelleLanceAcide>().ChangeToMagic();
			}
			
			if(GetComponent<Pickup>() != null)
			{
				GetComponent<Pickup>().ChangeToMagic();
			}

			if(GetComponent<MorphingSprite>() != null)
			{
				GetComponent<MorphingSprite>().ChangeToMagic();
			}
			else
			{
				// Only reached when there is no MorphingSprite, so objetPlat and material_mag must
				// be assigned on such objects.
				objetPlat.renderer.material = material_mag;
			}
		}

		if(insideTechno == true && insideMagic == false && isTechno == false)
		{
			isMagic = false;
			isTechno = true;

			if(GetComponent<CaisseChangeMasse>() != null)
			{
				GetComponent<CaisseChangeMasse>().ChangeToTechno();
			}

			if(GetComponent<MovingPlatform>() != null)
			{
				GetComponent<MovingPlatform>().ChangeToTechno();
			}

			if(GetComponent<EnergitronActive>() != null)
			{
				GetComponent<EnergitronActive>().ChangeToTechno();
			}

			if(GetComponent<ArcanotronActive>() != null)
			{
				GetComponent<ArcanotronActive>().ChangeToTechno();
			}

			if(GetComponent<TourelleVH90LanceMissiles>() != null)
			{
				GetComponent<TourelleVH90LanceMissiles>().ChangeToTechno();
			}
			
			if(GetComponent<TourelleLanceFlammes>() != null)
			{
				GetComponent<TourelleLanceFlammes>().ChangeToTechno();
			}
			
			if(GetComponent<TourelleLanceAcide>() != null)
			{
				GetComponent<TourelleLanceAcide>().ChangeToTechno();
			}
			
			if(GetComponent<Pickup>() != null)
			{
				GetComponent<Pickup>().ChangeToTechno();
			}

			if(GetComponent<MorphingSprite>() != null)
			{
				GetComponent<MorphingSprite>().ChangeToTechno();
			}
			else
			{
				// Same fallback as the magic branch, using material_tech.
				objetPlat.renderer.material = material_tech;
			}
		}

	}
}
