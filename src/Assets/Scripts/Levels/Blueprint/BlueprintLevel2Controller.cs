/*
 * Wires three trap buttons to three Tesla emitters by index when the level initializes:
 * B_TrapButton0 deactivates Tesla_0, B_TrapButton1 deactivates Tesla_1 and B_TrapButton2
 * deactivates Tesla_2.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

namespace Assets.Scripts.Levels.Blueprint
{
    public class BlueprintLevel2Controller : LevelController
    {
        protected override void Initialize()
        {
            base.Initialize();

            // Each handler ignores both of its arguments and finds its emitter by object name
            // alone.
            TrapButtonBehaviour.AddOnClicked("B_TrapButton0", (b, behaviour) =>
            {
                TeslaEmitterBehaviour.Deactivate("Tesla_0");
            });

            TrapButtonBehaviour.AddOnClicked("B_TrapButton1", (b, behaviour) =>
            {
                TeslaEmitterBehaviour.Deactivate("Tesla_1");
            });

            TrapButtonBehaviour.AddOnClicked("B_TrapButton2", (b, behaviour) =>
            {
                TeslaEmitterBehaviour.Deactivate("Tesla_2");
            });
        }
    }
}
