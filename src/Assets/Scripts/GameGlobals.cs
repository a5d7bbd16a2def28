/*
 * These are static game-wide lookups. Each achievement switch maps an Achievement to its display
 * name, a string code, a description or a sprite, and GetAchievementByCode turns a code back into
 * the enum. Per-world methods give level target times, level counts, titles, descriptions and
 * prices. Unknown inputs fall through to a fixed default rather than throwing. CurrentLevel,
 * CurrentWorld and Deaths hold mutable shared state that any caller can read or overwrite.
 */
using UnityEngine;

namespace Assets.Scripts
{
    /// <summary>
    /// Controls achievements, levels and general game information
    /// </summary>
    public static class GameGlobals
    {
        /// <summary>
        /// Sum of the per-world counts in GetLevelCount: 20 + 20 + 10 + 20 = 70. Keep it in step if
        /// a world's count changes.
        /// </summary>
        public const int TotalLevels = 70;
        /// <summary>
        /// Equals the eighteen cases each achievement switch below handles; adding an achievement
        /// means updating this and every switch.
        /// </summary>
        public const int TotalAchievements = 18;
        /// <summary>
        /// Identifier string for the high-score leaderboard, kept as given.
        /// </summary>
        public const string HighScoreKey = "LEADERBOARD_ID_HIGH_SCORE";

        /// <summary>
        /// Global current level and world, set and read by other code with no range check here.
        /// </summary>
        public static int CurrentLevel { get; set; }

        public static World CurrentWorld { get; set; }

        /// <summary>
        /// Static death counter; nothing in this class changes it.
        /// </summary>
        public static int Deaths;

        /// <summary>
        /// Returns the player-facing name. Any value without a case gives "[UNDEFINED]".
        /// </summary>
        public static string GetAchievementName(Achievement achievement)
        {
            switch (achievement)
            {
                case Achievement.FirsBlood:
                    return "First Blood";
                case Achievement.Explorer:
                    return "Explorer";
                case Achievement.FastLearner:
                    return "Fast Learner";
                case Achievement.GoodStart:
                    return "Good Start";
                case Achievement.ReadyForAction:
                    return "Ready For Action";
                case Achievement.Navigator:
                    return "Navigator";
                // The display name here is "Hard Core Play", not the enum member's name.
                case Achievement.HardCore:
                    return "Hard Core Play";
                case Achievement.Ace:
                    return "Ace";
                case Achievement.Discoverer:
                    return "Discoverer";
                case Achievement.Diligent:
                    return "Diligent";
                case Achievement.Flash:
                    return "Flash";
                case Achievement.Decision:
                    return "Decision You Will Regret";
                case Achievement.TooEasy:
                    return "Too Easy";
                case Achievement.Shortcut:
                    return "Shortcut";
                case Achievement.Wise:
                    return "Wise Decision";
                case Achievement.ArcadeHeight1:
                    return "Arcade Begginer";
                case Achievement.ArcadeHeight2:
                    return "Arcade Professional";
                case Achievement.ArcadeHeight3:
                    return "Arcade Master";
            }
            return "[UNDEFINED]";
        }

        /// <summary>
        /// Returns the platform achievement code. GetAchievementByCode inverts this mapping, so a
        /// code changed here must change there too or the round trip breaks.
        /// </summary>
        public static string GetAchievementCode(Achievement achievement)
        {
            switch (achievement)
            {
                    case Achievement.FirsBlood:
                    return "ACHIEVEMENT_ID_FIRST_BLOOD";
                    case Achievement.Explorer:
                    return "ACHIEVEMENT_ID_EXPLORER";
                    case Achievement.FastLearner:
                    return "ACHIEVEMENT_ID_FAST_LEARNER";
                    case Achievement.GoodStart:
                    return "ACHIEVEMENT_ID_GOOD_START";
                    case Achievement.ReadyForAction:
                    return "ACHIEVEMENT_ID_READY_FOR_ACTION";
                    case Achievement.Navigator:
                    return "ACHIEVEMENT_ID_NAVIGATOR";
                    case Achievement.HardCore:
                    return "ACHIEVEMENT_ID_HARD_CORE";
                    case Achievement.Ace:
                    return "ACHIEVEMENT_ID_ACE";
                    case Achievement.Discoverer:
                    return "ACHIEVEMENT_ID_DISCOVERER";
                    case Achievement.Diligent:
                    return "ACHIEVEMENT_ID_DILIGENT";
                    case Achievement.Flash:
                    return "ACHIEVEMENT_ID_FLASH";
                    case Achievement.Decision:
                    return "ACHIEVEMENT_ID_DECISION";
                    case Achievement.TooEasy:
                    return "ACHIEVEMENT_ID_TOO_EASY";
                    case Achievement.Shortcut:
                    return "ACHIEVEMENT_ID_SHORTCUT";
                    case Achievement.Wise:
                    return "ACHIEVEMENT_ID_WISE";
                    case Achievement.ArcadeHeight1:
                    return "ACHIEVEMENT_ID_ARCADE_HEIGHT_1";
                    case Achievement.ArcadeHeight2:
                    return "ACHIEVEMENT_ID_ARCADE_HEIGHT_2";
                    case Achievement.ArcadeHeight3:
                    return "ACHIEVEMENT_ID_ARCADE_HEIGHT_3";
            }
            // Unmapped values get "[UNDEFINED]", which GetAchievementByCode maps to null.
            return "[UNDEFINED]";
        }

        /// <summary>
        /// Reverse of GetAchievementCode. The match is exact and case-sensitive, and any other
        /// string, including null, gives null rather than throwing.
        /// </summary>
        public static Achievement? GetAchievementByCode(string code)
        {
            switch (code)
            {
                case "ACHIEVEMENT_ID_FIRST_BLOOD":
                    return Achievement.FirsBlood;
                case "ACHIEVEMENT_ID_EXPLORER":
                    return Achievement.Explorer;
                case "ACHIEVEMENT_ID_FAST_LEARNER":
                    return Achievement.FastLearner;
                case "ACHIEVEMENT_ID_GOOD_START":
                    return Achievement.GoodStart;
                case "ACHIEVEMENT_ID_READY_FOR_ACTION":
                    return Achievement.ReadyForAction;
                case "ACHIEVEMENT_ID_NAVIGATOR":
                    return Achievement.Navigator;
                case "ACHIEVEMENT_ID_HARD_CORE":
                    return Achievement.HardCore;
                case "ACHIEVEMENT_ID_ACE":
                    return Achievement.Ace;
                case "ACHIEVEMENT_ID_DISCOVERER":
                    return Achievement.Discoverer;
                case "ACHIEVEMENT_ID_DILIGENT":
                    return Achievement.Diligent;
                case "ACHIEVEMENT_ID_FLASH":
                    return Achievement.Flash;
                case "ACHIEVEMENT_ID_DECISION":
                    return Achievement.Decision;
                case "ACHIEVEMENT_ID_TOO_EASY":
                    return Achievement.TooEasy;
                case "ACHIEVEMENT_ID_SHORTCUT":
                    return Achievement.Shortcut;
                case "ACHIEVEMENT_ID_WISE":
                    return Achievement.Wise;
                case "ACHIEVEMENT_ID_ARCADE_HEIGHT_1":
                    return Achievement.ArcadeHeight1;
                case "ACHIEVEMENT_ID_ARCADE_HEIGHT_2":
                    return Achievement.ArcadeHeight2;
                case "ACHIEVEMENT_ID_ARCADE_HEIGHT_3":
                    return Achievement.ArcadeHeight3;
            }
            // The nullable return lets callers tell an unknown code apart from a real achievement.
            return null;
        }

        /// <summary>
        /// The text shown for each achievement. It only describes the unlock condition; nothing
        /// here checks it.
        /// </summary>
        public static string GetAchievementDescription(Achievement achievement)
        {
            switch (achievement)
            {
                case Achievement.FirsBlood:
                    return "Die for the first time.";
                case Achievement.Explorer:
                    return "Find bonus gear in the first Core level.";
                case Achievement.FastLearner:
                    return "Complete first 5 Core levels with rank of 2 or more.";
                case Achievement.GoodStart:
                    return "Complete first 10 Core levels.";
                case Achievement.ReadyForAction:
                    return "Complete all Core levels.";
                case Achievement.Navigator:
                    return "Complete all Maze levels.";
                case Achievement.HardCore:
                    return "Complete all Hardcore levels.";
                case Achievement.Ace:
                    return "Complete all Hardcore levels with rank of 3.";
                case Achievement.Discoverer:
                    return "Find all gears in Maze levels.";
                case Achievement.Diligent:
                    return "Get all gears in Core levels.";
                case Achievement.Flash:
                    return "Complete all Core levels in optimal time.";
                case Achievement.Decision:
                    return "Unlock Hardcore levels.";
                case Achievement.TooEasy:
                    return "Complete Hardcore level 10 with a rank of 3.";
                case Achievement.Shortcut:
                    return "Complete Core level 13 in 8 seconds or less.";
                case Achievement.Wise:
                    return "Unlock Mazes levels.";
                case Achievement.ArcadeHeight1:
                    return "Reach 200m height in Arcade.";
                case Achievement.ArcadeHeight2:
                    return "Reach 400m height in Arcade.";
                case Achievement.ArcadeHeight3:
                    return "Reach 600m height in Arcade.";

            }
            return "[UNDEFINED]";
        }

        /// <summary>
        /// Loads the icon from a Resources folder path on every call; nothing here caches it.
        /// Resources.Load returns null if no sprite exists at the path.
        /// </summary>
        public static Sprite GetAchievementSprite(Achievement achievement)
        {
            switch (achievement)
            {
                case Achievement.FirsBlood:
                    return UnityEngine.Resources.Load<Sprite>("Achievements/FirstBlood");
                case Achievement.Explorer:
                    return UnityEngine.Resources.Load<Sprite>("Achievements/Explorer");
                case Achievement.FastLearner:
                    return UnityEngine.Resources.Load<Sprite>("Achievements/FastLearner");
                case Achievement.GoodStart:
                    return UnityEngine.Resources.Load<Sprite>("Achievements/GoodStart");
                case Achievement.ReadyForAction:
                    return UnityEngine.Resources.Load<Sprite>("Achievements/ReadyForAction");
                case Achievement.Navigator:
                    return UnityEngine.Resources.Load<Sprite>("Achievements/Navigator");
                case Achievement.HardCore:
                    // This asset name, HardCorePlay, differs from the enum member name, so the
                    // path must match the asset exactly.
                    return UnityEngine.Resources.Load<Sprite>("Achievements/HardCorePlay");
                case Achievement.Ace:
                    return UnityEngine.Resources.Load<Sprite>("Achievements/Ace");
                case Achievement.Discoverer:
                    return UnityEngine.Resources.Load<Sprite>("Achievements/Discoverer");
                case Achievement.Diligent:
                    return UnityEngine.Resources.Load<Sprite>("Achievements/Diligent");
                case Achievement.Flash:
                    return UnityEngine.Resources.Load<Sprite>("Achievements/Flash");
                case Achievement.Decision:
                    // Like HardCore and Wise, this path uses the asset's own name as written, not
                    // the enum name.
                    return UnityEngine.Resources.Load<Sprite>("Achievements/DecsionYouWillRegret");
                case Achievement.TooEasy:
                    return UnityEngine.Resources.Load<Sprite>("Achievements/TooEasy");
                case Achievement.Shortcut:
                    return UnityEngine.Resources.Load<Sprite>("Achievements/Shortcut");
                case Achievement.Wise:
                    return UnityEngine.Resources.Load<Sprite>("Achievements/WiseDecision");
                case Achievement.ArcadeHeight1:
                    return UnityEngine.Resources.Load<Sprite>("Achievements/ArcadeHeight1");
                case Achievement.ArcadeHeight2:
                    return UnityEngine.Resources.Load<Sprite>("Achievements/ArcadeHeight2");
                case Achievement.ArcadeHeight3:
                    return UnityEngine.Resources.Load<Sprite>("Achievements/ArcadeHeight3");
            }
            // Unmapped values yield no sprite, so callers need to handle null.
            return null;
        }

        /// <summary>
        /// Level target times in seconds, relative to world and level
        /// </summary>
        public static int GetLevelTime(World world, int level)
        {
            // Returns the target completion time in seconds for a level. It switches first on
            // world, then on a zero-based level index from 0 to 19.
            switch (world)
            {
                //core
                case World.Core:
                    switch (level)
                    {
                        case 0:
                            return 10;
                        case 1:
                            return 10;
                        case 2:
                            return 10;
                        case 3:
                            return 16;
                        case 4:
                            return 11;
                        case 5:
                            return 14;
                        case 6:
                            return 20;
                        case 7:
                            return 16;
                        case 8:
                            return 30;
                        case 9:
                            return 18;
                        case 10:
                            return 20;
                        case 11:
                            return 48;
                        case 12:
                            return 18;
                        case 13:
                            // For example, Core level index 13 has a target of 25 seconds.
                            return 25;
                        case 14:
                            return 16;
                        case 15:
                            return 24;
                        case 16:
                            return 20;
                        case 17:
                            return 40;
                        case 18:
                            return 30;
                        case 19:
                            return 22;
                    }
                    // A level index outside 0 to 19 breaks out of the world switch and reaches the
                    // shared default.
                    break;
                case World.HardCore:
                    switch (level)
                    {
                        case 0:
                            return 18;
                        case 1:
                            return 10;
                        case 2:
                            return 16;
                        case 3:
                            return 11;
                        case 4:
                            return 20;
                        case 5:
                            return 18;
                        case 6:
                            return 26;
                        case 7:
                            return 12;
                        case 8:
                            return 17;
                        case 9:
                            return 15;
                        case 10:
                            return 16;
                        case 11:
                            return 22;
                        case 12:
                            return 33;
                        case 13:
                            return 32;
                        case 14:
                            return 20;
                        case 15:
                            return 42;
                        case 16:
                            return 12;
                        case 17:
                            return 24;
                        case 18:
                            return 32;
                        case 19:
                            return 20;
                    }
                    break;
                // The Puzzle table holds the same twenty values as the HardCore table.
                case World.Puzzle:
                    switch (level)
                    {
                        case 0:
                            return 18;
                        case 1:
                            return 10;
                        case 2:
                            return 16;
                        case 3:
                            return 11;
                        case 4:
                            return 20;
                        case 5:
                            return 18;
                        case 6:
                            return 26;
                        case 7:
                            return 12;
                        case 8:
                            return 17;
                        case 9:
                            return 15;
                        case 10:
                            return 16;
                        case 11:
                            return 22;
                        case 12:
                            return 33;
                        case 13:
                            return 32;
                        case 14:
                            return 20;
                        case 15:
                            return 42;
                        case 16:
                            return 12;
                        case 17:
                            return 24;
                        case 18:
                            return 32;
                        case 19:
                            return 20;
                    }
                    break;
                // Blueprint has its own table, with the longest targets at 40 seconds (indexes 0,
                // 9 and 19).
                case World.Blueprint:
                    switch (level)
                    {
                        case 0:
                            return 40;
                        case 1:
                            return 30;
                        case 2:
                            return 13;
                        case 3:
                            return 30;
                        case 4:
                            return 24;
                        case 5:
                            return 33;
                        case 6:
                            return 22;
                        case 7:
                            return 23;
                        case 8:
                            return 30;
                        case 9:
                            return 40;
                        case 10:
                            return 17;
                        case 11:
                            return 25;
                        case 12:
                            return 24;
                        case 13:
                            return 30;
                        case 14:
                            return 22;
                        case 15:
                            return 42;
                        case 16:
                            return 22;
                        case 17:
                            return 21;
                        case 18:
                            return 23;
                        case 19:
                            return 40;
                    }
                    break;
            }
            // Any world without a case, or any index outside a table, gets 20 seconds.
            return 20;
        }

        /// <summary>
        /// Number of levels per world. Core, HardCore and Blueprint share one return through
        /// stacked case labels.
        /// </summary>
        public static int GetLevelCount(World world)
        {
            switch (world)
            {
                case World.Core:
                case World.HardCore:
                case World.Blueprint:
                    return 20;
                case World.Puzzle:
                    return 10;
            }
            // Unknown worlds report 0 levels.
            return 0;
        }

        /// <summary>
        /// Display title for a world. Puzzle is shown as "Mazes" and HardCore as "Hard core";
        /// unknown worlds give "Undefined".
        /// </summary>
        public static string GetWorldTitle(World world)
        {
            switch (world)
            {
                case World.Core:
                    return "Core";
                case World.HardCore:
                    return "Hard core";
                case World.Puzzle:
                    return "Mazes";
                case World.Blueprint:
                    return "Blueprint";
            }
            return "Undefined";
        }

        /// <summary>
        /// Multi-line blurb for a world's info panel, with the embedded "\n" marking line breaks.
        /// The level counts in the text are typed by hand, so they must be kept equal to
        /// GetLevelCount.
        /// </summary>
        public static string GetWorldDescription(World world)
        {
            switch (world)
            {
                case World.Core:
                    return "Base levels, introduces traps and game mechanics. \n Difficulty: Easy \n Levels: 20 \n Special features: none";
                case World.HardCore:
                    return "Extremely difficult levels, prepare for a true challenge! \n Difficulty: Hard \n Levels: 20 \n Special features: none";
                case World.Puzzle:
                    return "Slow paced levels, prepare to solve puzzles and explore mazes! \n Difficulty: Medium hard \n Levels: 10 \n Special features: no time constraint, but only 2 gears per level";
                case World.Blueprint:
                    return "Change of color! Some new traps and fast phase. \n Difficulty: Medium \n Levels: 20 \n Special features: blue and white colors";
            }
            // Unknown worlds get an empty description.
            return string.Empty;
        }

        /// <summary>
        /// Unlock cost of a world, with one price table for Android and another for every other
        /// platform. Core is free on both.
        /// </summary>
        public static int GetWorldCost(World world)
        {
            // Application.platform is read at call time, so the same build returns Android prices
            // only when running on Android.
            if (Application.platform == RuntimePlatform.Android)
            {
                switch (world)
                {
                    case World.Core:
                        return 0;
                    case World.HardCore:
                        return 20;
                    case World.Puzzle:
                        return 10;
                    case World.Blueprint:
                        return 20;
                }
                // On Android, a world without a case costs 20.
                return 20;
            }

            // On other platforms HardCore and Blueprint cost 50 and Puzzle 20, against 20 and 10
            // on Android.
            switch (world)
            {
                case World.Core:
                    return 0;
                case World.HardCore:
                    return 50;
                case World.Puzzle:
                    return 20;
                case World.Blueprint:
                    return 50;
            }
            // Outside Android, a world without a case also costs 20.
            return 20;
        }

        /// <summary>
        /// Real-money price per world. Only Blueprint and HardCore have one, at 0.99.
        /// </summary>
        public static float GetWorldPriceReal(World world)
        {
            switch (world)
            {
                case World.Blueprint:
                    return 0.99f;
                case World.HardCore:
                    return 0.99f;
                // Every other world, including Core and Puzzle, gives 0.
                default:
                    return 0f;
            }
        }
    }
}
