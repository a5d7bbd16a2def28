using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Core
{
    public class CoreLevel11Controller : LevelController
    {
        public override void HandleRegionEnter(string regionName, GameObject obj)
        {
            // Each ActivateSawN region starts only SawN, and the checks are independent ifs, so
            // re-entering restarts nothing new.
            if (regionName == "ActivateSaw1")
            {
                GameObject obj2 = GameObject.Find("Saw1");

                var saw = obj2.GetComponent<MovingCircleBehaviour>();
                saw.IsActive = true;
            }
            if (regionName == "ActivateSaw2")
            {
                GameObject obj2 = GameObject.Find("Saw2");

                var saw = obj2.GetComponent<MovingCircleBehaviour>();
                saw.IsActive = true;
            }
            if (regionName == "ActivateSaw3")
            {
                GameObject obj2 = GameObject.Find("Saw3");

                var saw = obj2.GetComponent<MovingCircleBehaviour>();
                saw.IsActive = true;
            }
        }
    }
}
