/*
 * Entering ActivateSaw_1_2 sets IsActive on the MovingCircleBehaviour of both Saw1 and Saw2; no
 * other region has an effect.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Hardcore
{
    public class HardcoreLevel18Controller : LevelController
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
