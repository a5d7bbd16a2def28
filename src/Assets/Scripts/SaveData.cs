/*
 * Keeps the player's progress in Unity PlayerPrefs: per-level ratings and times, world unlock
 * flags, the gear balance, achievement flags and counters, and a few one-time flags. Each value
 * lives under a string key built from a constant prefix plus enum names and 1-based level numbers,
 * while callers pass 0-based level indexes. The static constructor seeds default ratings and
 * achievement flags the first time the class is touched on a device that has no version key.
 * UpdateStatisticsAndAchievements is the end-of-run hub: it folds session deaths into totals,
 * checks achievement rules against stored ratings and times, saves, and reports progress through
 * WindowsGate.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Assets.Scripts
{
    public static class SaveData
    {
        /// <summary>
        /// Key names and prefixes; renaming any of them makes values saved under the old key
        /// unreachable, since reads then fall back to their defaults.
        /// </summary>
        private const string PLAY_PREF_VERSION = "SaveDataVersion";
        private const string PLAY_PREF_COMPLETETED_LEVELS = "CompletedLevels";
        private const string PLAY_PREF_COMPLETETED_ACHIEVEMENTS = "CompletedAchievements";
        /// <summary>
        /// Suffix after the world name for unlock flags, e.g. World.HardCore gives
        /// "HardCore_Unlocked".
        /// </summary>
        private const string WORLD_UNLOCK = "_Unlocked";
        /// <summary>
        /// Prefix of per-level rating keys, e.g. world Core with index 0 gives "rating_Core_1"; a
        /// stored -1 means the level has no rating yet.
        /// </summary>
        private const string PLAY_PREF_RATING = "rating_";
        private const string PLAY_PREF_GEARS = "Gears";
        private const string PLAY_PREF_ISLOGEDONCE = "IsLogedOnce";
        private const string PLAY_PREF_IS_RATED = "IsRated";
        private const string PLAY_PREF_ARCADE_HEIGHT = "arcade_height";
        private const string PLAY_PREF_ACHIVEMENT = "Achievement_";
        /// <summary>
        /// Prefix of per-level time keys, built the same way as rating keys.
        /// </summary>
        private const string PLAY_PREF_TIME = "time_";
        /// <summary>
        /// Stored as an integer under the version key; only the key's presence is checked here, to
        /// decide whether defaults get written.
        /// </summary>
        private const float VERSION = 1;
        private const string PLAY_PREF_TOTAL_DEATHS = "TotalDeaths";
        private const string PLAY_PREF_TOTAL_GEARS = "TotalGears";
        static SaveData()
        {
            // CreateBaseSaveData writes the version key after all defaults, so its presence marks
            // that the defaults were already laid down.
            if (!PlayerPrefs.HasKey(PLAY_PREF_VERSION))
            {
                CreateBaseSaveData();
            }
        }

        /// <summary>
        /// Writes -1 into each rating slot of each World value and 0 into each achievement flag,
        /// then stamps the version and saves. Calling it later overwrites existing ratings and
        /// achievement flags, but leaves times, gears, unlocks and counters as they are.
        /// </summary>
        public static void CreateBaseSaveData()
        {
            foreach (var world in Enum.GetValues(typeof(World)))
            {
                // The loop index is 0-based while the key uses j+1, matching GetRating and
                // SetRating.
                for (int j = 0; j < GameGlobals.GetLevelCount((World)world); ++j)
                {
                    PlayerPrefs.SetInt(PLAY_PREF_RATING + world.ToString() + "_" + (j+1), -1);
                }
            }
            foreach (var x in Enum.GetValues(typeof(Achievement)))
            {
                PlayerPrefs.SetInt(PLAY_PREF_ACHIVEMENT + x, 0);
            }
            PlayerPrefs.SetInt(PLAY_PREF_VERSION, (Int32)VERSION);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Stored counter read with default 0; the setter saves at once. Nothing in this class
        /// increments it; UpdateStatisticsAndAchievements only reports it.
        /// </summary>
        public static Int32 CompletedLevels
        {
            get
            {
                return PlayerPrefs.GetInt(PLAY_PREF_COMPLETETED_LEVELS, 0);
            }
            set
            {
                PlayerPrefs.SetInt(PLAY_PREF_COMPLETETED_LEVELS, value);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Stored running count raised by AchievementCollected; it is not recomputed from the
        /// individual flags.
        /// </summary>
        public static Int32 CompletedAchievements
        {
            get
            {
                return PlayerPrefs.GetInt(PLAY_PREF_COMPLETETED_ACHIEVEMENTS, 0);
            }
            set
            {
                PlayerPrefs.SetInt(PLAY_PREF_COMPLETETED_ACHIEVEMENTS, value);
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Index i of the result holds level i's rating, -1 for a level with no rating.
        /// </summary>
        public static Int32[] GetRatings(World world)
        {
            var ratings = new List<Int32>();
            for (Int32 i = 0; i < GameGlobals.GetLevelCount(world); ++i)
            {
                ratings.Add(GetRating(world, i));
            }
            return ratings.ToArray();
        }

        /// <summary>
        /// Level is 0-based and the key uses level+1; returns -1 when nothing was ever stored for
        /// that level.
        /// </summary>
        public static Int32 GetRating(World world, Int32 level)
        {
            return PlayerPrefs.GetInt(PLAY_PREF_RATING + world.ToString() + "_" + (level + 1), -1);
        }

        /// <summary>
        /// Overwrites whatever rating was stored, with no comparison to the old one, and saves
        /// immediately.
        /// </summary>
        public static void SetRating(World world, Int32 level, Int32 rating)
        {
            PlayerPrefs.SetInt(PLAY_PREF_RATING + world.ToString() + "_" + (level + 1), rating);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Returns -1 when no time was stored; Flash and Shortcut below read these values.
        /// </summary>
        public static float GetTime(World world, Int32 level)
        {
            return PlayerPrefs.GetFloat(PLAY_PREF_TIME + world.ToString() + "_" + (level + 1), -1);
        }

        /// <summary>
        /// Overwrites the stored time with no best-time comparison and saves.
        /// </summary>
        public static void SetTime(World world, Int32 level, float time)
        {
            PlayerPrefs.SetFloat(PLAY_PREF_TIME + world.ToString() + "_" + (level + 1), time);
            PlayerPrefs.Save();
        }

        public static float GetArcadeHeight()
        {
            return PlayerPrefs.GetFloat(PLAY_PREF_ARCADE_HEIGHT, 0);
        }

        public static void SetArcadeHeight(float height)
        {
            PlayerPrefs.SetFloat(PLAY_PREF_ARCADE_HEIGHT, height);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// A flag counts only when it equals exactly 1; a missing key reads as 0.
        /// </summary>
        public static bool IsAchievementCollected(Achievement achievement)
        {
            return PlayerPrefs.GetInt(PLAY_PREF_ACHIVEMENT + achievement, 0) == 1;
        }

        /// <summary>
        /// Builds a new array on each call holding 18 achievements in a fixed order.
        /// </summary>
        public static Achievement[] GetAllAchievements()
        {
            var achievementsArray = new Achievement[]
                                        {
                                            Achievement.Explorer, Achievement.FirsBlood, Achievement.FastLearner,
                                            Achievement.GoodStart, Achievement.ReadyForAction, Achievement.Diligent,
                                            Achievement.Shortcut, Achievement.Flash, Achievement.Wise,
                                            Achievement.Navigator, Achievement.Discoverer, Achievement.Decision,
                                            Achievement.TooEasy, Achievement.HardCore, Achievement.Ace,
                                            Achievement.ArcadeHeight1, Achievement.ArcadeHeight2, Achievement.ArcadeHeight3
                                        };
            return achievementsArray;
        }

        public static List<Achievement> GetAvailibleAchievements()
        {
            // Keeps only collected achievements, in GetAllAchievements order; an achievement
            // absent from that array never appears here even if its flag is set.
            return GetAllAchievements().Where(IsAchievementCollected).ToList();
        }

        /// <summary>
        /// A new achievement counts once in CompletedAchievements, which saves it.
        /// </summary>
        public static void AchievementCollected(Achievement achievement)
        {
            // The early return keeps a repeated call from raising the counter twice.
            if (IsAchievementCollected(achievement))
                return;
            PlayerPrefs.SetInt(PLAY_PREF_ACHIVEMENT + achievement, 1);
            CompletedAchievements++;
        }

        public static bool IsRated()
        {
            return PlayerPrefs.GetInt(PLAY_PREF_IS_RATED, 0) == 1;
        }

        /// <summary>
        /// One-way flag: nothing in this class clears it.
        /// </summary>
        public static void SetRated()
        {
            PlayerPrefs.SetInt(PLAY_PREF_IS_RATED, 1);
            PlayerPrefs.Save();
        }

        public static bool IsWorldUnlocked(World world)
        {
            // Core and Arcade report unlocked whatever their stored flags hold; other worlds need
            // a stored 1 under their unlock key.
            if (World.Core != world && World.Arcade != world)
                return PlayerPrefs.GetInt(world + WORLD_UNLOCK, 0) == 1;
            else
                return true;
        }
        
        public static void UnlockWorld(World world)
        {
            PlayerPrefs.SetInt(world + WORLD_UNLOCK, 1);
            PlayerPrefs.Save();
        }
        /// <summary>
        /// Writes 0; for Core or Arcade this has no visible effect, since IsWorldUnlocked ignores
        /// their flags.
        /// </summary>
        public static void LockWorld(World world)
        {
            PlayerPrefs.SetInt(world + WORLD_UNLOCK, 0);
            PlayerPrefs.Save();
        }

        public static int GetCurrentGears()
        {
            return PlayerPrefs.GetInt(PLAY_PREF_GEARS, 0);
        }

        public static void AddGears(int gears)
        {            
            // Adds the amount as given, with no sign or upper-bound check.
            PlayerPrefs.SetInt(PLAY_PREF_GEARS, GetCurrentGears() + gears);
            PlayerPrefs.Save();
        }

        public static void RemoveGears(int gears)
        {
            // Clamps at zero: a balance of 5 minus 8 stores 0, not -3, so affordability has to be
            // checked before calling, as the unlock popup does.
            int result = GetCurrentGears() - gears;
            if (result < 0)
                result = 0;
            PlayerPrefs.SetInt(PLAY_PREF_GEARS, result);
            PlayerPrefs.Save();
        }

        public static bool IsLogedOnce()
        {
            return PlayerPrefs.GetInt(PLAY_PREF_ISLOGEDONCE, 0) == 1;
        }

        public static void SetLogedOnce()
        {
            PlayerPrefs.SetInt(PLAY_PREF_ISLOGEDONCE, 1);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Meant to run at the end of a run. It reads GameGlobals.Deaths, CurrentWorld and
        /// CurrentLevel plus stored ratings and times, so SetRating and SetTime for the finished
        /// level must already have run for that level to count. Returns only the achievements
        /// granted in this call, each also flagged and counted through AchievementCollected.
        /// </summary>
        public static Achievement[] UpdateStatisticsAndAchievements(CompletedLevelData completedLevelData, bool levelComplete)
        {
            var newAchievements = new List<Achievement>();

            //Death statistics
            int totalDeaths = PlayerPrefs.GetInt(PLAY_PREF_TOTAL_DEATHS, 0);
            // FirsBlood needs a stored total of 0 before this run and at least one death during
            // it.
            if (totalDeaths == 0 && GameGlobals.Deaths > 0 && !IsAchievementCollected(Achievement.FirsBlood))
            {
                newAchievements.Add(Achievement.FirsBlood);
                AchievementCollected(Achievement.FirsBlood);
            }
            totalDeaths += GameGlobals.Deaths;

            PlayerPrefs.SetInt(PLAY_PREF_TOTAL_DEATHS, totalDeaths);
            // Clearing the session counter keeps a later call from adding the same deaths again.
            GameGlobals.Deaths = 0;

            // Everything inside needs a completed level; the Arcade height checks further down run
            // either way.
            if (levelComplete)
            {
                //Gear statistics
                if (completedLevelData.IsGearCollected)
                {
                    // Counts levels completed with their gear; the spendable balance under the
                    // Gears key is not touched here.
                    PlayerPrefs.SetInt(PLAY_PREF_TOTAL_GEARS, PlayerPrefs.GetInt(PLAY_PREF_TOTAL_GEARS, 0) + 1);
                    // Explorer is granted for collecting the gear in Core level index 0.
                    if (GameGlobals.CurrentLevel == 0 && GameGlobals.CurrentWorld == World.Core && !IsAchievementCollected(Achievement.Explorer))
                    {
                        newAchievements.Add(Achievement.Explorer);
                        AchievementCollected(Achievement.Explorer);
                    }
                }

                //Achievements related to levels completion and tries
                if (GameGlobals.CurrentWorld == World.Core && GameGlobals.CurrentLevel < 5 && !IsAchievementCollected(Achievement.FastLearner) && (GetRating(GameGlobals.CurrentWorld, GameGlobals.CurrentLevel) >= 2))
                {
                    // FastLearner needs a rating of at least 2 on each of Core levels 0-4; the
                    // finished level was already checked in the condition above, so the loop skips
                    // it. Example: finishing level 2 with a 3 while levels 0, 1, 3 and 4 hold 2,
                    // 3, 2 and 2 grants it, while a 1 or -1 on any of them stops the loop.
                    bool allFasLearnerLvlsCompleted = true;
                    for (int i = 0; i < 5; ++i)
                    {
                        if (i == GameGlobals.CurrentLevel)
                            continue;

                        if (GetRating(GameGlobals.CurrentWorld, i) < 2)
                        {
                            allFasLearnerLvlsCompleted = false;
                            break;
                        }
                    }
                    if (allFasLearnerLvlsCompleted)
                    {
                        AchievementCollected(Achievement.FastLearner);
                        newAchievements.Add(Achievement.FastLearner);
                    }

                }

                //Achievement ReadyForAction, GoodStart, Diligent, Flash
                if (GameGlobals.CurrentWorld == World.Core)
                {
                    // Skips the full scan once all four achievements are already held.
                    if (!IsAchievementCollected(Achievement.ReadyForAction) || !IsAchievementCollected(Achievement.GoodStart) || !IsAchievementCollected(Achievement.Diligent) || !IsAchievementCollected(Achievement.Flash))
                    {
                        int completed = 0;
                        int firstCompleted = 0;
                        int firstCompletedSilver = 0;
                        // Counts rated Core levels, rated ones among indexes 0-9, and those rated
                        // exactly 3 across all Core levels; inside this block CurrentWorld is
                        // Core.
                        for (int i = 0; i < GameGlobals.GetLevelCount(World.Core); ++i)
                        {
                            int rating = GetRating(GameGlobals.CurrentWorld, i);
                            if (rating > -1)
                            {
                                completed++;
                                if (i < 10)
                                    firstCompleted++;
                                if (rating == 3)
                                    firstCompletedSilver++;
                            }
                        }
                        // Flash needs every Core level rated and each stored time, truncated to
                        // int, no greater than that level's limit; a time of 12.9 becomes 12 and
                        // passes a limit of 12.
                        if (completed == GameGlobals.GetLevelCount(World.Core) && !IsAchievementCollected(Achievement.Flash))
                        {
                            bool flashCompleted = true;
                            for (int i = 0; i < GameGlobals.GetLevelCount(World.Core); ++i)
                            {
                                if ((int)GetTime(World.Core, i) > GameGlobals.GetLevelTime(World.Core, i))
                                {
                                    flashCompleted = false;
                                    break;
                                }
                            }
                            if (flashCompleted)
                            {
                                AchievementCollected(Achievement.Flash);
                                newAchievements.Add(Achievement.Flash);
                            }

                        }
                        // Diligent requires a rating of 3 on every Core level.
                        if (firstCompletedSilver == GameGlobals.GetLevelCount(World.Core) && !IsAchievementCollected(Achievement.Diligent))
                        {
                            AchievementCollected(Achievement.Diligent);
                            newAchievements.Add(Achievement.Diligent);
                        }
                        // ReadyForAction requires a rating on every Core level.
                        if (completed == GameGlobals.GetLevelCount(World.Core) && !IsAchievementCollected(Achievement.ReadyForAction))
                        {
                            AchievementCollected(Achievement.ReadyForAction);
                            newAchievements.Add(Achievement.ReadyForAction);
                        }
                        // GoodStart requires ratings on the first ten Core levels.
                        if (firstCompleted == 10 && !IsAchievementCollected(Achievement.GoodStart))
                        {
                            AchievementCollected(Achievement.GoodStart);
                            newAchievements.Add(Achievement.GoodStart);
                        }
                    }
                }

                //Achievement Ace, HardCore  
                if (GameGlobals.CurrentWorld == World.HardCore)
                {
                    // In HardCore, Ace needs every level rated 3 and HardCore needs every level
                    // rated.
                    if (!IsAchievementCollected(Achievement.HardCore) || !IsAchievementCollected(Achievement.Ace))
                    {
                        int completed = 0;
                        int silver = 0;
                        for (int i = 0; i < GameGlobals.GetLevelCount(GameGlobals.CurrentWorld); ++i)
                        {
                            int rating = GetRating(GameGlobals.CurrentWorld, i);
                            if (rating > -1)
                                completed++;
                            if (rating == 3)
                                silver++;
                        }
                        if (silver == GameGlobals.GetLevelCount(GameGlobals.CurrentWorld) && !IsAchievementCollected(Achievement.Ace))
                        {
                            AchievementCollected(Achievement.Ace);
                            newAchievements.Add(Achievement.Ace);
                        }
                        if (completed == GameGlobals.GetLevelCount(GameGlobals.CurrentWorld) && !IsAchievementCollected(Achievement.HardCore))
                        {
                            AchievementCollected(Achievement.HardCore);
                            newAchievements.Add(Achievement.HardCore);
                        }
                    }

                }

                //Achievement TooEasy 
                if (GameGlobals.CurrentWorld == World.HardCore && GameGlobals.CurrentLevel == 9 && GetRating(World.HardCore, 9) == 3 && !IsAchievementCollected(Achievement.TooEasy))
                {
                    // TooEasy is granted when HardCore index 9 was just finished and its stored
                    // rating is 3.
                    AchievementCollected(Achievement.TooEasy);
                    newAchievements.Add(Achievement.TooEasy);
                }

                //Achievement Shortcut     
                if (GameGlobals.CurrentWorld == World.Core && GameGlobals.CurrentLevel == 12 && GetTime(World.Core, 12) < 9 && !IsAchievementCollected(Achievement.Shortcut))
                {
                    // Shortcut is granted when Core index 12 was just finished and its stored time
                    // is below 9.
                    AchievementCollected(Achievement.Shortcut);
                    newAchievements.Add(Achievement.Shortcut);
                }


                //Achievement Navigator, Discoverer
                if (GameGlobals.CurrentWorld == World.Puzzle)
                {
                    // In Puzzle, Discoverer needs every level rated exactly 2, not at least 2, and
                    // Navigator needs every level rated.
                    if (!IsAchievementCollected(Achievement.Navigator) || !IsAchievementCollected(Achievement.Discoverer))
                    {
                        int completed = 0;
                        int silver = 0;
                        for (int i = 0; i < GameGlobals.GetLevelCount(GameGlobals.CurrentWorld); ++i)
                        {
                            int rating = GetRating(GameGlobals.CurrentWorld, i);
                            if (rating > -1)
                                completed++;
                            if (rating == 2)
                                silver++;
                        }
                        if (silver == GameGlobals.GetLevelCount(GameGlobals.CurrentWorld) && !IsAchievementCollected(Achievement.Discoverer))
                        {
                            AchievementCollected(Achievement.Discoverer);
                            newAchievements.Add(Achievement.Discoverer);
                        }
                        if (completed == GameGlobals.GetLevelCount(GameGlobals.CurrentWorld) && !IsAchievementCollected(Achievement.Navigator))
                        {
                            AchievementCollected(Achievement.Navigator);
                            newAchievements.Add(Achievement.Navigator);
                        }
                    }
                }
            }

            // Thresholds are checked independently, so a height of 650 grants ArcadeHeight3, 2 and
            // 1 in one call, returned in that order, while 450 grants only 2 and 1.
            if (GameGlobals.CurrentWorld == World.Arcade)
            {
                if (completedLevelData.Height >= 600 && !IsAchievementCollected(Achievement.ArcadeHeight3))
                {
                    AchievementCollected(Achievement.ArcadeHeight3);
                    newAchievements.Add(Achievement.ArcadeHeight3);
                }

                if (completedLevelData.Height >= 400 && !IsAchievementCollected(Achievement.ArcadeHeight2))
                {
                    AchievementCollected(Achievement.ArcadeHeight2);
                    newAchievements.Add(Achievement.ArcadeHeight2);
                }

                if (completedLevelData.Height >= 200 && !IsAchievementCollected(Achievement.ArcadeHeight1))
                {
                    AchievementCollected(Achievement.ArcadeHeight1);
                    newAchievements.Add(Achievement.ArcadeHeight1);
                }
            }

            // Flushes the totals written above without saving.
            PlayerPrefs.Save();

            // Reports the stored CompletedLevels counter, the current gear balance and the
            // achievement count; WindowsGate adds the totals.
            WindowsGate.RaiseUpdateProgress(CompletedLevels, GetCurrentGears(), CompletedAchievements);

            return newAchievements.ToArray();
        }

        /// <summary>
        /// Zeroes the death and gear totals and clears the FirsBlood, Explorer and FastLearner
        /// flags, so UpdateStatisticsAndAchievements can grant those three again.
        /// </summary>
        public static void ResetStatistics()
        {
            PlayerPrefs.SetInt(PLAY_PREF_TOTAL_DEATHS, 0);
            PlayerPrefs.SetInt(PLAY_PREF_TOTAL_GEARS, 0);
            PlayerPrefs.SetInt(PLAY_PREF_ACHIVEMENT + Achievement.FirsBlood, 0);
            PlayerPrefs.SetInt(PLAY_PREF_ACHIVEMENT + Achievement.Explorer, 0);
            PlayerPrefs.SetInt(PLAY_PREF_ACHIVEMENT + Achievement.FastLearner, 0);
        }
    }
}
