using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Hardcore
{
    public class HardcoreLevel9Controller : LevelController
    {
        public override void HandleRegionEnter(string regionName, GameObject obj)
        {
            // Region1 starts saws 1 and 2, Region2 starts saws 3 and 4, in pairs.
            if (regionName == "Region1")
            {
                GameObject obj2 = GameObject.Find("MovingSaw1");

                var saw = obj2.GetComponent<MovingCircleBehaviour>();
                saw.IsActive = true;

                GameObject obj3 = GameObject.Find("MovingSaw2");

                var saw2 = obj3.GetComponent<MovingCircleBehaviour>();
                saw2.IsActive = true;
            }

            if (regionName == "Region2")
            {
                GameObject obj2 = GameObject.Find("MovingSaw3");

                var saw = obj2.GetComponent<MovingCircleBehaviour>();
                saw.IsActive = true;

                GameObject obj3 = GameObject.Find("MovingSaw4");

                var saw2 = obj3.GetComponent<MovingCircleBehaviour>();
                saw2.IsActive = true;
            }
        }
    }
}
