/*
 * Starts moving hazards on entry into named regions: Region1 sets IsActive on B_MovingCircle1 and
 * ActivateSaw1 sets it on B_MovingSaw1, both through MovingCircleBehaviour.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Blueprint
{
    public class BlueprintLevel6Controller : LevelController
    {


        public override void HandleRegionEnter(string regionName, GameObject obj)
        {
             // Any other region name falls through both branches and does nothing.
             if (regionName == "Region1")
            {
                GameObject.Find("B_MovingCircle1").GetComponent<MovingCircleBehaviour>().IsActive = true;

            }
             else if (regionName == "ActivateSaw1")
             {
                 GameObject.Find("B_MovingSaw1").GetComponent<MovingCircleBehaviour>().IsActive = true;

             }
        }
    }
}
