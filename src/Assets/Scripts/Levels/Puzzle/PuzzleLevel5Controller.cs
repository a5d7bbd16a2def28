/*
 * Drives this level's buttons. The two rotate buttons flip gravity and turn the camera upside down
 * while at least one of them is held. The gate button opens a gate and switches off two death
 * circles. The rotate buttons share _rotateQueue, so the flip happens on the first press and is
 * undone only on the last release.
 */
using Assets.Scripts.Behaviours;
using UnityEngine;

namespace Assets.Scripts.Levels.Puzzle
{
	public class PuzzleLevel5Controller : LevelController
	{
		protected TrapButtonBehaviour _btnRotate;
		protected TrapButtonBehaviour _btnRotate2;

		protected int _rotateQueue;

		protected override void Initialize()
		{
			base.Initialize();
			
			_btnRotate = GameObject.Find("BtnRotate").GetComponent<TrapButtonBehaviour>();
			// Both events go to one handler, which tells them apart by isActivated.
			_btnRotate.TrapButtonActivated += OnBtnRotate;
			_btnRotate.TrapButtonDeactivated += OnBtnRotate;

			_btnRotate2 = GameObject.Find("BtnRotate2").GetComponent<TrapButtonBehaviour>();
			_btnRotate2.TrapButtonActivated += OnBtnRotate;
			_btnRotate2.TrapButtonDeactivated += OnBtnRotate;

			GameObject.Find("btnOpenGate").GetComponent<TrapButtonBehaviour>().TrapButtonActivated += OnTrapButtonActivated;
		}

		void OnTrapButtonActivated(bool isActivated, TrapButtonBehaviour sender)
		{
			GameObject.Find("Gate").GetComponent<MovingCircleBehaviour>().IsActive = true;
			GameObject.Find("DeathCircle1").GetComponent<DeathCircleBehaviour>().TurnOff();
			GameObject.Find("DeathCircle2").GetComponent<DeathCircleBehaviour>().TurnOff();
		}

		void OnBtnRotate(bool isActivated, TrapButtonBehaviour sender)
		{
			if (isActivated)
			{
				_rotateQueue++;

				// Only the first press flips. With both held the count is 2 and this returns;
				// releasing one drops it to 1, and the else branch returns as well.
				if (_rotateQueue > 1)
					return;

				if (PlayerBehaviour.Player.IsInAir)
					PlayerBehaviour.Player.GetComponent<Rigidbody2D>().gravityScale = -1f;

				PlayerBehaviour.Player.DefaultGravityScale = -1f;
				CameraController.Instance.Rotate(180f, 400f);
			}
			else
			{
				_rotateQueue--;

				if (_rotateQueue > 0)
					return;

				if (PlayerBehaviour.Player.IsInAir)
					PlayerBehaviour.Player.GetComponent<Rigidbody2D>().gravityScale = 1f;

				PlayerBehaviour.Player.DefaultGravityScale = 1f;
				CameraController.Instance.Rotate(0f, 400f);
			}
		}
	}
}
