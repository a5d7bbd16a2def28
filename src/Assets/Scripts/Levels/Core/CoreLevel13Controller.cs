/*
 * Reacts only to region entry: one named region starts the DeathCircleBehaviour on DeathCircle1,
 * and every other region name is ignored.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Core
{
    public class CoreLevel13Controller : LevelController
    {
        public override void HandleRegionEnter(string regionName, GameObject obj)
        {
            // Entering the region turns on DeathCircle1.
            if (regionName == "ActivateDeathCircle1")
            {
                GameObject.Find("DeathCircle1").GetComponent<DeathCircleBehaviour>().IsActive = true;
            }
        }
    }
}
