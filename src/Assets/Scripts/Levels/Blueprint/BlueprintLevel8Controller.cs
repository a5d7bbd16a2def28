/*
 * At initialization two trap buttons are registered: B_TrapButton0 deactivates Tesla_0 and
 * activates spike shooters 0 and 1, while B_TrapButton1 deactivates Tesla_1 and activates shooter
 * 2. Entering DeathRegion kills the player through the static PlayerBehaviour.Player.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;
using Assets.Scripts.Common;

namespace Assets.Scripts.Levels.Blueprint
{
    public class BlueprintLevel8Controller : LevelController
    {
        protected override void Initialize()
        {
            base.Initialize();

          // Within each handler the emitter is deactivated before its shooters are activated.
          TrapButtonBehaviour.AddOnClicked("B_TrapButton0", (b, behaviour) =>
            {
                TeslaEmitterBehaviour.Deactivate("Tesla_0");
                SpikeShooterBehaviour.Activate("B_SpikeShooter_0");
                SpikeShooterBehaviour.Activate("B_SpikeShooter_1");
            }
           );

            TrapButtonBehaviour.AddOnClicked("B_TrapButton1", (b, behaviour) =>
            {
                TeslaEmitterBehaviour.Deactivate("Tesla_1");
                SpikeShooterBehaviour.Activate("B_SpikeShooter_2");
            }
           );
        }
         public override void HandleRegionEnter(string regionName, GameObject obj)
         {
             if (regionName == "DeathRegion")
             {

                 PlayerBehaviour.Player.Die();
             }
         }


    }
}
