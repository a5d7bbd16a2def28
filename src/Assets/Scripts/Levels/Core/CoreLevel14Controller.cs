/*
 * Entering the ActivateSaw1 region sets IsActive on Saw1's MovingCircleBehaviour; every other
 * region is ignored.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Core
{
    public class CoreLevel14Controller : LevelController
    {
        public override void HandleRegionEnter(string regionName, GameObject obj)
        {
            if (regionName == "ActivateSaw1")
            {
                GameObject.Find("Saw1").GetComponent<MovingCircleBehaviour>().IsActive = true;
            }
        }
    }
}
