/*
 * Entering Region1 calls ZoomOverTime(10.0f, 2.0f) on the GameCamera's CameraController; other
 * regions are ignored.
 */
using UnityEngine;
using Assets.Scripts;

namespace Assets.Scripts.Levels.Hardcore
{
    public class HardcoreLevel15Controller : LevelController
    {
        public override void HandleRegionEnter(string regionName, GameObject obj)
        {
            if (regionName == "Region1")
            {
                GameObject.Find("GameCamera").GetComponent<CameraController>().ZoomOverTime(10.0f, 2.0f);
            }

        }
    }
}
