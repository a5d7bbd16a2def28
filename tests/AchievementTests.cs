/*
 * Checks SaveData.UpdateStatisticsAndAchievements rule by rule through Finish, which sets the
 * current world and level, builds a CompletedLevelData with the gear flag and height, and returns
 * the awards of that one call. Each test fills saved ratings (Rate sets a run of levels), times,
 * deaths or gears, then finishes a level just short of a rule and again at it. Assert.Equal
 * compares the arrays in order, so the order of awards is fixed too, and later calls are shown not
 * to repeat an award already given.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// SaveData.UpdateStatisticsAndAchievements: each award at the edge of its rule.
    /// </summary>
    public class AchievementTests : GameTest
    {
        /// <summary>
        /// The last argument is false only for Arcade, whose height awards the arcade test expects
        /// without a level counted as completed.
        /// </summary>
        private static Achievement[] Finish(World world, int level, bool gear = false, float height = 0)
        {
            GameGlobals.CurrentWorld = world;
            GameGlobals.CurrentLevel = level;
            var data = new GameObject("CompletedLevelData").AddComponent<CompletedLevelData>();
            data.IsGearCollected = gear;
            data.Height = height;
            return SaveData.UpdateStatisticsAndAchievements(data, world != World.Arcade);
        }

        private static void Rate(World world, int count, int rating)
        {
            for (int level = 0; level < count; level++)
                SaveData.SetRating(world, level, rating);
        }

        [Fact]
        public void FirstDeathsEarnFirstBloodAndAreCountedOnce()
        {
            Assert.DoesNotContain(Achievement.FirsBlood, Finish(World.Core, 1));

            // Two deaths bring FirsBlood; the call adds them to the saved TotalDeaths and sets
            // Deaths to 0, so the next finish gives nothing.
            GameGlobals.Deaths = 2;
            Assert.Equal(new[] { Achievement.FirsBlood }, Finish(World.Core, 1));
            Assert.Equal(0, GameGlobals.Deaths);
            Assert.Empty(Finish(World.Core, 1));
            Assert.Equal(2, PlayerPrefs.GetInt("TotalDeaths"));
        }

        [Fact]
        public void ExplorerTakesTheGearOfTheFirstCoreLevel()
        {
            // Explorer needs both the gear and level 0; either alone gives nothing.
            Assert.Empty(Finish(World.Core, 0));
            Assert.Empty(Finish(World.Core, 1, gear: true));
            Assert.Equal(new[] { Achievement.Explorer }, Finish(World.Core, 0, gear: true));
        }

        [Fact]
        public void FastLearnerNeedsTheFirstFiveCoreLevelsRatedTwo()
        {
            Rate(World.Core, 5, 2);
            // With level 4 at 1 the five are not all rated 2; once it is back at 2, finishing
            // level 5, the sixth, still gives nothing while finishing level 4 does.
            SaveData.SetRating(World.Core, 4, 1);
            Assert.Empty(Finish(World.Core, 2));
            Assert.Empty(Finish(World.Core, 4));

            SaveData.SetRating(World.Core, 4, 2);
            Assert.Empty(Finish(World.Core, 5));
            Assert.Equal(new[] { Achievement.FastLearner }, Finish(World.Core, 4));
        }

        [Fact]
        public void GoodStartAndReadyForActionCountCompletedCoreLevels()
        {
            // Nine rated levels give nothing; nineteen bring GoodStart on finishing index 18, and
            // twenty bring ReadyForAction alone.
            Rate(World.Core, 9, 1);
            Assert.Empty(Finish(World.Core, 8));

            Rate(World.Core, 19, 1);
            Assert.Equal(new[] { Achievement.GoodStart }, Finish(World.Core, 18));

            SaveData.SetTime(World.Core, 0, 11.5f);
            Rate(World.Core, 20, 1);
            Assert.Equal(new[] { Achievement.ReadyForAction }, Finish(World.Core, 19));
        }

        [Fact]
        public void FlashNeedsEveryCoreLevelWithinItsTime()
        {
            Rate(World.Core, 20, 1);
            // Each time is 0.9 s over GetLevelTime and still passes; 1 s over on level 7 blocks
            // Flash until level 7 drops to 3 s.
            for (int level = 0; level < 20; level++)
                SaveData.SetTime(World.Core, level, GameGlobals.GetLevelTime(World.Core, level) + 0.9f);
            SaveData.SetTime(World.Core, 7, GameGlobals.GetLevelTime(World.Core, 7) + 1);
            Assert.DoesNotContain(Achievement.Flash, Finish(World.Core, 7));

            SaveData.SetTime(World.Core, 7, 3);
            Assert.Equal(new[] { Achievement.Flash }, Finish(World.Core, 7));
        }

        [Fact]
        public void DiligentNeedsEveryCoreLevelRatedThree()
        {
            Rate(World.Core, 20, 3);
            SaveData.SetRating(World.Core, 19, 2);
            Assert.DoesNotContain(Achievement.Diligent, Finish(World.Core, 19));

            SaveData.SetRating(World.Core, 19, 3);
            Assert.Equal(new[] { Achievement.Diligent }, Finish(World.Core, 19));
        }

        [Fact]
        public void HardCoreWorldAwardsCompletionAceAndTooEasy()
        {
            // Nineteen levels at 2 give nothing; twenty at 3 with level 0 at 2 give HardCore only,
            // and raising level 0 to 3 adds Ace then TooEasy.
            Rate(World.HardCore, 19, 2);
            Assert.Empty(Finish(World.HardCore, 9));

            Rate(World.HardCore, 20, 3);
            SaveData.SetRating(World.HardCore, 0, 2);
            Assert.Equal(new[] { Achievement.HardCore }, Finish(World.HardCore, 8));

            SaveData.SetRating(World.HardCore, 0, 3);
            Assert.Equal(new[] { Achievement.Ace, Achievement.TooEasy }, Finish(World.HardCore, 9));
        }

        [Fact]
        public void ShortcutNeedsCoreLevelThirteenUnderNineSeconds()
        {
            // Exactly 9 s fails and 8.9 s passes, but only finishing level 12 awards it.
            SaveData.SetTime(World.Core, 12, 9f);
            Assert.Empty(Finish(World.Core, 12));

            SaveData.SetTime(World.Core, 12, 8.9f);
            Assert.Empty(Finish(World.Core, 11));
            Assert.Equal(new[] { Achievement.Shortcut }, Finish(World.Core, 12));
        }

        [Fact]
        public void MazesAwardNavigatorForAllAndDiscovererForBothGearsEverywhere()
        {
            Rate(World.Puzzle, 9, 2);
            Assert.Empty(Finish(World.Puzzle, 0));

            // Level 9 at 3 brings Navigator; set back to 2, the next finish of level 9 gives
            // Discoverer alone.
            SaveData.SetRating(World.Puzzle, 9, 3);
            Assert.Equal(new[] { Achievement.Navigator }, Finish(World.Puzzle, 9));

            SaveData.SetRating(World.Puzzle, 9, 2);
            Assert.Equal(new[] { Achievement.Discoverer }, Finish(World.Puzzle, 9));
        }

        [Fact]
        public void ArcadeHeightsAreAwardedHighestFirstWithoutACompletedLevel()
        {
            // 199.9 gives nothing and 200 gives ArcadeHeight1; 650 then gives ArcadeHeight3 before
            // ArcadeHeight2, without ArcadeHeight1 again.
            Assert.Empty(Finish(World.Arcade, 0, height: 199.9f));
            Assert.Equal(new[] { Achievement.ArcadeHeight1 }, Finish(World.Arcade, 0, height: 200));
            Assert.Equal(new[] { Achievement.ArcadeHeight3, Achievement.ArcadeHeight2 }, Finish(World.Arcade, 0, height: 650));
        }

        [Fact]
        public void ProgressIsReportedWithTheNewAchievementCount()
        {
            var reports = new List<int[]>();
            WindowsGate.UpdateProgress += (levels, totalLevels, gears, achievements, totalAchievements) =>
                reports.Add(new[] { levels, totalLevels, gears, achievements, totalAchievements });
            SaveData.CompletedLevels = 4;
            SaveData.AddGears(9);
            GameGlobals.Deaths = 1;

            Finish(World.Core, 0, gear: true);

            // Finishing level 0 with a gear and one death earns FirsBlood and Explorer, so the one
            // report reads 4 of 70 levels, 9 gears and 2 of 18 achievements; the level count stays
            // 4.
            Assert.Equal(new[] { 4, 70, 9, 2, 18 }, reports.Single());
            Assert.Equal(2, SaveData.CompletedAchievements);
            Assert.Equal(new[] { Achievement.FirsBlood, Achievement.Explorer }, SaveData.GetAvailibleAchievements().OrderBy(a => a));
        }
    }
}
