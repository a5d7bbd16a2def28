using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Hardcore
{
    public class HardcoreLevel18Controller : LevelController
    {
        public override void HandleRegionEnter(string regionName, GameObject obj)
        {
            // One region starts Saw1 and Saw2 together.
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
