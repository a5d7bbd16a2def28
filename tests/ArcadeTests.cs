/*
 * Plays arcade runs, started from the menu or a loaded Arcade scene, by placing the player by hand
 * and touching gears and the death saw through Traps, then checks the saved best height and gears,
 * the return to the menu and the awards shown.
 */
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Behaviours;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ArcadeTests : GameTest
    {
        [Fact]
        public void RunEndsAtDeathKeepingTheBestHeightAndGearsAndTheMenuAwardsIt()
        {
            SaveData.AddGears(5);
            StartMenu();
            Click("Btn_Arcade");
            Engine.Wait(0.6f);
            Engine.Frame();
            var player = PlayerBehaviour.Player.transform;
            var saw = GameObject.Find("DeathSaw").transform;
            var sawStart = saw.position.y;

            // The run keeps its peak, 250, though the player ends at 100; over those two seconds
            // the saw climbs 3.
            player.position = new Vector3(2, 250, 0);
            Traps.Touch("Gear1");
            Traps.Touch("Gear2");
            Engine.Wait(1);
            player.position = new Vector3(2, 100, 0);
            Engine.Wait(1);
            Assert.Equal(sawStart + 3, saw.position.y, 2);
            Assert.Equal(250, CompletedLevelData.Instance.Height);

            Traps.Touch("DeathSaw");
            Engine.Wait(1.2f);

            Assert.Equal(250, SaveData.GetArcadeHeight());
            // The 5 saved gears plus the 2 touched.
            Assert.Equal(7, SaveData.GetCurrentGears());
            Assert.Equal("Menu", Application.loadedLevelName);
            Assert.Contains("Label: Arcade Begginer", Engine.GuiLines);
            Assert.True(SaveData.IsAchievementCollected(Achievement.FirsBlood));
        }

        [Fact]
        public void AShorterRunKeepsTheEarlierBestHeight()
        {
            SaveData.SetArcadeHeight(300);
            LoadScene("Arcade", World.Arcade);

            PlayerBehaviour.Player.transform.position = new Vector3(0, 120, 0);
            Engine.Frame();
            Traps.Touch("DeathSaw");

            // A run reaching 120 leaves the saved 300 in place.
            Assert.Equal(300, SaveData.GetArcadeHeight());
        }

        [Fact]
        public void LogViewerDrawsWhatTheGameLogged()
        {
            StartMenu();
            // Calling the ad handler directly logs a line, which the log viewer then draws.
            AdsBanner.Instance.HandleAdOpened(null, null);
            Engine.Frame();

            Assert.Contains("Label: HandleAdOpened event received", Engine.GuiLines);
        }
    }
}
