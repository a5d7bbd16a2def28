using System;
using System.Linq;
using System.Reflection;
using Assets.Scripts;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts from a reset engine with the host's scenes registered and the game's own
    /// static state cleared.
    /// </summary>
    public abstract class GameTest
    {
        protected GameTest()
        {
            Engine.Reset();
            Scenes.Register();
            foreach (var field in typeof(WindowsGate).GetFields(BindingFlags.Static | BindingFlags.NonPublic)
                         .Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)))
                field.SetValue(null, null);
            GameGlobals.Deaths = 0;
            GameGlobals.CurrentWorld = World.Core;
            GameGlobals.CurrentLevel = 0;
        }
    }
}
