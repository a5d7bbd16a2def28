/*
 * Checks the static lookup tables in GameGlobals: achievement names, codes, descriptions and
 * sprites, level times and counts for each world, world titles and descriptions, real prices and
 * gear costs. Each test starts from the state the GameTest constructor sets up. The gear-cost test
 * depends on that reset because it changes Engine.Platform partway through.
 */
using System;
using Assets.Scripts;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class GameGlobalsTests : GameTest
    {
        [Fact]
        public void EveryAchievementHasANameACodeItsInverseADescriptionAndASprite()
        {
            // Looping over the enum means any new Achievement member fails here until every lookup
            // handles it. The test treats "[UNDEFINED]" as the marker of a missing name or
            // description.
            foreach (Achievement achievement in Enum.GetValues(typeof(Achievement)))
            {
                Assert.NotEqual("[UNDEFINED]", GameGlobals.GetAchievementName(achievement));
                Assert.NotEqual("[UNDEFINED]", GameGlobals.GetAchievementDescription(achievement));
                // Converting a member to its code and back must return the same member, so no two
                // achievements can share a code.
                Assert.Equal(achievement, GameGlobals.GetAchievementByCode(GameGlobals.GetAchievementCode(achievement)));
                // The sprite's texture must be loaded, not just the sprite object.
                Assert.NotNull(GameGlobals.GetAchievementSprite(achievement).texture);
            }
            // TotalAchievements has to be changed together with the enum.
            Assert.Equal(GameGlobals.TotalAchievements, Enum.GetValues(typeof(Achievement)).Length);
            Assert.Equal("First Blood", GameGlobals.GetAchievementName(Achievement.FirsBlood));
            Assert.Equal("ACHIEVEMENT_ID_ARCADE_HEIGHT_2", GameGlobals.GetAchievementCode(Achievement.ArcadeHeight2));
            Assert.Equal("HardCorePlay", GameGlobals.GetAchievementSprite(Achievement.HardCore).name);
            // A leaderboard id and null both give no achievement, so GetAchievementByCode must
            // return null here rather than throw.
            Assert.Null(GameGlobals.GetAchievementByCode("LEADERBOARD_ID_HIGH_SCORE"));
            Assert.Null(GameGlobals.GetAchievementByCode(null));
        }

        [Fact]
        public void LevelTablesCoverEachWorldWithTwentySecondsBeyond()
        {
            Assert.Equal(10, GameGlobals.GetLevelTime(World.Core, 0));
            Assert.Equal(48, GameGlobals.GetLevelTime(World.Core, 11));
            Assert.Equal(11, GameGlobals.GetLevelTime(World.Puzzle, 3));
            Assert.Equal(40, GameGlobals.GetLevelTime(World.Blueprint, 19));
            // Going by the test's name, 20 seconds is the value outside the tables: HardCore index
            // 20 gives it, and so does Arcade, which has no levels (see below).
            Assert.Equal(20, GameGlobals.GetLevelTime(World.HardCore, 20));
            Assert.Equal(20, GameGlobals.GetLevelTime(World.Arcade, 0));

            // TotalLevels is the sum over the four worlds that have levels. Arcade has zero
            // levels, so it is left out of the sum.
            Assert.Equal(GameGlobals.TotalLevels, GameGlobals.GetLevelCount(World.Core) + GameGlobals.GetLevelCount(World.HardCore)
                + GameGlobals.GetLevelCount(World.Puzzle) + GameGlobals.GetLevelCount(World.Blueprint));
            Assert.Equal(10, GameGlobals.GetLevelCount(World.Puzzle));
            Assert.Equal(0, GameGlobals.GetLevelCount(World.Arcade));
        }

        [Fact]
        public void WorldsHaveTitlesDescriptionsAndPrices()
        {
            Assert.Equal("Core", GameGlobals.GetWorldTitle(World.Core));
            Assert.Equal("Mazes", GameGlobals.GetWorldTitle(World.Puzzle));
            Assert.Equal("Undefined", GameGlobals.GetWorldTitle(World.Arcade));
            // The description embeds the same count that GetLevelCount(World.Puzzle) returns
            // below.
            Assert.Contains("Levels: 10", GameGlobals.GetWorldDescription(World.Puzzle));
            Assert.Equal(string.Empty, GameGlobals.GetWorldDescription(World.Arcade));

            Assert.Equal(0.99f, GameGlobals.GetWorldPriceReal(World.HardCore));
            Assert.Equal(0.99f, GameGlobals.GetWorldPriceReal(World.Blueprint));
            Assert.Equal(0f, GameGlobals.GetWorldPriceReal(World.Puzzle));
        }

        [Fact]
        public void WorldsCostFewerGearsOnAndroid()
        {
            // Gear costs in the order Core, HardCore, Puzzle, Blueprint, Arcade, on the platform
            // the reset engine reports.
            Assert.Equal(new[] { 0, 50, 20, 50, 20 }, Array.ConvertAll(new[] { World.Core, World.HardCore, World.Puzzle, World.Blueprint, World.Arcade }, GameGlobals.GetWorldCost));

            // The platform is read on each call, so the same lookups now return lower costs:
            // HardCore and Blueprint drop from 50 to 20, Puzzle from 20 to 10, while Core and
            // Arcade stay the same.
            Engine.Platform = RuntimePlatform.Android;

            Assert.Equal(new[] { 0, 20, 10, 20, 20 }, Array.ConvertAll(new[] { World.Core, World.HardCore, World.Puzzle, World.Blueprint, World.Arcade }, GameGlobals.GetWorldCost));
        }
    }
}
