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
                GameObject obj2 = GameObject.Find("GameCamera");
                CameraController cameraController = obj2.GetComponent<CameraController>();
                // Zooms the camera to 10 over 2 seconds when the player reaches Region1.
                cameraController.ZoomOverTime(10.0f, 2.0f);
            }

        }
    }
}
