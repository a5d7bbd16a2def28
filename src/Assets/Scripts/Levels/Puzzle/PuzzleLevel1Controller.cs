/*
 * Wires six trap buttons to moving hazards when the level initializes. Two buttons go to named
 * private handlers that use references cached in fields. The other four use lambdas that look up
 * their target by name each time they run. The intro circle is the only hazard sent both ways: its
 * handler flips a stored flag so that successive accepted presses alternate its direction. Every
 * handler switches a circle on only when it is not already active.
 */
using UnityEngine;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Puzzle
{
    public class PuzzleLevel1Controller : LevelController
    {
        /// <summary>
        /// Both references are cached once in Initialize; _firstSaw is used by OnSawBtnActivated
        /// and _introCircle by OnInitCircleBtnActivated.
        /// </summary>
        protected MovingCircleBehaviour _firstSaw;
        protected MovingCircleBehaviour _introCircle;

        /// <summary>
        /// Starts false, so the first accepted press sends the intro circle Direction.Bottom and
        /// flips this to true. The next accepted press sends it Direction.Top, and so on.
        /// </summary>
        protected bool _introCircleUp;

        protected override void Initialize()
        {
            base.Initialize();
            _firstSaw = GameObject.Find("FirstSaw").GetComponent<MovingCircleBehaviour>();

            var sawControlBtn = GameObject.Find("BtnSawControl").GetComponent<TrapButtonBehaviour>();
            sawControlBtn.TrapButtonActivated += OnSawBtnActivated;

            var initCircleControlBtn = GameObject.Find("BtnInitCircleControl").GetComponent<TrapButtonBehaviour>();
            initCircleControlBtn.TrapButtonActivated += OnInitCircleBtnActivated;

            _introCircle = GameObject.Find("IntroCircle").GetComponent<MovingCircleBehaviour>();

            var activateCircle = GameObject.Find("BtnActivateCircle1").GetComponent<TrapButtonBehaviour>();
            activateCircle.TrapButtonActivated += (activated, sender) =>
            {
                var c = GameObject.Find("MovingCircle1").GetComponent<MovingCircleBehaviour>();
                if (!c.IsActive)
                {
                    c.IsActive = true;
                }
            };

            var activateCicle2 = GameObject.Find("BtnActivateCircle2").GetComponent<TrapButtonBehaviour>();
            activateCicle2.TrapButtonActivated += (activated, sender) =>
            {
                var c = GameObject.Find("MovingCircle2").GetComponent<MovingCircleBehaviour>();
                if (!c.IsActive)
                {
                    c.IsActive = true;
                }
            };

            // Unlike the other buttons, this one acts on TrapButtonDeactivated, starting EndCircle
            // when the button raises that event.
            var moveDownCircle = GameObject.Find("BtnEndCircleUp").GetComponent<TrapButtonBehaviour>();
            moveDownCircle.TrapButtonDeactivated += (activated, sender) =>
            {
                var c = GameObject.Find("EndCircle").GetComponent<MovingCircleBehaviour>();
                if (!c.IsActive)
                {
                    c.IsActive = true;
                }
            };

            var moveDownSaw = GameObject.Find("BtnEndSawMove").GetComponent<TrapButtonBehaviour>();
            moveDownSaw.TrapButtonActivated += (activated, sender) =>
            {
                var c = GameObject.Find("MovingSaw").GetComponent<MovingCircleBehaviour>();
                if (!c.IsActive)
                {
                    c.IsActive = true;
                }
            };
        }

        private void OnInitCircleBtnActivated(bool isActivated, TrapButtonBehaviour sender)
        {
            // A press while the circle is still active is ignored and leaves the direction flag
            // unchanged, so the alternation advances only on accepted presses.
            if (!_introCircle.IsActive )
            {
                if (_introCircleUp)
                {
                    _introCircle.Direction = Direction.Top;
                }
                else
                {
                    _introCircle.Direction = Direction.Bottom;
                }

                // Direction is assigned before SetDestination, and the circle is activated after
                // it; the end-of-level handlers in PuzzleLevel10Controller use the same order when
                // they retarget circles.
                _introCircle.SetDestination();
                _introCircle.IsActive = true;
                _introCircleUp = !_introCircleUp;
            }
          
        }

        private void OnSawBtnActivated(bool isActivated, TrapButtonBehaviour sender)
        {
            if (!_firstSaw.IsActive)
            {
                _firstSaw.IsActive = true;
            }
        }


    }

}
