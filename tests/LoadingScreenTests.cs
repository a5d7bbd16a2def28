/*
 * Drives the loading screen for a chosen world and level index and checks what it shows and what
 * it loads next. The first test checks the level label, the trap icons and the timed switch to the
 * level scene. The second checks that the Blueprint world swaps in its own colours and sprites.
 * Icons() collects the trap icon instances by their clone name, so both tests count and inspect
 * the same set.
 */
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LoadingScreenTests : GameTest
    {
        private static SpriteRenderer[] Icons()
        {
            return Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.name == "TrapIcon(Clone)").ToArray();
        }

        [Fact]
        public void LabelsTheLevelShowsItsTrapsThenLoadsIt()
        {
            // The level index is zero-based: index 2 of Core is labelled "Level 3/20". Of its 15
            // trap icons, only the first two are at full alpha and the rest are dimmed to 0.3.
            LoadScene("LoadingScreen", World.Core, 2);

            Assert.Equal("Level 3/20", Text("LevelLabel"));
            var icons = Icons();
            Assert.Equal(15, icons.Length);
            Assert.Equal("15_SpikeCircle", icons[14].sprite.name);
            Assert.Equal(new[] { "01_LevelEnd", "02_Circle" }, icons.Where(i => i.color.a == 1).Select(i => i.sprite.name));
            Assert.All(icons.Skip(2), icon => Assert.Equal(0.3f, icon.color.a));

            // The scene must still be the loading screen at 2.5 s and must be Core_3 by 3.1 s. The
            // scene name is the index plus one.
            Engine.Wait(2.5f);
            Assert.Equal("LoadingScreen", Application.loadedLevelName);
            Engine.Wait(0.6f);
            Assert.Equal("Core_3", Application.loadedLevelName);
        }

        [Fact]
        public void BlueprintTakesItsOwnLook()
        {
            LoadScene("LoadingScreen", World.Blueprint, 19);

            Assert.Equal("Level 20/20", Text("LevelLabel"));
            Assert.Equal(Color.white, GameObject.Find("LevelLabel").GetComponent<TextMesh>().color);
            Assert.True(GameObject.Find("B_Background").GetComponent<MeshRenderer>().enabled);
            Assert.False(GameObject.Find("Loading").GetComponent<SpriteRenderer>().enabled);
            Assert.True(GameObject.Find("Loading_w").GetComponent<SpriteRenderer>().enabled);
            // Blueprint's last level, index 19, shows eight trap icons at full alpha.
            Assert.Equal(8, Icons().Count(i => i.color.a == 1));
        }
    }
}
