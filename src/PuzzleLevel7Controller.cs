/*
 * Runs this level's events from region entries alone: each known region name starts one or more
 * MovingCircleBehaviour objects and then sets that region's Active to false. Switch regions start
 * one gate circle each, and the Gate regions start two, one, six and six saws for gates 1 to 4.
 * IntroRegion starts MovingCircle1, and names not listed get only the base handling.
 */
using Assets.Scripts.Behaviours;
using UnityEngine;

public class PuzzleLevel7Controller : Assets.Scripts.LevelController
{
	/// <summary>
	/// The entering object is passed to the base handler but not checked here, so any object that a
	/// region reports triggers the matching branch.
	/// </summary>
	public override void HandleRegionEnter(string regionName, GameObject obj)
	{
		base.HandleRegionEnter(regionName, obj);

		// Names are compared with exact, case-sensitive string equality, and the first match ends
		// the chain.
		if (regionName == "Gate1Region")
		{
			GameObject.Find("GateSaw1").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find("GateSaw2").GetComponent<MovingCircleBehaviour>().IsActive = true;
			// Turned off only after the saws start; if a Find above returns null, the exception
			// skips this line.
			GameObject.Find(regionName).GetComponent<RegionBehaviour>().Active = false;
		}
		else if (regionName == "Gate1Switch")
		{
			GameObject.Find("Gate1Circle").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find(regionName).GetComponent<RegionBehaviour>().Active = false;
		}
		else if (regionName == "Gate2Switch")
		{
			GameObject.Find("Gate2Circle").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find(regionName).GetComponent<RegionBehaviour>().Active = false;
		}
		else if (regionName == "Gate2Region")
		{
			GameObject.Find("Gate2Saw").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find(regionName).GetComponent<RegionBehaviour>().Active = false;
		}
		else if (regionName == "Gate3Switch")
		{
			GameObject.Find("Gate3Circle").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find(regionName).GetComponent<RegionBehaviour>().Active = false;
		}
		else if (regionName == "Gate3Region")
		{
			// Six saws start together, each found by its own name at call time.
			GameObject.Find("Gate3Saw1").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find("Gate3Saw2").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find("Gate3Saw3").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find("Gate3Saw4").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find("Gate3Saw5").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find("Gate3Saw6").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find(regionName).GetComponent<RegionBehaviour>().Active = false;
		}
		else if (regionName == "Gate4Switch")
		{
			GameObject.Find("Gate4Circle").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find(regionName).GetComponent<RegionBehaviour>().Active = false;
		}
		else if (regionName == "Gate4Region")
		{
			GameObject.Find("Gate4Saw1").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find("Gate4Saw2").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find("Gate4Saw3").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find("Gate4Saw4").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find("Gate4Saw5").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find("Gate4Saw6").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find(regionName).GetComponent<RegionBehaviour>().Active = false;
		}
		else if (regionName == "IntroRegion")
		{
			// IntroRegion is checked last, so its entry runs through every earlier comparison
			// first.
			GameObject.Find("MovingCircle1").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find(regionName).GetComponent<RegionBehaviour>().Active = false;
		}
	}
}
