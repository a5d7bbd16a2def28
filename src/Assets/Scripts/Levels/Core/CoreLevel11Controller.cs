/*
 * Maps three trigger regions to three saws one to one: ActivateSaw1, ActivateSaw2 and ActivateSaw3
 * set IsActive on the MovingCircleBehaviour of Saw1, Saw2 and Saw3.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Core
{
    public class CoreLevel11Controller : LevelController
    {
        public override void HandleRegionEnter(string regionName, GameObject obj)
        {
            // These are independent ifs, but one region name can match at most one of them.
            if (regionName == "ActivateSaw1")
            {
                GameObject.Find("Saw1").GetComponent<MovingCircleBehaviour>().IsActive = true;
            }
            if (regionName == "ActivateSaw2")
            {
                GameObject.Find("Saw2").GetComponent<MovingCircleBehaviour>().IsActive = true;
            }
            if (regionName == "ActivateSaw3")
            {
                GameObject.Find("Saw3").GetComponent<MovingCircleBehaviour>().IsActive = true;
            }
        }
    }
}
