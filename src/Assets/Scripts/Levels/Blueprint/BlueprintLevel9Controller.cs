/*
 * Entering the region named DeathRegion kills the player through the static
 * PlayerBehaviour.Player; other regions are ignored.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;
using Assets.Scripts.Common;

namespace Assets.Scripts.Levels.Blueprint
{
    public class BlueprintLevel9Controller : LevelController
    {
        public override void HandleRegionEnter(string regionName, GameObject obj)
            {
                if (regionName == "DeathRegion")
                {

                    PlayerBehaviour.Player.Die();
                }
            }
    }
}
