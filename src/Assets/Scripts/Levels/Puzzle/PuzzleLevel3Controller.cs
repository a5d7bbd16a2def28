/*
 * Sets up two buttons at initialization. BtnCirclesDown starts all three moving circles whether it
 * raises TrapButtonActivated or TrapButtonDeactivated. BtnGravityControl sets the player's default
 * gravity scale to 0.5 while activated and back to 1 when deactivated.
 */
using UnityEngine;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Puzzle
{
    public class PuzzleLevel3Controller : LevelController
    {
        /// <summary>
        /// A fixed order of three circles, looked up once in Initialize; both button lambdas
        /// iterate over these cached references.
        /// </summary>
        protected MovingCircleBehaviour[] _circles;
        protected TrapButtonBehaviour _btnCirclesDown;
        protected TrapButtonBehaviour _btnGravityControl;


        protected override void Initialize()
        {
            base.Initialize();
            _circles = new[]
            {
                GameObject.Find("MovingCircle1").GetComponent<MovingCircleBehaviour>(),
                GameObject.Find("MovingCircle2").GetComponent<MovingCircleBehaviour>(),
                GameObject.Find("MovingCircle3").GetComponent<MovingCircleBehaviour>()
            };

            _btnCirclesDown = GameObject.Find("BtnCirclesDown").GetComponent<TrapButtonBehaviour>();
            _btnCirclesDown.TrapButtonActivated += (activated, sender) =>
            {
                foreach (var c in _circles)
                {
                    c.IsActive = true;
                }
            };

            _btnCirclesDown.TrapButtonDeactivated += (activated, sender) =>
            {
                foreach (var c in _circles)
                {
                    c.IsActive = true;
                }
            };

            _btnGravityControl = GameObject.Find("BtnGravityControl").GetComponent<TrapButtonBehaviour>();
            _btnGravityControl.TrapButtonActivated += (activated, sender) =>
            {
                PlayerBehaviour.Player.DefaultGravityScale = 0.5f;
            };

            _btnGravityControl.TrapButtonDeactivated += (activated, sender) =>
            {
                // Only when the player is in the air is the Rigidbody2D's gravityScale also set
                // directly to 1; on the ground, just DefaultGravityScale changes. Activation never
                // touches the Rigidbody2D, only the default value.
                if (PlayerBehaviour.Player.IsInAir)
                {
                    PlayerBehaviour.Player.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
                }
                PlayerBehaviour.Player.DefaultGravityScale = 1f;

            };
        }

    }

}
