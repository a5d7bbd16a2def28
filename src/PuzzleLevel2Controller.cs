/*
 * Drives three rotating gates from three trap buttons and disintegrates the player on leaving any
 * region. Btn1 sets Gate1's RotationBehaviour speed to -125. Btn2 sets Gate1 and Gate2 to 125.
 * Btn3 sets Gate2 and Gate3 to -125 and turns off DeathCircle1. Each handler only assigns speeds,
 * so the last button pressed decides the direction of Gate1 and Gate2.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

public class PuzzleLevel2Controller : LevelController
{
    protected override void Initialize()
    {
        base.Initialize();

        var btn = GameObject.Find("Btn1").GetComponent<TrapButtonBehaviour>();
        btn.TrapButtonActivated += OnTrapBtn1;

        btn = GameObject.Find("Btn2").GetComponent<TrapButtonBehaviour>();
        btn.TrapButtonActivated += OnTrapBtn2;

        btn = GameObject.Find("Btn3").GetComponent<TrapButtonBehaviour>();
        btn.TrapButtonActivated += OnTrapBtn3;
    }

    private void OnTrapBtn1(bool isActivated, TrapButtonBehaviour sender)
    {
        GameObject.Find("Gate1").GetComponent<RotationBehaviour>().Speed = -125;
    }

    private void OnTrapBtn2(bool isActivated, TrapButtonBehaviour sender)
    {
        GameObject.Find("Gate1").GetComponent<RotationBehaviour>().Speed = 125;
        GameObject.Find("Gate2").GetComponent<RotationBehaviour>().Speed = 125;
    }

    private void OnTrapBtn3(bool isActivated, TrapButtonBehaviour sender)
    {
        GameObject.Find("Gate3").GetComponent<RotationBehaviour>().Speed = -125;
        GameObject.Find("Gate2").GetComponent<RotationBehaviour>().Speed = -125;
        GameObject.Find("DeathCircle1").GetComponent<DeathCircleBehaviour>().TurnOff();
    }

    /// <summary>
    /// No region name is checked: exiting any region calls Disintigrate on the player after the
    /// base handling.
    /// </summary>
    public override void HandleRegionExit(string regionName, GameObject obj)
    {
        base.HandleRegionExit(regionName, obj);
        PlayerBehaviour.Player.Disintigrate();
    }
}
