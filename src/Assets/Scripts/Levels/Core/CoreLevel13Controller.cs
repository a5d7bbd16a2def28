using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Core
{
    public class CoreLevel13Controller : LevelController
    {
        public override void HandleRegionEnter(string regionName, GameObject obj)
        {
            // Entering the region turns on DeathCircle1; the variable is a death circle despite
            // its name.
            if (regionName == "ActivateDeathCircle1")
            {
                GameObject obj2 = GameObject.Find("DeathCircle1");

                var saw = obj2.GetComponent<DeathCircleBehaviour>();
                saw.IsActive = true;
            }
        }
    }
}
