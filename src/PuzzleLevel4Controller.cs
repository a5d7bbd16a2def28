/*
 * Wires this level's buttons and valves to moving objects; each handler only sets a
 * MovingCircleBehaviour to active and never turns one off. Gates overlap between valves: Gate1
 * opens from Valve1 or Valve3, Gate2 from Valve1, Valve2 or Valve4, Gate3 only from Valve2, and
 * Gate4 only from Valve3. Entering any region also zooms the camera.
 */
using Assets.Scripts;
using Assets.Scripts.Behaviours;
using UnityEngine;

public class PuzzleLevel4Controller : LevelController
{
	protected override void Initialize()

	{

		base.Initialize();
		// Subscribed to both events, so MovingSaw1 starts on either the press or the release of
		// Btn1.
		GameObject.Find("Btn1").GetComponent<TrapButtonBehaviour>().TrapButtonActivated += OnBtn1Activated;
		GameObject.Find("Btn1").GetComponent<TrapButtonBehaviour>().TrapButtonDeactivated += OnBtn1Activated;
		
		// Only the release of Btn2 starts MovingCircle1; pressing it does nothing here.
		GameObject.Find("Btn2").GetComponent<TrapButtonBehaviour>().TrapButtonDeactivated += (activated, sender) =>
		{
			GameObject.Find("MovingCircle1").GetComponent<MovingCircleBehaviour>().IsActive = true;
		};

		GameObject.Find("Valve1").GetComponent<TrapButtonBehaviour>().TrapButtonActivated += (activated, sender) =>
		{
			GameObject.Find("Gate1").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find("Gate2").GetComponent<MovingCircleBehaviour>().IsActive = true;
		};

		GameObject.Find("Valve2").GetComponent<TrapButtonBehaviour>().TrapButtonActivated += (activated, sender) =>
		{
			GameObject.Find("Gate2").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find("Gate3").GetComponent<MovingCircleBehaviour>().IsActive = true;
		};

		GameObject.Find("Valve3").GetComponent<TrapButtonBehaviour>().TrapButtonActivated += (activated, sender) =>
		{
			GameObject.Find("Gate1").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find("Gate4").GetComponent<MovingCircleBehaviour>().IsActive = true;
		};

		GameObject.Find("Valve4").GetComponent<TrapButtonBehaviour>().TrapButtonActivated += (activated, sender) =>
		{
			GameObject.Find("Gate2").GetComponent<MovingCircleBehaviour>().IsActive = true;
		};

		GameObject.Find("Btn3").GetComponent<TrapButtonBehaviour>().TrapButtonActivated += (activated, sender) =>
		{
			GameObject.Find("MovingCircle2").GetComponent<MovingCircleBehaviour>().IsActive = true;
		};

		GameObject.Find("Btn4").GetComponent<TrapButtonBehaviour>().TrapButtonActivated += (activated, sender) =>
		{
			GameObject.Find("MovingCircle3").GetComponent<MovingCircleBehaviour>().IsActive = true;
		};


		GameObject.Find("Btn5").GetComponent<TrapButtonBehaviour>().TrapButtonActivated += (activated, sender) =>
		{
			GameObject.Find("GearCircle1").GetComponent<MovingCircleBehaviour>().IsActive = true;
		};

		// Btn5 and Btn6 start the same GearCircle1, so either button is enough.
		GameObject.Find("Btn6").GetComponent<TrapButtonBehaviour>().TrapButtonActivated += (activated, sender) =>
		{
			GameObject.Find("GearCircle1").GetComponent<MovingCircleBehaviour>().IsActive = true;
		};
	}

	void OnBtn1Activated(bool isActivated, TrapButtonBehaviour sender)
	{
		GameObject.Find("MovingSaw1").GetComponent<MovingCircleBehaviour>().IsActive = true;
	}


	/// <summary>
	/// Looks up a scene object named exactly like the region. GameObject.Find returns null when no
	/// active object has that name, and the GetComponent call on it then throws before the zoom
	/// runs.
	/// </summary>
	public override void HandleRegionEnter(string regionName, GameObject obj)
	{
		base.HandleRegionEnter(regionName, obj);

		GameObject.Find(regionName).GetComponent<RegionBehaviour>().Active = false;
		CameraController.Instance.ZoomOverTime(9f, 1f);
	}
}
