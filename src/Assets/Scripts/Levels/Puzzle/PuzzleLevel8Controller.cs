/*
 * Lets four buttons change gravity and motion. Btn1 and Btn2 set the player's gravity scale to -1
 * or 1 and turn the camera to 180 or 0 degrees. Btn3 points the global 2D and 3D gravity along
 * negative x and turns the camera to 270, and BtnCircle starts a moving circle. The default global
 * gravity is saved in Initialize and restored when the fade-out completes, because
 * Physics2D.gravity and Physics.gravity are global settings that outlast this controller.
 */
using Assets.Scripts.Behaviours;
using UnityEngine;

namespace Assets.Scripts.Levels.Puzzle
{
	public class PuzzleLevel8Controller : LevelController
	{
		protected Vector2 _defaultGravityVector;
		protected Vector3 _default3dGravityVector;

		protected override void Initialize()
		{
			base.Initialize();

			GameObject.Find("Btn1").GetComponent<TrapButtonBehaviour>().TrapButtonActivated += OnBtn1Activated;
			GameObject.Find("Btn2").GetComponent<TrapButtonBehaviour>().TrapButtonActivated += OnBtn2Activated;
			GameObject.Find("Btn3").GetComponent<TrapButtonBehaviour>().TrapButtonActivated += OnBtn3Activated;
			GameObject.Find("BtnCircle").GetComponent<TrapButtonBehaviour>().TrapButtonActivated += OnBtnCircleActivated;

			_defaultGravityVector = Physics2D.gravity;
			_default3dGravityVector = Physics.gravity;
		}

		void OnBtnCircleActivated(bool isActivated, TrapButtonBehaviour sender)
		{
			GameObject.Find("MovingCircle1").GetComponent<MovingCircleBehaviour>().IsActive = true;
		}

		void OnBtn1Activated(bool isActivated, TrapButtonBehaviour sender)
		{
			if (PlayerBehaviour.Player.IsInAir)
				PlayerBehaviour.Player.GetComponent<Rigidbody2D>().gravityScale = -1f;

			PlayerBehaviour.Player.DefaultGravityScale = -1f;
			CameraController.Instance.Rotate(180f, 400f);
		}

		void OnBtn2Activated(bool isActivated, TrapButtonBehaviour sender)
		{
			if (PlayerBehaviour.Player.IsInAir)
				PlayerBehaviour.Player.GetComponent<Rigidbody2D>().gravityScale = 1f;

			PlayerBehaviour.Player.DefaultGravityScale = 1f;
			CameraController.Instance.Rotate(0f, 400f);
		}

		/// <summary>
		/// Leaves the player's gravity scale as it was, so a -1 scale set earlier by Btn1 makes the
		/// player fall toward positive x instead.
		/// </summary>
		void OnBtn3Activated(bool isActivated, TrapButtonBehaviour sender)
		{
			Physics2D.gravity = new Vector2(-9.8f, 0f);
			Physics.gravity = new Vector3(-9.8f, 0f, 0f);

			CameraController.Instance.Rotate(270f, 400f);
		}

		protected override void HandleFadeOutComplete(CameraController sender)
		{
			base.HandleFadeOutComplete(sender);

			Physics2D.gravity = _defaultGravityVector;
			Physics.gravity = _default3dGravityVector;
		}

		/// <summary>
		/// Any region exit by the player disintegrates it; other objects only reach the base
		/// handler.
		/// </summary>
		public override void HandleRegionExit(string regionName, GameObject obj)
		{
			base.HandleRegionExit(regionName, obj);

			if (obj == PlayerBehaviour.Player.gameObject)
			{
				PlayerBehaviour.Player.Disintigrate();
			}
		}
	}
}
