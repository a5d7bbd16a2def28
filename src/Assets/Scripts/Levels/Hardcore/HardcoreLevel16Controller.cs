/*
 * Starts moving circles from two trigger regions: ActivateMovingCircle1 starts MovingCircle1, and
 * ActivateMovingcircles_2_3 starts MovingCircle2 and MovingCircle3 together.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Hardcore
{
    public class HardcoreLevel16Controller : LevelController
    {
        public override void HandleRegionEnter(string regionName, GameObject obj)
        {
            if (regionName == "ActivateMovingCircle1")
            {
                GameObject.Find("MovingCircle1").GetComponent<MovingCircleBehaviour>().IsActive = true;
            }

            // The string comparison is case-sensitive, so the lowercase c in Movingcircles must
            // match the region object's name exactly.
            if (regionName == "ActivateMovingcircles_2_3")
            {
                GameObject.Find("MovingCircle2").GetComponent<MovingCircleBehaviour>().IsActive = true;

                GameObject.Find("MovingCircle3").GetComponent<MovingCircleBehaviour>().IsActive = true;
            }
        }
    }
}
