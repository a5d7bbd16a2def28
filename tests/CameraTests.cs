/*
 * Loads a level, through Traps.Level or LoadScene, and drives CameraController through fades,
 * MoveTo, ZoomOverTime, Rotate and screen-size letterboxing, advancing frames with Engine.Wait.
 * Tests switch Time.timeScale to 0 to tell effects on unscaled time from those on game time, and
 * read results from the camera's Camera component, its transform and the GUI lines the engine
 * records.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Behaviours;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class CameraTests : GameTest
    {
        private static Camera View
        {
            get { return CameraController.Instance.GetComponent<Camera>(); }
        }

        /// <summary>
        /// Reads the four characters after the 21-character prefix "Texture: Fade (alpha ", such as
        /// 0.93; Single throws unless exactly one fade line was drawn.
        /// </summary>
        private static float FadeAlpha()
        {
            var line = Engine.GuiLines.Single(l => l.StartsWith("Texture: Fade (alpha "));
            return float.Parse(line.Substring(21, 4), CultureInfo.InvariantCulture);
        }

        [Fact]
        public void FadesInAtTheStartAndOutOnRequestEvenWhilePaused()
        {
            Traps.Level<LevelController>();
            var camera = CameraController.Instance;
            var events = new List<string>();
            camera.FadeInComplete += sender => events.Add("in");
            camera.FadeOutComplete += sender => events.Add("out");

            // Starts nearly opaque and is gone within half a second, firing FadeInComplete once
            // and drawing no texture after.
            Engine.Frame();
            Assert.InRange(FadeAlpha(), 0.9f, 0.97f);
            Engine.Wait(0.5f);
            Assert.Equal(new[] { "in" }, events);
            Assert.DoesNotContain(Engine.GuiLines, line => line.StartsWith("Texture"));

            // With time stopped the fade-out still runs: about 0.6 after 0.3 s, complete by 0.6 s.
            Time.timeScale = 0;
            camera.FadeOut();
            Engine.Wait(0.3f);
            Assert.InRange(FadeAlpha(), 0.55f, 0.65f);
            Engine.Wait(0.3f);
            Assert.Equal(new[] { "in", "out" }, events);
        }

        [Fact]
        public void MoveToTravelsAtItsSpeedOnUnscaledTimeAndReportsStartAndStop()
        {
            Traps.Level<LevelController>();
            var camera = CameraController.Instance;
            var events = new List<string>();
            camera.StartedMoving += (position, sender) => events.Add("start " + position);
            camera.StopedMoving += (position, sender) => events.Add("stop " + position);
            Time.timeScale = 0;

            // With time stopped the camera is halfway, at (1.5, 2), after 0.5 s and arrives by 1.1
            // s, z kept at -10; the events print the target in Vector2's one-decimal form.
            camera.MoveTo(new Vector2(3, 4), 500);
            Engine.Wait(0.5f);
            Assert.Equal(new Vector3(1.5f, 2, -10), CameraPosition);
            Assert.True(camera.IsMoving);
            Engine.Wait(0.6f);

            Assert.Equal(new Vector3(3, 4, -10), CameraPosition);
            Assert.Equal(new[] { "start (3.0, 4.0)", "stop (3.0, 4.0)" }, events);
            // Once stopped, the camera stays put when the player moves and time runs again.
            PlayerBehaviour.Player.transform.position = new Vector3(-5, 0, 0);
            Time.timeScale = 1;
            Engine.Wait(1);
            Assert.Equal(new Vector3(3, 4, -10), CameraPosition);
        }

        [Fact]
        public void ZoomAndRotationRunOnGameTime()
        {
            Traps.Level<LevelController>();
            var camera = CameraController.Instance;

            camera.ZoomOverTime(8, 1);
            Engine.Wait(0.5f);
            // The zoom holds at 6.5 while timeScale is 0, so it runs on game time; a zero-length
            // zoom called midway replaces the running one at once.
            Assert.Equal(6.5f, View.orthographicSize, 1);
            Time.timeScale = 0;
            Engine.Wait(1);
            Assert.Equal(6.5f, View.orthographicSize, 1);
            Time.timeScale = 1;
            Engine.Wait(0.6f);
            Assert.Equal(8, View.orthographicSize);
            camera.ZoomOverTime(10, 1);
            Engine.Wait(0.5f);
            camera.ZoomOverTime(4, 0);
            Engine.Wait(1);
            Assert.Equal(4, View.orthographicSize);

            camera.Rotate(90, 180);
            Engine.Wait(0.25f);
            // 45 degrees after 0.25 s and 90 by 0.55 s fit a turn of 180 degrees per second.
            Assert.InRange(camera.transform.eulerAngles.z, 43, 47);
            Engine.Wait(0.3f);
            Assert.Equal(90, camera.transform.eulerAngles.z, 3);
            camera.Rotate(0, 180);
            Engine.Wait(0.6f);
            Assert.Equal(0, camera.transform.eulerAngles.z, 3);
        }

        [Fact]
        public void FourByThreeScreensAreLetterboxedToSixteenByNineWithThePauseButtonInside()
        {
            Traps.Level<LevelController>();
            var camera = CameraController.Instance;

            // The default 1024 by 768 screen holds 16:9 at 576 pixels high, 0.75 of it, leaving
            // 0.125 above and below.
            Assert.Equal(new Rect(0, 0.125f, 1, 0.75f), View.rect);
            Assert.Equal(View.rect, GameObject.Find("BackgroundCamera").GetComponent<Camera>().rect);
            Assert.Equal(0.75f, camera.NewCameraRectHeightPercent);
            Assert.Equal(964, camera.PauseBaundX);
            Assert.Equal(627, camera.PauseBaundY);

            Engine.SetScreen(1280, 720);
            // The level is loaded again so a new controller works from the 1280 by 720 screen,
            // already 16:9 and given the full view.
            Traps.Level<LevelController>();
            Assert.Equal(new Rect(0, 0, 1, 1), View.rect);
            Assert.Equal(1205, CameraController.Instance.PauseBaundX);
            Assert.Equal(663.75f, CameraController.Instance.PauseBaundY);
        }

        [Fact]
        public void ArcadeCameraKeepsToTheMiddleAndMovesOnlyUpAndDown()
        {
            LoadScene("Arcade", World.Arcade);

            PlayerBehaviour.Player.transform.position = new Vector3(3, 12, 0);
            Engine.Wait(2);
            // The camera follows the player's height but keeps x at 0, even for a MoveTo target
            // with x 5.
            Assert.Equal(0, CameraPosition.x);
            Assert.Equal(12, CameraPosition.y, 1);

            CameraController.Instance.MoveTo(new Vector2(5, 20), 1000);
            Engine.Wait(1);
            Assert.Equal(new Vector3(0, 20, -10), CameraPosition);
        }
    }
}
