/*
 * Entering Region1 activates the TeslaEmitterBehaviour on the object named Tesla1; every other
 * region name is ignored.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Blueprint
{
    public class BlueprintLevel7Controller : LevelController
    {


        public override void HandleRegionEnter(string regionName, GameObject obj)
        {
            if (regionName == "Region1")
            {
                GameObject.Find("Tesla1").GetComponent<TeslaEmitterBehaviour>().Activate();

            }

        }
    }
}
