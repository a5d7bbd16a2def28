/*
 * Builds a level controller on a scene that holds only the objects its script looks up, then fires
 * one trigger and checks which traps start. Level hands Traps.Level a build action that makes
 * every known button, the named traps plus FirstSaw and IntroCircle, and at most one region.
 * Traps.Touch delivers a contact to a named object; releases and leaving a region name
 * OnTriggerExit2D. Engine.Wait advances game time for delayed effects. IsActive reads a
 * MovingCircleBehaviour or else a DeathCircleBehaviour, so any trap checked with it must carry one
 * of the two.
 */
using System;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Behaviours;
using Assets.Scripts.Common;
using Assets.Scripts.Levels.Blueprint;
using Assets.Scripts.Levels.Core;
using Assets.Scripts.Levels.Hardcore;
using Assets.Scripts.Levels.Puzzle;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each level script in a level holding the named objects it looks up: every button any script
    /// finds, the traps named, and the region named.
    /// </summary>
    public class LevelScriptTests : GameTest
    {
        /// <summary>
        /// One list serves every controller type, so a script that looks up a new button needs its
        /// name added here.
        /// </summary>
        private static readonly string[] Buttons =
        {
            "Button1", "TrapButton1", "TrapButton2", "TrapButton3", "TrapButton4", "Btn1", "Btn2", "Btn3", "Btn4", "Btn5", "Btn6",
            "Valve1", "Valve2", "Valve3", "Valve4", "BtnSawControl", "BtnInitCircleControl", "BtnActivateCircle1", "BtnActivateCircle2",
            "BtnEndCircleUp", "BtnEndSawMove", "BtnCirclesDown", "BtnGravityControl", "BtnRotate", "BtnRotate2", "btnOpenGate", "BtnCircle",
            "B_TrapButton0", "B_TrapButton1", "B_TrapButton2"
        };

        /// <summary>
        /// Region may be null, as it is for triggers that are buttons. Traps are named by the
        /// caller, and their names choose what kind of object is built.
        /// </summary>
        private static LevelController Level(Type level, string region, params string[] traps)
        {
            Action build = () =>
            {
                foreach (var button in Buttons)
                    Traps.Trigger<TrapButtonBehaviour>(button);
                // Union adds FirstSaw and IntroCircle to every level and drops duplicates, so a
                // row that names FirstSaw itself (puzzle one's BtnSawControl) still builds it only
                // once.
                foreach (var trap in traps.Union(new[] { "FirstSaw", "IntroCircle" }))
                {
                    // Kind by name: a DeathCircle prefix builds a death circle and a Tesla prefix
                    // an emitter. A Seeker prefix makes an object through Scenes.Make(name, 30,
                    // 30) with a FollowBehaviour that is not active. Any name containing
                    // SpikeShooter, such as B_SpikeShooter_0, builds a shooter. Everything else,
                    // such as Saw1, Gate1 or MovingCircle1, goes to Traps.Circle.
                    if (trap.StartsWith("DeathCircle"))
                        Traps.DeathCircle(trap);
                    else if (trap.StartsWith("Tesla"))
                        Traps.Tesla(trap);
                    else if (trap.StartsWith("Seeker"))
                        Scenes.Make(trap, 30, 30).AddComponent<FollowBehaviour>().IsActive = false;
                    else if (trap.Contains("SpikeShooter"))
                        Traps.SpikeShooter(trap);
                    else
                        Traps.Circle(trap);
                }
                if (region != null)
                    Traps.Trigger<RegionBehaviour>(region);
            };
            // Traps.Level is generic in the controller type, but the type here arrives as a
            // runtime Type from InlineData. So the method is closed with MakeGenericMethod,
            // invoked by reflection, and its result is cast back to LevelController.
            return (LevelController)typeof(Traps).GetMethod("Level").MakeGenericMethod(level).Invoke(null, new object[] { build });
        }

        private static bool IsActive(string name)
        {
            var go = GameObject.Find(name);
            var circle = go.GetComponent<MovingCircleBehaviour>();
            // If the object has no MovingCircleBehaviour, it is read as a death circle. An object
            // with neither component ends in a NullReferenceException.
            return circle != null ? circle.IsActive : go.GetComponent<DeathCircleBehaviour>().IsActive;
        }

        /// <summary>
        /// A release also sends OnTriggerExit2D, for scripts that act when the button is let go,
        /// such as BtnEndCircleUp in puzzle one and Btn2 in puzzle four.
        /// </summary>
        private static void Press(string button, bool release = false)
        {
            Traps.Touch(button);
            if (release)
                Traps.Touch(button, "OnTriggerExit2D");
        }

        /// <summary>
        /// Each row gives a controller type, a trigger ("enter Region", "press Button" or "release
        /// Button") and the space-separated traps it must start.
        /// </summary>
        [Theory]
        [InlineData(typeof(CoreLevel9Controller), "enter ActivateSaw_1_2", "Saw1 Saw2")]
        [InlineData(typeof(CoreLevel11Controller), "enter ActivateSaw1", "Saw1")]
        [InlineData(typeof(CoreLevel11Controller), "enter ActivateSaw2", "Saw2")]
        [InlineData(typeof(CoreLevel11Controller), "enter ActivateSaw3", "Saw3")]
        [InlineData(typeof(CoreLevel13Controller), "enter ActivateDeathCircle1", "DeathCircle1")]
        [InlineData(typeof(CoreLevel14Controller), "enter ActivateSaw1", "Saw1")]
        [InlineData(typeof(HardcoreLevel9Controller), "enter Region1", "MovingSaw1 MovingSaw2")]
        [InlineData(typeof(HardcoreLevel9Controller), "enter Region2", "MovingSaw3 MovingSaw4")]
        [InlineData(typeof(HardcoreLevel13Controller), "enter Region1", "DeathCircle1")]
        [InlineData(typeof(HardcoreLevel13Controller), "press Button1", "Saw1 Saw2")]
        [InlineData(typeof(HardcoreLevel16Controller), "enter ActivateMovingCircle1", "MovingCircle1")]
        [InlineData(typeof(HardcoreLevel16Controller), "enter ActivateMovingcircles_2_3", "MovingCircle2 MovingCircle3")]
        [InlineData(typeof(HardcoreLevel18Controller), "enter ActivateSaw_1_2", "Saw1 Saw2")]
        [InlineData(typeof(HardcoreLevel19Controller), "press Button1", "Saw1")]
        [InlineData(typeof(BlueprintLevel6Controller), "enter Region1", "B_MovingCircle1")]
        [InlineData(typeof(BlueprintLevel6Controller), "enter ActivateSaw1", "B_MovingSaw1")]
        [InlineData(typeof(PuzzleLevel1Controller), "press BtnSawControl", "FirstSaw")]
        [InlineData(typeof(PuzzleLevel1Controller), "press BtnActivateCircle1", "MovingCircle1")]
        [InlineData(typeof(PuzzleLevel1Controller), "press BtnActivateCircle2", "MovingCircle2")]
        [InlineData(typeof(PuzzleLevel1Controller), "release BtnEndCircleUp", "EndCircle")]
        [InlineData(typeof(PuzzleLevel1Controller), "press BtnEndSawMove", "MovingSaw")]
        [InlineData(typeof(PuzzleLevel4Controller), "press Btn1", "MovingSaw1")]
        [InlineData(typeof(PuzzleLevel4Controller), "release Btn2", "MovingCircle1")]
        [InlineData(typeof(PuzzleLevel4Controller), "press Valve1", "Gate1 Gate2")]
        [InlineData(typeof(PuzzleLevel4Controller), "press Valve2", "Gate2 Gate3")]
        [InlineData(typeof(PuzzleLevel4Controller), "press Valve3", "Gate1 Gate4")]
        [InlineData(typeof(PuzzleLevel4Controller), "press Valve4", "Gate2")]
        [InlineData(typeof(PuzzleLevel4Controller), "press Btn3", "MovingCircle2")]
        [InlineData(typeof(PuzzleLevel4Controller), "press Btn4", "MovingCircle3")]
        [InlineData(typeof(PuzzleLevel4Controller), "press Btn5", "GearCircle1")]
        [InlineData(typeof(PuzzleLevel4Controller), "press Btn6", "GearCircle1")]
        [InlineData(typeof(PuzzleLevel7Controller), "enter Gate1Region", "GateSaw1 GateSaw2")]
        [InlineData(typeof(PuzzleLevel7Controller), "enter Gate1Switch", "Gate1Circle")]
        [InlineData(typeof(PuzzleLevel7Controller), "enter Gate2Switch", "Gate2Circle")]
        [InlineData(typeof(PuzzleLevel7Controller), "enter Gate2Region", "Gate2Saw")]
        [InlineData(typeof(PuzzleLevel7Controller), "enter Gate3Switch", "Gate3Circle")]
        [InlineData(typeof(PuzzleLevel7Controller), "enter Gate3Region", "Gate3Saw1 Gate3Saw2 Gate3Saw3 Gate3Saw4 Gate3Saw5 Gate3Saw6")]
        [InlineData(typeof(PuzzleLevel7Controller), "enter Gate4Switch", "Gate4Circle")]
        [InlineData(typeof(PuzzleLevel7Controller), "enter Gate4Region", "Gate4Saw1 Gate4Saw2 Gate4Saw3 Gate4Saw4 Gate4Saw5 Gate4Saw6")]
        [InlineData(typeof(PuzzleLevel7Controller), "enter IntroRegion", "MovingCircle1")]
        [InlineData(typeof(PuzzleLevel9Controller), "press TrapButton1", "MovingSaw1 MovingSaw2")]
        [InlineData(typeof(PuzzleLevel9Controller), "press TrapButton2", "MovingSaw3 MovingSaw4")]
        [InlineData(typeof(PuzzleLevel9Controller), "press TrapButton3", "MovingSaw5 MovingSaw6")]
        [InlineData(typeof(PuzzleLevel10Controller), "enter Region1", "DeathCircle1")]
        [InlineData(typeof(PuzzleLevel10Controller), "enter Region4", "MovingSaw5")]
        [InlineData(typeof(PuzzleLevel10Controller), "enter Region5", "DeathCircle3")]
        [InlineData(typeof(PuzzleLevel10Controller), "enter Region7", "MovingSaw7 MovingSaw8 MovingSaw9 MovingSaw10")]
        [InlineData(typeof(PuzzleLevel10Controller), "enter Region8", "MovingCircle5 MovingSaw11 MovingSaw18 MovingSaw19")]
        [InlineData(typeof(PuzzleLevel10Controller), "enter Region9", "MovingCircle2 MovingSaw12 MovingSaw13")]
        [InlineData(typeof(PuzzleLevel10Controller), "enter Region10", "DeathCircle4 DeathCircle5 DeathCircle6 DeathCircle7")]
        [InlineData(typeof(PuzzleLevel10Controller), "enter Region12", "MovingSaw20")]
        [InlineData(typeof(PuzzleLevel10Controller), "press TrapButton2", "MovingSaw3 MovingSaw4")]
        public void TriggerStartsItsTraps(Type level, string trigger, string traps)
        {
            // "enter ActivateSaw_1_2" splits into the verb "enter" and the object name. "Saw1
            // Saw2" splits into the traps to check.
            var parts = trigger.Split(' ');
            var names = traps.Split(' ');
            // The region is built only for "enter" rows. A Bystander trap is added to every level
            // so the last assertion shows that the trigger starts only the named traps, not every
            // trap in the scene.
            Level(level, parts[0] == "enter" ? parts[1] : null, names.Concat(new[] { "Bystander" }).ToArray());
            // Every named trap starts inactive, so any trap found running afterwards was started
            // by the trigger. IsActive serves as the predicate.
            Assert.DoesNotContain(names, IsActive);

            if (parts[0] == "enter")
                Traps.Touch(parts[1]);
            else
                Press(parts[1], parts[0] == "release");

            Assert.All(names, name => Assert.True(IsActive(name), name));
            // The trigger must leave the extra trap alone.
            Assert.False(IsActive("Bystander"));
        }

        [Fact]
        public void MazeRegionsFireOnceButPuzzleTenRegionThreeStaysOn()
        {
            // A maze region that has fired switches its own Active off, so it fires only once.
            Level(typeof(PuzzleLevel7Controller), "Gate1Switch", "Gate1Circle");
            Traps.Touch("Gate1Switch");
            Assert.False(GameObject.Find("Gate1Switch").GetComponent<RegionBehaviour>().Active);

            // A second Level call in the same test builds a new level. Region3 keeps Active true
            // after starting DeathCircle2.
            Level(typeof(PuzzleLevel10Controller), "Region3", "DeathCircle2");
            Traps.Touch("Region3");
            Assert.True(IsActive("DeathCircle2"));
            Assert.True(GameObject.Find("Region3").GetComponent<RegionBehaviour>().Active);
        }

        [Fact]
        public void PuzzleOneIntroCircleGoesDownThenUpOnePressAtATime()
        {
            // No region and no extra traps; IntroCircle comes from the default pair that Level
            // always adds.
            Level(typeof(PuzzleLevel1Controller), null);
            var intro = GameObject.Find("IntroCircle").GetComponent<MovingCircleBehaviour>();

            // The first press and release sends IntroCircle down to (20, -2).
            Press("BtnInitCircleControl", true);
            Assert.Equal(Direction.Bottom, intro.Direction);
            Assert.Equal(new Vector2(20, -2), intro.Destination);
            // A second press straight after has no effect: the circle is still heading down.
            Press("BtnInitCircleControl", true);
            Assert.Equal(Direction.Bottom, intro.Direction);

            // After 2.2 s, a press turns the circle back up to (20, 0) and it stays active.
            Engine.Wait(2.2f);
            Press("BtnInitCircleControl", true);
            Assert.Equal(Direction.Top, intro.Direction);
            Assert.Equal(new Vector2(20, 0), intro.Destination);
            Assert.True(intro.IsActive);
        }

        [Fact]
        public void PuzzleTwoButtonsTurnTheGatesAndLeavingARegionKills()
        {
            Level(typeof(PuzzleLevel2Controller), "Region1", "DeathCircle1");
            // The gates are plain colliders given a RotationBehaviour here, whose Speed the
            // buttons set.
            foreach (var gate in new[] { "Gate1", "Gate2", "Gate3" })
                Traps.Collider(gate).AddComponent<RotationBehaviour>();
            Func<string, float> speed = gate => GameObject.Find(gate).GetComponent<RotationBehaviour>().Speed;

            // Btn1 turns Gate1 at -125. Btn2 sets Gate1 and Gate2 to +125. Btn3 sets Gate2 and
            // Gate3 to -125. None of them starts DeathCircle1.
            Press("Btn1");
            Assert.Equal(-125, speed("Gate1"));
            Press("Btn2");
            Assert.Equal(new[] { 125f, 125f }, new[] { speed("Gate1"), speed("Gate2") });
            Press("Btn3");
            Assert.Equal(new[] { -125f, -125f }, new[] { speed("Gate2"), speed("Gate3") });
            Assert.False(IsActive("DeathCircle1"));

            // Leaving Region1 counts one death and hides the player's renderer.
            Traps.Touch("Region1", "OnTriggerExit2D");
            Assert.Equal(1, GameGlobals.Deaths);
            Assert.False(PlayerBehaviour.Player.GetComponent<Renderer>().enabled);
        }

        [Fact]
        public void PuzzleThreeButtonsMoveTheCirclesAndLightenGravityWhileHeld()
        {
            Level(typeof(PuzzleLevel3Controller), null, "MovingCircle1", "MovingCircle2", "MovingCircle3");
            var player = PlayerBehaviour.Player;

            Press("BtnCirclesDown");
            Assert.True(IsActive("MovingCircle3"));

            // While BtnGravityControl is held, the player's default gravity scale is 0.5. Letting
            // it go restores 1 on both the default and the body.
            Press("BtnGravityControl");
            Assert.Equal(0.5f, player.DefaultGravityScale);
            // Touching and leaving the ground is needed before the 0.5 also shows on the
            // Rigidbody2D.
            Traps.Touch("Ground", "OnCollisionEnter2D");
            Traps.Touch("Ground", "OnCollisionExit2D");
            Assert.Equal(0.5f, player.GetComponent<Rigidbody2D>().gravityScale);
            Traps.Touch("BtnGravityControl", "OnTriggerExit2D");
            Assert.Equal(1, player.DefaultGravityScale);
            Assert.Equal(1, player.GetComponent<Rigidbody2D>().gravityScale);
        }

        [Fact]
        public void PuzzleFourRegionsZoomTheCameraOnce()
        {
            // Region1 zooms the camera to orthographic size 9 within 1.1 s and turns itself off,
            // so the zoom happens once.
            Level(typeof(PuzzleLevel4Controller), "Region1");
            Traps.Touch("Region1");
            Engine.Wait(1.1f);

            Assert.Equal(9, CameraController.Instance.GetComponent<Camera>().orthographicSize);
            Assert.False(GameObject.Find("Region1").GetComponent<RegionBehaviour>().Active);
        }

        [Fact]
        public void PuzzleFiveFlipsGravityWhileEitherRotateButtonIsHeldAndOpensTheGate()
        {
            Level(typeof(PuzzleLevel5Controller), null, "Gate", "DeathCircle1", "DeathCircle2");
            var player = PlayerBehaviour.Player;
            var body = player.GetComponent<Rigidbody2D>();
            // The player touches and leaves the ground first, as in puzzle three, so the scale
            // changes reach the body.
            Traps.Touch("Ground", "OnCollisionEnter2D");
            Traps.Touch("Ground", "OnCollisionExit2D");

            // With both rotate buttons held, gravity is -1. Releasing BtnRotate keeps -1 because
            // BtnRotate2 is still held, and the camera turns to 180 degrees within 0.5 s.
            // Releasing the second button restores 1 and the camera returns to 0 degrees.
            Press("BtnRotate");
            Press("BtnRotate2");
            Assert.Equal(-1, body.gravityScale);
            Assert.Equal(-1, player.DefaultGravityScale);
            Traps.Touch("BtnRotate", "OnTriggerExit2D");
            Assert.Equal(-1, player.DefaultGravityScale);
            Engine.Wait(0.5f);
            Assert.Equal(180, CameraController.Instance.transform.eulerAngles.z, 1);
            Traps.Touch("BtnRotate2", "OnTriggerExit2D");
            Assert.Equal(1, body.gravityScale);
            Engine.Wait(0.5f);
            Assert.Equal(0, CameraController.Instance.transform.eulerAngles.z, 1);

            // btnOpenGate starts the Gate but neither death circle.
            Press("btnOpenGate");
            Assert.True(IsActive("Gate"));
            Assert.False(IsActive("DeathCircle1"));
            Assert.False(IsActive("DeathCircle2"));
        }

        [Fact]
        public void PuzzleEightGravityButtonTurnsAGroundedPlayersJump()
        {
            Level(typeof(PuzzleLevel8Controller), "Region1", "MovingCircle1");
            var body = PlayerBehaviour.Player.GetComponent<Rigidbody2D>();
            // With the player grounded and gravity flipped by Btn1, the Jump button on the next
            // frame sets the vertical velocity to -10.
            Traps.Touch("Ground", "OnCollisionEnter2D");

            Press("Btn1");
            Engine.PressButton("Jump");
            Engine.Frame();

            Assert.Equal(-1, body.gravityScale);
            Assert.Equal(-10, body.velocity.y);
        }

        [Fact]
        public void PuzzleEightTurnsGravityAndPutsItBackWhenLeaving()
        {
            Level(typeof(PuzzleLevel8Controller), "Region1", "MovingCircle1");
            var player = PlayerBehaviour.Player;

            // Btn1 sets -1 and Btn2 puts it back to 1. BtnCircle starts MovingCircle1. Btn3 turns
            // world gravity to (-9.8, 0), and within 1 s the camera reaches 270 degrees.
            Press("Btn1");
            Assert.Equal(-1, player.DefaultGravityScale);
            Press("Btn2");
            Assert.Equal(1, player.DefaultGravityScale);
            Press("BtnCircle");
            Assert.True(IsActive("MovingCircle1"));
            Press("Btn3");
            Assert.Equal(new Vector2(-9.8f, 0), Physics2D.gravity);
            Engine.Wait(1);
            Assert.Equal(270, CameraController.Instance.transform.eulerAngles.z, 1);

            // A Crate leaving Region1 counts no death; only the player leaving does. By 0.6 s
            // later, both the 2D and the 3D gravity are back to (0, -9.81).
            Engine.Contact(Traps.Collider("Crate"), GameObject.Find("Region1"), "OnTriggerExit2D");
            Assert.Equal(0, GameGlobals.Deaths);
            Traps.Touch("Region1", "OnTriggerExit2D");
            Assert.Equal(1, GameGlobals.Deaths);
            Engine.Wait(0.6f);
            Assert.Equal(new Vector2(0, -9.81f), Physics2D.gravity);
            Assert.Equal(new Vector3(0, -9.81f, 0), Physics.gravity);
        }

        [Fact]
        public void PuzzleTenTimersStartSawsAndSeekersAfterTheirDelays()
        {
            Level(typeof(PuzzleLevel10Controller), "Region2", "MovingSaw1", "MovingSaw2", "MovingSaw6", "MovingSaw15",
                "Seeker1", "Seeker2", "Seeker3", "Seeker4", "Seeker5", "Seeker6");
            // Level builds a single region, so Region6 is added here.
            Traps.Trigger<RegionBehaviour>("Region6");

            // Region2 starts MovingSaw1 and MovingSaw2 after a delay between 1.9 s and 2.1 s.
            Traps.Touch("Region2");
            Engine.Wait(1.9f);
            Assert.False(IsActive("MovingSaw1"));
            Engine.Wait(0.2f);
            Assert.True(IsActive("MovingSaw1") && IsActive("MovingSaw2"));

            // Region6 starts MovingSaw6 at once. Within 1.3 s Seeker3 is following, while Seeker4
            // is not yet.
            Traps.Touch("Region6");
            Assert.True(IsActive("MovingSaw6"));
            Engine.Wait(1.3f);
            Assert.True(GameObject.Find("Seeker3").GetComponent<FollowBehaviour>().IsFollowing);
            Assert.False(GameObject.Find("Seeker4").GetComponent<FollowBehaviour>().IsFollowing);

            // TrapButton4 starts MovingSaw15 at once. By 1.3 s the camera size is 8 and Seeker6 is
            // following.
            Press("TrapButton4");
            Assert.True(IsActive("MovingSaw15"));
            Engine.Wait(1.3f);
            Assert.Equal(8, CameraController.Instance.GetComponent<Camera>().orthographicSize);
            Assert.True(GameObject.Find("Seeker6").GetComponent<FollowBehaviour>().IsFollowing);
        }

        [Fact]
        public void PuzzleTenChainsSawsOnArrivals()
        {
            Level(typeof(PuzzleLevel10Controller), "Region11", "MovingCircle1", "MovingCircle3", "MovingCircle4",
                "MovingSaw3", "MovingSaw4", "MovingSaw14", "MovingSaw16", "MovingSaw17");
            // MovingSaw3 is made cyclic first, so the test can show that TrapButton1 clears it.
            GameObject.Find("MovingSaw3").GetComponent<MovingCircleBehaviour>().IsCyclic = true;
            Func<string, MovingCircleBehaviour> circle = name => GameObject.Find(name).GetComponent<MovingCircleBehaviour>();

            Press("TrapButton1");
            Assert.True(IsActive("MovingCircle1"));
            Assert.False(circle("MovingSaw3").IsCyclic);

            // TrapButton3 gets MovingSaw14 going within 2.1 s. Another 2.1 s later it is moving
            // Left and is cyclic.
            Press("TrapButton3");
            Engine.Wait(2.1f);
            Assert.True(IsActive("MovingSaw14"));
            Engine.Wait(2.1f);
            Assert.Equal(Direction.Left, circle("MovingSaw14").Direction);
            Assert.True(circle("MovingSaw14").IsCyclic);

            // Region11 starts MovingSaw16 and MovingCircle4 at once. About 2.1 s later MovingSaw17
            // is active, heading Top over a distance of 5.
            Traps.Touch("Region11");
            Assert.True(IsActive("MovingSaw16") && IsActive("MovingCircle4"));
            Engine.Wait(2.1f);
            Assert.Equal(Direction.Top, circle("MovingSaw17").Direction);
            Assert.Equal(5, circle("MovingSaw17").Distance);
            Assert.True(circle("MovingSaw17").IsActive);
        }

        [Fact]
        public void HardcoreFifteenZoomsOutInItsRegion()
        {
            Level(typeof(HardcoreLevel15Controller), "Region1");
            Traps.Touch("Region1");
            Engine.Wait(1);
            // The camera reaches size 7.5 after 1 s (to one decimal) and 10 after 2.1 s.
            Assert.Equal(7.5f, CameraController.Instance.GetComponent<Camera>().orthographicSize, 1);
            Engine.Wait(1.1f);
            Assert.Equal(10, CameraController.Instance.GetComponent<Camera>().orthographicSize);
        }

        [Fact]
        public void BlueprintButtonsSwitchTeslasAndShootersAndDeathRegionsKill()
        {
            // In Blueprint level 2, B_TrapButton2 removes Tesla_2's Arc child and leaves Tesla_1's
            // in place.
            Level(typeof(BlueprintLevel2Controller), null, "Tesla_0", "Tesla_1", "Tesla_2");
            Press("B_TrapButton2");
            Assert.Null(GameObject.Find("Tesla_2").GetChildObject("Arc"));
            Assert.NotNull(GameObject.Find("Tesla_1").GetChildObject("Arc"));

            // Tesla1 is switched off first so the test can show that Region1 brings its Arc back.
            Level(typeof(BlueprintLevel7Controller), "Region1", "Tesla1");
            TeslaEmitterBehaviour.Deactivate("Tesla1");
            Traps.Touch("Region1");
            Assert.NotNull(GameObject.Find("Tesla1").GetChildObject("Arc"));

            Level(typeof(BlueprintLevel8Controller), "DeathRegion", "Tesla_0", "Tesla_1", "B_SpikeShooter_0", "B_SpikeShooter_1", "B_SpikeShooter_2");
            // B_TrapButton0 switches off Tesla_0, starts shooter 1 and leaves shooter 2 off.
            // B_TrapButton1 then switches off Tesla_1 and starts shooter 2.
            Press("B_TrapButton0");
            Assert.Null(GameObject.Find("Tesla_0").GetChildObject("Arc"));
            Assert.True(GameObject.Find("B_SpikeShooter_1").GetComponent<SpikeShooterBehaviour>().IsActive);
            Assert.False(GameObject.Find("B_SpikeShooter_2").GetComponent<SpikeShooterBehaviour>().IsActive);
            Press("B_TrapButton1");
            Assert.Null(GameObject.Find("Tesla_1").GetChildObject("Arc"));
            Assert.True(GameObject.Find("B_SpikeShooter_2").GetComponent<SpikeShooterBehaviour>().IsActive);
            Traps.Touch("DeathRegion");
            Assert.Equal(1, GameGlobals.Deaths);

            // Deaths are reset only in the constructor, so this second level's death brings the
            // count to 2.
            Level(typeof(BlueprintLevel9Controller), "DeathRegion");
            Traps.Touch("DeathRegion");
            Assert.Equal(2, GameGlobals.Deaths);
        }
    }
}
