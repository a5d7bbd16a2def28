/*
 * At initialization this subscribes to the TrapButtonActivated event of Button1's
 * TrapButtonBehaviour. Each time the event is raised, the handler looks up Saw1 and sets its
 * MovingCircleBehaviour active.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Hardcore
{
    public class HardcoreLevel19Controller : LevelController
    {
        protected override void Initialize()
        {
            base.Initialize();

            TrapButtonBehaviour button1 = GameObject.Find("Button1").GetComponent<TrapButtonBehaviour>();
            button1.TrapButtonActivated += ButtonBehaviourOnTrapButtonActivated;
        }

        private void ButtonBehaviourOnTrapButtonActivated(bool isActivated, TrapButtonBehaviour sender)
        {
            MovingCircleBehaviour saw1 = GameObject.Find("Saw1").GetComponent<MovingCircleBehaviour>();
            saw1.IsActive = true;
        }
    }
}
