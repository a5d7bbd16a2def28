using System;
using System.IO;
using Host;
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
            Assert.StartsWith("[Menu] camera (0.0, 16.8) | sound 100%, music playing", shown);
            Assert.Contains("buttons: Btn_Core, Btn_Hardcore, Btn_Puzzle, Btn_Blueprint, Btn_Arcade, Btn_Buy, Btn_Back_Worlds", shown);
            Assert.Contains("sprites: Lock, Lock, Lock", shown);
            Assert.Throws<ArgumentException>(() => Program.Run("click Btn_Options"));
            Assert.Throws<ArgumentException>(() => Program.Run("fly"));
        }
    }
}
