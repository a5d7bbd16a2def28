using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Core
{
    public class CoreLevel9Controller : LevelController
    {
        public override void HandleRegionEnter(string regionName, GameObject obj)
        {
            // One region starts both saws together, so they move in step.
            if (regionName == "ActivateSaw_1_2")
            {
                GameObject obj2 = GameObject.Find("Saw1");

                var saw = obj2.GetComponent<MovingCircleBehaviour>();
                saw.IsActive = true;

                GameObject obj3 = GameObject.Find("Saw2");

                var saw2 = obj3.GetComponent<MovingCircleBehaviour>();
                saw2.IsActive = true;
            }
        }
    }
}
