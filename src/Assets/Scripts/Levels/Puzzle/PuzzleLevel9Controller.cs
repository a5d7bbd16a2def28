/*
 * Starts moving saws when buttons are clicked: each of three buttons activates its own pair of
 * saws.
 */
using Assets.Scripts.Behaviours;
using UnityEngine;

namespace Assets.Scripts.Levels.Puzzle
{
	public class PuzzleLevel9Controller : LevelController
	{
		protected override void Initialize()
		{
			base.Initialize();

			// Both lambda arguments are ignored, so each callback simply starts its pair again.
			TrapButtonBehaviour.AddOnClicked("TrapButton1", (b, behaviour) =>
				{
					MovingCircleBehaviour.Activate("MovingSaw1");
					MovingCircleBehaviour.Activate("MovingSaw2");
				}
				);

			TrapButtonBehaviour.AddOnClicked("TrapButton2", (b, behaviour) =>
				{
					MovingCircleBehaviour.Activate("MovingSaw3");
					MovingCircleBehaviour.Activate("MovingSaw4");
				}
				);

			TrapButtonBehaviour.AddOnClicked("TrapButton3", (b, behaviour) =>
				{
					MovingCircleBehaviour.Activate("MovingSaw5");
					MovingCircleBehaviour.Activate("MovingSaw6");
				}
				);

		}
	}
}
