/*
 * Combines a button and a region trigger. At initialization, Button1's TrapButtonActivated event
 * is subscribed to a handler that starts Saw1 and Saw2. Entering Region1 starts DeathCircle1. The
 * two triggers act on different hazards and do not depend on each other.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Hardcore
{
    public class HardcoreLevel13Controller : LevelController
    {
        protected override void Initialize()
        {
            base.Initialize();

            TrapButtonBehaviour button1 = GameObject.Find("Button1").GetComponent<TrapButtonBehaviour>();
            button1.TrapButtonActivated += ButtonBehaviourOnTrapButtonActivated;
         
        }

        public override void HandleRegionEnter(string regionName, GameObject obj)
        {
            if (regionName == "Region1")
            {
                GameObject.Find("DeathCircle1").GetComponent<DeathCircleBehaviour>().IsActive = true;
              
            }
        }

        /// <summary>
        /// Looks both saws up by name each time the event is raised, so no references are cached.
        /// </summary>
        private void ButtonBehaviourOnTrapButtonActivated(bool isActivated, TrapButtonBehaviour sender)
        {
            MovingCircleBehaviour saw1 = GameObject.Find("Saw1").GetComponent<MovingCircleBehaviour>();
            saw1.IsActive = true;

            MovingCircleBehaviour saw2 = GameObject.Find("Saw2").GetComponent<MovingCircleBehaviour>();
            saw2.IsActive = true;
        }
    }
}
