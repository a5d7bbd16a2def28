/*
 * Walks through the main menu scenes: camera moves between screens, Escape handling, social links,
 * sound and music controls, the world and level grids, the locked-world offer, the rate popup and
 * Reset. Each screen is tied to a fixed camera position. These are main (0,0), worlds (0,16.8),
 * buy (0,26.5), options (0,-11), achievements (25,0) and a level grid (20,16.8). Input stays off
 * while the camera moves, and Settle waits for the camera to come to rest. Escape steps back one
 * screen, and on the main screen it requests quit.
 */
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Behaviours;
using Assets.Scripts.Menu;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MenuTests : GameTest
    {
        [Fact]
        public void ScreensAreReachedInTwoCameraLegsWithInputOffAndLeftWithBackOrEscape()
        {
            StartMenu();

            // Input is disabled as soon as the move starts. The returned path must rise above 17.7
            // before resting at 16.8, so the camera passes beyond its target.
            Click("Btn_Play");
            Assert.False(InputEnabled);
            var path = Settle();
            Assert.True(path.Max(p => p.y) > 17.7f);
            Assert.Equal(new Vector3(0, 16.8f, -10), CameraPosition);

            // Buy sits above the worlds screen, and Escape from it returns to the worlds screen
            // rather than to the main one.
            Click("Btn_Buy");
            Settle();
            Assert.Equal(new Vector3(0, 26.5f, -10), CameraPosition);
            Engine.PressKey("escape");
            Engine.Frame();
            Settle();
            Assert.Equal(new Vector3(0, 16.8f, -10), CameraPosition);
            Click("Btn_Back_Worlds");
            path = Settle();
            // Leaving the worlds screen, the path dips below -0.9 before resting at y 0.
            Assert.True(path.Min(p => p.y) < -0.9f);
            Assert.Equal(new Vector3(0, 0, -10), CameraPosition);

            Click("Btn_Options");
            Settle();
            Assert.Equal(new Vector3(0, -11, -10), CameraPosition);
            Click("Btn_Back_Options");
            Settle();
            // The achievements button needs one extra frame before Settle, unlike the other
            // buttons.
            Click("Btn_Achievements");
            Engine.Frame();
            Settle();
            Assert.Equal(new Vector3(25, 0, -10), CameraPosition);
            // Escape from achievements goes straight back to the main screen, and quit is not yet
            // requested.
            Engine.PressKey("escape");
            Engine.Frame();
            Settle();
            Assert.Equal(new Vector3(0, 0, -10), CameraPosition);
            Assert.False(Engine.QuitRequested);

            // Only Escape on the main screen, with no move in progress, requests quit.
            Engine.PressKey("escape");
            Engine.Frame();
            Assert.True(Engine.QuitRequested);
        }

        [Fact]
        public void EscapeIsIgnoredWhileTheCameraMoves()
        {
            StartMenu();
            Click("Btn_Options");
            // Escape pressed mid-move is dropped, not queued. The camera still ends on options and
            // no quit is requested.
            Engine.PressKey("escape");
            Engine.Frame();
            Settle();

            Assert.Equal(new Vector3(0, -11, -10), CameraPosition);
            Assert.False(Engine.QuitRequested);
        }

        [Fact]
        public void SocialButtonsOpenTheirLinks()
        {
            StartMenu();
            foreach (var button in new[] { "Btn_Facebook", "Btn_Twitter", "Btn_Youtube", "Btn_Mail" })
                Click(button);

            // All four buttons open one URL each, in click order. Only the first and the last are
            // inspected.
            Assert.Equal(4, Engine.OpenedUrls.Count);
            Assert.Contains("facebook.com", Engine.OpenedUrls[0]);
            Assert.StartsWith("mailto:", Engine.OpenedUrls[3]);
        }

        [Fact]
        public void FirstRunPlaysMusicWithSoundOnAtFullVolume()
        {
            StartMenu();

            // With no saved settings, sound is unpaused at volume 1 and shown as "100%". The up
            // button is hidden because volume is already at its top.
            Assert.False(AudioListener.pause);
            Assert.Equal(1f, AudioListener.volume);
            Assert.True(GameObject.Find("MusicPlayer").GetComponent<AudioSource>().isPlaying);
            Assert.Equal("100%", Text("SoundVolume"));
            Assert.False(GameObject.Find("BtnVolumeUp").GetComponent<SpriteRenderer>().enabled);
            Assert.Equal("Music: On", Text("MusicButton"));
        }

        [Fact]
        public void VolumeStepsByTenBetweenOffAndFull()
        {
            StartMenu();
            var down = GameObject.Find("BtnVolumeDown");
            var up = GameObject.Find("BtnVolumeUp");

            // One step down is 10 points: "90%" and a listener volume of 0.9, compared to three
            // decimals. The up button reappears.
            Click("BtnVolumeDown");
            Assert.Equal("90%", Text("SoundVolume"));
            Assert.Equal(0.9f, AudioListener.volume, 3);
            Assert.True(up.GetComponent<SpriteRenderer>().enabled);

            // Nine more steps reach 0, which is shown as "Off", pauses the listener and hides the
            // down button. A further step down changes nothing.
            for (int step = 0; step < 9; step++)
                Click("BtnVolumeDown");
            Assert.Equal("Off", Text("SoundVolume"));
            Assert.True(AudioListener.pause);
            Assert.False(down.GetComponent<SpriteRenderer>().enabled);
            Click("BtnVolumeDown");
            Assert.Equal("Off", Text("SoundVolume"));

            // One step up from Off gives "10%" and unpauses the listener, and the down button is
            // enabled again.
            Click("BtnVolumeUp");
            Assert.Equal("10%", Text("SoundVolume"));
            Assert.False(AudioListener.pause);
            Assert.True(down.GetComponent<ButtonController>().IsEnabled);
        }

        [Fact]
        public void MusicSwitchAndMusicButtonTurnTheMusicOffAndOn()
        {
            StartMenu();
            var music = GameObject.Find("MusicPlayer").GetComponent<AudioSource>();

            // Btn_Music and MusicButton both toggle the same player, and the main menu controller
            // tracks the state in IsMusicOn.
            Click("Btn_Music");
            Assert.False(music.isPlaying);
            Assert.False(MainMenuController.InstanceMainMenu.IsMusicOn);
            Click("Btn_Music");
            Assert.True(music.isPlaying);

            Click("MusicButton");
            Assert.False(music.isPlaying);
            Assert.Equal("Music: Off", Text("MusicButton"));
            Click("MusicButton");
            Assert.True(music.isPlaying);
        }

        [Fact]
        public void MusicTurnedOffStaysOffAtTheNextStart()
        {
            StartMenu();
            Click("Btn_Music");
            // Starting the menu again reloads the saved music choice, so the player stays silent
            // and the button reads "Music: Off".
            StartMenu();

            Assert.False(GameObject.Find("MusicPlayer").GetComponent<AudioSource>().isPlaying);
            Assert.Equal("Music: Off", Text("MusicButton"));
        }

        [Fact]
        public void MusicStillSwitchesAfterALevel()
        {
            StartMenu();
            // Loads level 0 of Core, waits 4 s for Core_1, then returns to the menu after 1.5 s.
            // The music toggle must still reach the player after the round trip.
            MainMenuController.InstanceMainMenu.LoadLevel(World.Core, 0);
            Engine.Wait(4);
            Assert.Equal("Core_1", Application.loadedLevelName);

            LevelController.CurrentLevel.LoadMenu();
            Engine.Wait(1.5f);
            Assert.Equal("Menu", Application.loadedLevelName);
            Click("Btn_Music");

            Assert.False(GameObject.Find("MusicPlayer").GetComponent<AudioSource>().isPlaying);
        }

        [Fact]
        public void WorldGridNumbersItsLevelsAndFillsStarsFromTheRatings()
        {
            // Core level index 1 is rated 2. Its grid button must then show two filled stars and
            // one empty one.
            SaveData.SetRating(World.Core, 1, 2);
            StartMenu();
            Click("Btn_Play");
            Settle();

            Click("Btn_Core");
            Settle();

            var grid = Object.FindObjectsOfType<LevelGridBehaviour>().Single();
            var buttons = grid.GetComponentsInChildren<BaseGridButtonBehaviour>();
            // Core has 20 buttons, numbered from 1, so the last one reads "20".
            Assert.Equal(20, buttons.Length);
            Assert.Equal("20", buttons[19].GetComponentInChildren<TextMesh>().text);
            var stars = buttons[1].GetComponentsInChildren<SpriteRenderer>().Where(r => r.name.StartsWith("Star")).Select(r => r.sprite.name);
            Assert.Equal(new[] { "StarFilled", "StarFilled", "StarEmpty" }, stars);
            // Level 0 has no rating, and its button is not the completed kind.
            Assert.IsNotType<LevelCompleteButtonBehaviuor>(buttons[0]);
            Assert.Equal(new Vector3(20, 16.8f, -10), CameraPosition);

            // Puzzle is unlocked before its button is clicked. It opens a grid of 10 levels
            // instead of an offer.
            SaveData.UnlockWorld(World.Puzzle);
            Click("Btn_Back_Levels");
            Settle();
            Click("Btn_Puzzle");
            Settle();
            Assert.Equal(10, Object.FindObjectsOfType<LevelGridButtonBehaviuor>().Length);
        }

        [Fact]
        public void LevelButtonFadesOutIntoTheLoadingScreen()
        {
            StartMenu();
            Click("Btn_Play");
            Settle();
            Click("Btn_Core");
            Settle();

            // Clicking the third button must store Core and index 2 in the globals and reach the
            // loading screen within 0.6 s.
            Engine.Send(Object.FindObjectsOfType<LevelGridButtonBehaviuor>()[2].gameObject, "OnMouseDown");
            Engine.Wait(0.6f);

            Assert.Equal("LoadingScreen", Application.loadedLevelName);
            Assert.Equal(World.Core, GameGlobals.CurrentWorld);
            Assert.Equal(2, GameGlobals.CurrentLevel);
        }

        [Fact]
        public void ArcadeButtonLoadsTheArcade()
        {
            StartMenu();
            Click("Btn_Arcade");
            Engine.Wait(0.6f);

            Assert.Equal("Arcade", Application.loadedLevelName);
        }

        [Fact]
        public void LockedWorldOpensItsOfferInsteadOfTheGrid()
        {
            StartMenu();
            Click("Btn_Play");
            Settle();

            // Blueprint is locked on a fresh save, so its button raises the bundle offer for that
            // world with input off, and no level grid is created.
            Click("Btn_Blueprint");

            var bundle = GameObject.Find("BundlePopup").GetComponent<BundlePopupBehaviour>();
            Assert.Equal(World.Blueprint, bundle.World);
            Assert.Equal("Blueprint", bundle.PresentationPopup.transform.FindChild("lbCaption").GetComponent<UnityEngine.UI.Text>().text);
            Assert.False(InputEnabled);
            Assert.Empty(Object.FindObjectsOfType<LevelGridBehaviour>());
        }

        [Fact]
        public void RatePopupAsksBeforeOpeningTheStoreOrTheMail()
        {
            StartMenu();
            var rate = GameObject.Find("RatePopup").GetComponent<RatePopup>();

            // First round: "No" twice closes the popup without marking the game rated or opening
            // anything.
            rate.Show();
            Engine.Frame();
            Assert.Contains("Label: Enjoying the game?", Engine.GuiLines);
            Gui("No");
            Assert.Contains("Label: Want to tell us why?", Engine.GuiLines);
            Gui("No");
            Assert.False(rate.Visible);
            Assert.False(SaveData.IsRated());

            // Second round: "No" then "Yes" opens mail and marks the game rated. Single() also
            // proves the first round opened no URL.
            rate.Show();
            Engine.Frame();
            Gui("No");
            Gui("Yes");
            Assert.StartsWith("mailto:", Engine.OpenedUrls.Single());
            Assert.True(SaveData.IsRated());

            // Third round: "Yes" twice leads through "Rate us?" to the store page and closes the
            // popup.
            rate.Show();
            Engine.Frame();
            Gui("Yes");
            Assert.Contains("Label: Rate us?", Engine.GuiLines);
            Gui("Yes");
            Assert.Contains("play.google.com", Engine.OpenedUrls.Last());
            Assert.False(rate.Visible);
        }

        [Fact]
        public void ResetClearsProgressLocksThePaidWorldsAndGivesAHundredGears()
        {
            SaveData.UnlockWorld(World.Puzzle);
            SaveData.SetRating(World.Core, 0, 3);
            SaveData.AddGears(7);
            StartMenu();

            // Reset is checked after two frames. Gears become exactly 100, not 100 added to the 7
            // held. Puzzle is locked again, Core level 0 goes back to -1, and the label and the
            // lock icon follow.
            Click("Btn_Reset");
            Engine.Frames(2);

            Assert.Equal(100, SaveData.GetCurrentGears());
            Assert.False(SaveData.IsWorldUnlocked(World.Puzzle));
            Assert.Equal(-1, SaveData.GetRating(World.Core, 0));
            Assert.Equal("x100", Text("LabelCurrentGears"));
            Assert.True(GameObject.Find("Btn_Puzzle").GetChildObject("Lock").GetComponent<SpriteRenderer>().enabled);

            // The next start keeps what was earned after the Reset.
            SaveData.SetRating(World.Core, 0, 2);
            // Running the static constructor of SaveData again stands for the next launch. The
            // rating set after Reset must survive it, so Reset may not run again on load.
            typeof(SaveData).TypeInitializer.Invoke(null, null);
            Assert.Equal(2, SaveData.GetRating(World.Core, 0));
        }
    }
}
