/*
 * Checks the achievements screen in the menu and the popups for achievements earned in a level.
 * The first test marks one achievement as collected before the menu starts. It then checks that
 * the button alpha tells collected apart from uncollected, and that clicking a button fills the
 * shared canvas and disables input until Close. The second test saves level-completion data before
 * the menu starts. It then checks that the menu shows one popup per Continue, keeps input off
 * until the last one, and clears that data afterwards.
 */
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Behaviours;
using Assets.Scripts.Behaviours.UI;
using Assets.Scripts.Menu;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuAchievementsTests : GameTest
    {
        [Fact]
        public void ScreenDimsUncollectedAchievementsAndShowsEachOnTheCanvas()
        {
            // Collected before StartMenu, so the screen is built with Explorer already earned.
            // FirsBlood is left uncollected for contrast.
            SaveData.AchievementCollected(Achievement.Explorer);
            StartMenu();
            Click("Btn_Achievements");
            Engine.Frame();
            Settle();

            var buttons = Object.FindObjectsOfType<AchievementButtonBehaviour>();
            Assert.Equal(18, buttons.Length);
            var explorer = buttons.Single(b => b.Achievement == Achievement.Explorer);
            var firstBlood = buttons.Single(b => b.Achievement == Achievement.FirsBlood);
            Assert.Equal(1f, explorer.GetComponent<SpriteRenderer>().color.a);
            // Collected buttons draw at alpha 1 and uncollected ones at 0.5.
            Assert.Equal(0.5f, firstBlood.GetComponent<SpriteRenderer>().color.a);

            // The canvas shows an uncollected achievement with its Panel active, and a collected
            // one such as Explorer with the Panel inactive.
            Engine.Send(firstBlood.gameObject, "OnMouseDown");
            var canvas = MainMenuController.InstanceMainMenu.AchievementsCanvas.GetComponent<AchievementCanvasBehaviour>();
            Assert.True(canvas.gameObject.activeSelf);
            Assert.Equal("First Blood", canvas.Title.text);
            Assert.Equal("FirstBlood", canvas.Image.sprite.name);
            Assert.True(canvas.Panel.activeSelf);
            Assert.False(InputEnabled);

            // Closing the canvas must hide it and give input back before another button can be
            // clicked.
            canvas.Close();
            Assert.False(canvas.gameObject.activeSelf);
            Assert.True(InputEnabled);
            Engine.Send(explorer.gameObject, "OnMouseDown");
            Assert.Equal("Find bonus gear in the first Core level.", canvas.Description.text);
            Assert.False(canvas.Panel.activeSelf);
        }

        [Fact]
        public void AchievementsWonInALevelPopUpInTheMenuOnePerContinue()
        {
            // The saved CompletedLevelData is read when the menu starts. With these values, three
            // popups appear in a fixed order.
            GameGlobals.CurrentWorld = World.Arcade;
            GameGlobals.Deaths = 1;
            var data = new GameObject("CompletedLevelData").AddComponent<CompletedLevelData>();
            data.Height = 450;
            data.Save();

            StartMenu();
            Assert.False(InputEnabled);
            Assert.Contains("Label: Arcade Begginer", Engine.GuiLines);
            Gui("Continue");
            Assert.Contains("Label: Arcade Professional", Engine.GuiLines);
            Gui("Continue");
            Assert.Contains("Label: First Blood", Engine.GuiLines);
            Assert.False(InputEnabled);
            Gui("Continue");

            // No "Window" line may remain after the last Continue. The data instance must be gone,
            // and the arcade achievement from this run shows as collected.
            Assert.DoesNotContain(Engine.GuiLines, line => line.StartsWith("Window"));
            Assert.True(InputEnabled);
            Assert.Null(CompletedLevelData.Instance);
            var arcadeButton = Object.FindObjectsOfType<AchievementButtonBehaviour>().Single(b => b.Achievement == Achievement.ArcadeHeight1);
            Assert.Equal(1f, arcadeButton.GetComponent<SpriteRenderer>().color.a);
        }
    }
}
