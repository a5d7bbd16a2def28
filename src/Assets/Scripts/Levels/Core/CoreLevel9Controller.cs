/*
 * Starts two saws from one trigger: entering ActivateSaw_1_2 sets IsActive on Saw1 and then on
 * Saw2.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Core
{
    public class CoreLevel9Controller : LevelController
    {
        public override void HandleRegionEnter(string regionName, GameObject obj)
        {
            if (regionName == "ActivateSaw_1_2")
            {
                GameObject.Find("Saw1").GetComponent<MovingCircleBehaviour>().IsActive = true;

                GameObject.Find("Saw2").GetComponent<MovingCircleBehaviour>().IsActive = true;
            }
        }
    }
}
