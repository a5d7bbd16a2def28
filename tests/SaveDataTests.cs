/*
 * Checks SaveData's stored progress. One test writes every kind of value to a temporary prefs file
 * and reads it again. The others check the ratings arrays, the floor on gears, and world locks,
 * where Core and Arcade can't be locked. Unset ratings and times read as -1.
 */
using System.IO;
using Assets.Scripts;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SaveDataTests : GameTest
    {
        [Fact]
        public void ProgressIsStillThereAfterThePrefsFileIsReadAgain()
        {
            var file = Path.GetTempFileName();
            // Pointing the engine at a fresh temp file makes every following write go there.
            Engine.PlayerPrefsFile = file;
            SaveData.SetRating(World.Core, 3, 2);
            SaveData.SetTime(World.Core, 3, 12.5f);
            SaveData.AddGears(7);
            SaveData.UnlockWorld(World.Puzzle);
            SaveData.SetArcadeHeight(250.5f);
            SaveData.SetRated();
            SaveData.SetLogedOnce();

            // Assigning the same file again reloads it, so each assertion below reads what came
            // back from the file.
            Engine.PlayerPrefsFile = file;

            Assert.Equal(2, SaveData.GetRating(World.Core, 3));
            // A level never written reads -1 for both rating and time.
            Assert.Equal(-1, SaveData.GetRating(World.Core, 4));
            Assert.Equal(12.5f, SaveData.GetTime(World.Core, 3));
            Assert.Equal(-1, SaveData.GetTime(World.Core, 4));
            Assert.Equal(7, SaveData.GetCurrentGears());
            Assert.True(SaveData.IsWorldUnlocked(World.Puzzle));
            Assert.Equal(250.5f, SaveData.GetArcadeHeight());
            Assert.True(SaveData.IsRated());
            Assert.True(SaveData.IsLogedOnce());
            File.Delete(file);
        }

        [Fact]
        public void RatingsListEveryLevelOfTheWorldInOrder()
        {
            SaveData.SetRating(World.Puzzle, 9, 2);

            var ratings = SaveData.GetRatings(World.Puzzle);

            // The array length is the world's level count: 10 for Puzzle and 20 for Blueprint.
            // Slots without a rating hold -1.
            Assert.Equal(10, ratings.Length);
            Assert.Equal(2, ratings[9]);
            Assert.Equal(-1, ratings[0]);
            Assert.Equal(20, SaveData.GetRatings(World.Blueprint).Length);
        }

        [Fact]
        public void RemovingMoreGearsThanHeldLeavesNone()
        {
            SaveData.AddGears(5);
            SaveData.RemoveGears(3);
            Assert.Equal(2, SaveData.GetCurrentGears());

            // Gears never go below zero: 5 minus 3 leaves 2, and removing 8 from 2 leaves 0.
            SaveData.RemoveGears(8);
            Assert.Equal(0, SaveData.GetCurrentGears());
        }

        [Fact]
        public void CoreAndArcadeStayOpenWhileOtherWorldsLockAndUnlock()
        {
            // LockWorld has no effect on Core and Arcade. HardCore starts locked and follows lock
            // and unlock calls.
            SaveData.LockWorld(World.Core);
            SaveData.LockWorld(World.Arcade);
            Assert.True(SaveData.IsWorldUnlocked(World.Core));
            Assert.True(SaveData.IsWorldUnlocked(World.Arcade));

            Assert.False(SaveData.IsWorldUnlocked(World.HardCore));
            SaveData.UnlockWorld(World.HardCore);
            Assert.True(SaveData.IsWorldUnlocked(World.HardCore));
            SaveData.LockWorld(World.HardCore);
            Assert.False(SaveData.IsWorldUnlocked(World.HardCore));
        }
    }
}
