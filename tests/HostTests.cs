/*
 * Drives the game through Host's Program command interface. Program.Run takes one text command
 * such as "click", "wait", "place", "touch", "gui" or "key". Program.Show writes a summary of the
 * current scene. Program.Play reads commands from a reader to its end. A command the host does not
 * know, or a button that is not shown, raises ArgumentException.
 */
using System;
using System.IO;
using Assets.Scripts;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class HostTests : GameTest
    {
        [Fact]
        public void CommandsPlayTheMenuAndShowWhatAPlayerSees()
        {
            StartMenu();
            var output = new StringWriter();

            Program.Run("click Btn_Play");
            Program.Run("wait 3");
            Program.Show(output);

            var shown = output.ToString();
            // The summary begins with the scene name in brackets, the camera's x and y to one
            // decimal, the sound volume and the music state. Three seconds after Play, the camera
            // sits at y 16.8 over the worlds panel.
            Assert.StartsWith("[Menu] camera (0.0, 16.8) | sound 100%, music playing", shown);
            Assert.Contains("buttons: Btn_Core, Btn_Hardcore, Btn_Puzzle, Btn_Blueprint, Btn_Arcade, Btn_Buy, Btn_Back_Worlds", shown);
            Assert.Contains("sprites: Lock, Lock, Lock", shown);
            // Btn_Options is not in the listed buttons, so clicking it is refused.
            Assert.Throws<ArgumentException>(() => Program.Run("click Btn_Options"));
            Assert.Throws<ArgumentException>(() => Program.Run("fly"));
        }

        [Fact]
        public void SettingsAreWrittenWhenTheGameEnds()
        {
            var file = Path.GetTempFileName();
            Engine.PlayerPrefsFile = file;

            Program.Play(new StringReader("click Btn_Options\nwait 2\nclick Btn_Music\n"), TextWriter.Null);

            // The file is assigned again before reading, so the value checked comes from what Play
            // wrote when its input ran out.
            Engine.PlayerPrefsFile = file;
            Assert.Equal(0, PlayerPrefs.GetInt("IsMusicOn", 1));
            File.Delete(file);
        }

        [Fact]
        public void PlacingThePlayerUpTheArcadeKeepsTheBestHeightAndItsAchievement()
        {
            StartMenu();
            Program.Run("click Btn_Play");
            Program.Run("wait 2");
            Program.Run("click Btn_Arcade");
            Program.Run("wait 1");

            // The player is placed at (3, 250). The camera follows in y only and keeps x at 0.
            Program.Run("place 3 250");
            Program.Run("wait 1");
            Assert.Equal(0, CameraPosition.x);
            Assert.Equal(250, CameraPosition.y, 0);
            // Dying on DeathSaw records 250 as the best arcade height and shows the height
            // achievement's label.
            Program.Run("touch DeathSaw");
            Program.Run("wait 1");

            Assert.Equal(250, SaveData.GetArcadeHeight());
            Assert.Contains("Label: Arcade Begginer", Engine.GuiLines);
        }

        [Fact]
        public void AGuiButtonThatIsNotDrawnIsRefused()
        {
            LoadScene("Core_1", World.Core);

            // Continue is drawn only in the pause popup, so before escape is pressed it is
            // refused. After escape, time stops.
            Assert.Throws<ArgumentException>(() => Program.Run("gui Continue"));
            Program.Run("key escape");

            Assert.Equal(0, Time.timeScale);
        }

        [Fact]
        public void ButtonsTheGameHidAreNotShown()
        {
            StartMenu();
            var output = new StringWriter();

            Program.Run("click Btn_Options");
            Program.Run("wait 2");
            Program.Show(output);

            // Only buttons the player can see are listed, and on the options panel the list starts
            // with BtnVolumeDown and Btn_Music.
            Assert.Contains("buttons: BtnVolumeDown, Btn_Music,", output.ToString());
        }
    }
}
