/*
 * Plays numbered levels of the host's plain level scene. Play sets the world and a zero-based
 * level as the menu would and loads the matching scene. Tests then reach the end, die or pause.
 * They check what SaveData records, the lines in Engine.GuiLines, which scene is loaded and
 * whether LevelController.CurrentLevel is a new object.
 */
using Assets.Scripts;
using Assets.Scripts.Behaviours;
using Assets.Scripts.Menu;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Playing the host's plain level: its end, the player's death and the pause popup.
    /// </summary>
    public class LevelTests : GameTest
    {
        private static void Play(World world, int level)
        {
            // The scene name uses a one-based number: Core with level 0 loads "Core_1".
            LoadScene(world + "_" + (level + 1), world, level);
        }

        [Fact]
        public void ReachingTheEndRatesTheRunAwardsItsAchievementsAndReturnsToTheMenu()
        {
            Play(World.Core, 0);
            Traps.Touch("Gear");
            Engine.Wait(2);
            // A collected gear is gone within 2 s.
            Assert.Null(GameObject.Find("Gear"));

            Traps.Touch("LevelEnd");

            // With the gear collected, the first run of this level gets rating 3, 3 gears, one
            // completed level and a time of about 2.02 s.
            Assert.Equal(3, SaveData.GetRating(World.Core, 0));
            Assert.Equal(3, SaveData.GetCurrentGears());
            Assert.Equal(1, SaveData.CompletedLevels);
            Assert.Equal(2.02f, SaveData.GetTime(World.Core, 0), 2);
            Engine.Frame();
            Assert.Contains("Label: Explorer", Engine.GuiLines);
            // Continue goes back to the menu. The menu is loaded within 0.6 s, takes input 0.6 s
            // after that, and shows the 3 gears.
            Gui("Continue");
            Engine.Wait(0.6f);
            Assert.Equal("Menu", Application.loadedLevelName);
            Engine.Wait(0.6f);
            Assert.True(InputEnabled);
            Assert.Equal("x3", Text("LabelCurrentGears"));
        }

        [Fact]
        public void OnlyABetterRunEarnsGearsAndOnlyAFasterOneKeepsItsTime()
        {
            // Previous best on this level: rating 1 in 30 s, with one level already counted as
            // completed.
            SaveData.SetRating(World.HardCore, 4, 1);
            SaveData.SetTime(World.HardCore, 4, 30);
            SaveData.CompletedLevels = 1;

            Play(World.HardCore, 4);
            Engine.Wait(20.5f);
            Traps.Touch("LevelEnd");
            // A 20.5 s run raises the rating to 2, earns one gear and keeps 20.5 as the best time.
            // It is not counted as a new completed level.
            Assert.Equal(2, SaveData.GetRating(World.HardCore, 4));
            Assert.Equal(1, SaveData.GetCurrentGears());
            Assert.Equal(20.5f, SaveData.GetTime(World.HardCore, 4), 1);
            Assert.Equal(1, SaveData.CompletedLevels);

            Play(World.HardCore, 4);
            Engine.Wait(21);
            Traps.Touch("LevelEnd");
            // A slower 21 s run changes nothing: same rating, no new gears, and 20.5 stays the
            // best time.
            Assert.Equal(2, SaveData.GetRating(World.HardCore, 4));
            Assert.Equal(1, SaveData.GetCurrentGears());
            Assert.Equal(20.5f, SaveData.GetTime(World.HardCore, 4), 1);
        }

        [Fact]
        public void MazesRateOnlyTheGear()
        {
            Play(World.Puzzle, 3);
            Traps.Touch("Gear");
            Traps.Touch("LevelEnd");

            // A maze run with the gear rates 2.
            Assert.Equal(2, SaveData.GetRating(World.Puzzle, 3));
        }

        [Fact]
        public void DyingCountsADeathAndStartsTheLevelAgain()
        {
            Play(World.Core, 5);
            var first = LevelController.CurrentLevel;

            // Touching the saw twice still counts only one death. The level restarts as a new
            // controller in the same scene.
            Traps.Touch("Saw");
            Traps.Touch("Saw");
            Engine.Wait(0.6f);

            Assert.Equal(1, GameGlobals.Deaths);
            Assert.Equal("Core_6", Application.loadedLevelName);
            Assert.NotSame(first, LevelController.CurrentLevel);
        }

        [Fact]
        public void PauseStopsTimeUntilContinueAndItsButtonsRestartOrLeave()
        {
            Play(World.Core, 0);

            Escape();
            // Escape stops time. The popup shows its Pause label, and the Pause button is hidden
            // while it is open.
            Assert.Equal(0, Time.timeScale);
            Engine.Frame();
            Assert.Contains("Label: Pause", Engine.GuiLines);
            Assert.DoesNotContain("Button: Pause", Engine.GuiLines);
            Gui("Continue");
            Assert.Equal(1, Time.timeScale);

            // The Pause button also opens the popup. Restart resumes time and, within 0.6 s, a new
            // controller replaces the old one.
            Gui("Pause");
            Assert.Equal(0, Time.timeScale);
            var first = LevelController.CurrentLevel;
            Gui("Restart");
            Assert.Equal(1, Time.timeScale);
            Engine.Wait(0.6f);
            Assert.NotSame(first, LevelController.CurrentLevel);

            // With one death recorded, leaving through Menu shows the First Blood label once the
            // menu has loaded.
            GameGlobals.Deaths = 1;
            Gui("Pause");
            Gui("Menu");
            Engine.Wait(1.2f);
            Assert.Equal("Menu", Application.loadedLevelName);
            Assert.Contains("Label: First Blood", Engine.GuiLines);
        }

        [Fact]
        public void TheCameraFollowsThePlayer()
        {
            Play(World.Core, 0);

            PlayerBehaviour.Player.transform.position = new Vector3(4, 2, 0);
            // Within 2 s, the camera settles on the player's new position to one decimal.
            Engine.Wait(2);

            Assert.Equal(4, CameraPosition.x, 1);
            Assert.Equal(2, CameraPosition.y, 1);
        }
    }
}
