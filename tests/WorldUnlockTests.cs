/*
 * Unlocks a world with saved gears and checks the gear count, the lock sprite, achievements and
 * where the camera ends up. Offers are opened from the start menu by clicking Play, letting the
 * camera settle and then clicking the world's button. The tests then drive the offer by calling
 * the popup's handlers directly. The world details popup is instead driven through its drawn GUI
 * buttons, whose labels are read from Engine.GuiLines. Escape steps back one stage at a time: from
 * confirmation or failure back to the presentation, then out of the popup.
 */
using Assets.Scripts;
using Assets.Scripts.Behaviours;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Stage = Assets.Scripts.Behaviours.BundlePopupBehaviour.Stage;

namespace Tests
{
    /// <summary>
    /// Unlocking a world with gears, through its offer on the world screen or its details popup.
    /// </summary>
    public class WorldUnlockTests : GameTest
    {
        /// <summary>
        /// Gears are added before the menu starts, and the popup is found by the name BundlePopup
        /// after the world button is clicked.
        /// </summary>
        private static BundlePopupBehaviour OpenOffer(string worldButton, int gears)
        {
            SaveData.AddGears(gears);
            StartMenu();
            Click("Btn_Play");
            Settle();
            Click(worldButton);
            return GameObject.Find("BundlePopup").GetComponent<BundlePopupBehaviour>();
        }

        private static string Description(GameObject view)
        {
            return view.transform.FindChild("Description").GetComponent<Text>().text;
        }

        /// <summary>
        /// Each world starts from 60 gears, enough for its cost. The hard core and puzzle worlds
        /// grant an achievement whose GUI label blocks input until Continue is pressed; the
        /// blueprint world grants none.
        /// </summary>
        [Theory]
        [InlineData(World.HardCore, "Btn_Hardcore", "Decision You Will Regret")]
        [InlineData(World.Puzzle, "Btn_Puzzle", "Wise Decision")]
        [InlineData(World.Blueprint, "Btn_Blueprint", null)]
        public void EnoughGearsUnlockTheWorldThenItsGridOpens(World world, string worldButton, string achievement)
        {
            var bundle = OpenOffer(worldButton, 60);
            var cost = GameGlobals.GetWorldCost(world);

            bundle.OnUnlockButtonClick();
            Assert.Equal(Stage.ConfirmPurchaseBundleUsingGears, bundle.CurrentStage);
            Assert.Equal("Use " + cost + " gears to unlock " + GameGlobals.GetWorldTitle(world) + "?", Description(bundle.ConfirmationPopup));
            bundle.OnConfirmationContinue();

            // Confirming spends the cost, so 60 minus the cost remains both in the save and in the
            // gear label, written as x followed by the number.
            Assert.Equal(60 - cost, SaveData.GetCurrentGears());
            Assert.Equal("x" + (60 - cost), Text("LabelCurrentGears"));
            Assert.True(SaveData.IsWorldUnlocked(world));
            Assert.False(bundle.gameObject.activeSelf);
            Assert.False(GameObject.Find(worldButton).GetChildObject("Lock").GetComponent<SpriteRenderer>().enabled);
            Assert.Equal(achievement == null ? 0 : 1, SaveData.CompletedAchievements);
            if (achievement != null)
            {
                Engine.Frame();
                Assert.Contains("Label: " + achievement, Engine.GuiLines);
                Assert.False(InputEnabled);
                Gui("Continue");
            }
            // Once any achievement is dismissed, the camera settles on the levels grid and exactly
            // one grid exists.
            Settle();
            Assert.Equal(Scenes.LevelsGridPosition.x, CameraPosition.x, 3);
            Assert.Single(Object.FindObjectsOfType<LevelGridBehaviour>());
        }

        [Fact]
        public void CancelAndEscapeStepBackOutOfTheOffer()
        {
            var bundle = OpenOffer("Btn_Hardcore", 60);

            bundle.OnUnlockButtonClick();
            bundle.OnConfirmationCancel();
            Assert.Equal(Stage.None, bundle.CurrentStage);
            Assert.True(bundle.PresentationPopup.activeSelf);
            Assert.False(bundle.ConfirmationPopup.activeSelf);

            bundle.OnUnlockButtonClick();
            Escape();
            Assert.Equal(Stage.None, bundle.CurrentStage);
            Assert.True(bundle.PresentationPopup.activeSelf);

            // The second Escape closes the popup, restores input and spends nothing, leaving the
            // camera at (0, 16.8, -10).
            Escape();
            Assert.False(bundle.gameObject.activeSelf);
            Assert.True(InputEnabled);
            Assert.False(SaveData.IsWorldUnlocked(World.HardCore));
            Assert.Equal(60, SaveData.GetCurrentGears());
            Assert.Equal(new Vector3(0, 16.8f, -10), CameraPosition);
        }

        [Fact]
        public void TooFewGearsShowTheShortfallUntilEscape()
        {
            // 49 gears is one short of the 50 the details popup asks for Hard core, so the offer
            // goes straight to failure without a confirmation step.
            var bundle = OpenOffer("Btn_Hardcore", 49);

            bundle.OnUnlockButtonClick();
            Assert.Equal(Stage.PurchaseBundleUsingGearsFailure, bundle.CurrentStage);
            Assert.StartsWith("You do not have enough gears.", Description(bundle.ResultPopup));

            Escape();
            Assert.Equal(Stage.None, bundle.CurrentStage);
            Assert.True(bundle.PresentationPopup.activeSelf);
            Assert.False(bundle.ResultPopup.activeSelf);
            Assert.Equal(49, SaveData.GetCurrentGears());
        }

        [Fact]
        public void WorldDetailsUnlockTheirWorldWithGears()
        {
            // Exactly 50 gears, so the unlock leaves the label at x0.
            SaveData.AddGears(50);
            StartMenu();
            var details = GameObject.Find("WorldDetailsPopup").GetComponent<WorldDetailsPopup>();

            details.Show();
            Engine.Frame();
            Assert.Contains("Label: Hard core", Engine.GuiLines);
            Gui("Unlock [50]");
            Assert.Contains("Label: Use 50 gears to unlock Hard core?", Engine.GuiLines);
            Gui("Yes");

            Assert.True(SaveData.IsWorldUnlocked(World.HardCore));
            Assert.Equal("x0", Text("LabelCurrentGears"));
            Assert.False(details.Visible);
        }

        [Fact]
        public void WorldDetailsWithoutGearsSendTheMenuToTheShop()
        {
            // One gear short, so Buy closes the details popup and the camera settles at (0, 26.5,
            // -10).
            SaveData.AddGears(49);
            StartMenu();
            var details = GameObject.Find("WorldDetailsPopup").GetComponent<WorldDetailsPopup>();

            details.Show();
            Engine.Frame();
            Gui("Unlock [50]");
            Assert.Contains("Label: You do not have enough gears. You can get more gears by playing the game.", Engine.GuiLines);
            Gui("Buy");
            Settle();

            Assert.False(details.Visible);
            Assert.False(SaveData.IsWorldUnlocked(World.HardCore));
            Assert.Equal(new Vector3(0, 26.5f, -10), CameraPosition);
        }
    }
}
