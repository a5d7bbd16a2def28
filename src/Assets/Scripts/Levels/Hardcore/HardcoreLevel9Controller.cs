/*
 * Starts four moving saws in two pairs: entering Region1 sets IsActive on MovingSaw1 and
 * MovingSaw2, and entering Region2 sets it on MovingSaw3 and MovingSaw4.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Hardcore
{
    public class HardcoreLevel9Controller : LevelController
    {
        public override void HandleRegionEnter(string regionName, GameObject obj)
        {
            if (regionName == "Region1")
            {
                GameObject.Find("MovingSaw1").GetComponent<MovingCircleBehaviour>().IsActive = true;

                GameObject.Find("MovingSaw2").GetComponent<MovingCircleBehaviour>().IsActive = true;
            }

            // This is an independent check, so Region2 works whether or not Region1 has fired
            // first.
            if (regionName == "Region2")
            {
                GameObject.Find("MovingSaw3").GetComponent<MovingCircleBehaviour>().IsActive = true;

                GameObject.Find("MovingSaw4").GetComponent<MovingCircleBehaviour>().IsActive = true;
            }
        }
    }
}
