using System;
using System.Collections.Generic;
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

        protected static bool InputEnabled
        {
            get { return GameController.Instance.IsInputEnabled; }
        }

        protected static Vector3 CameraPosition
        {
            get { return CameraController.Instance.transform.position; }
        }

        /// <summary>
        /// Loads a scene for that world and level, as the menu chose them, and runs its first frame.
        /// </summary>
        protected static void LoadScene(string scene, World world, int level = 0)
        {
            GameGlobals.CurrentWorld = world;
            GameGlobals.CurrentLevel = level;
            Engine.LoadScene(scene);
            Engine.Frame();
        }

        /// <summary>
        /// Loads the menu and lets it fade in.
        /// </summary>
        protected static void StartMenu()
        {
            Engine.LoadScene("Menu");
            Engine.Wait(1);
        }

        protected static void Escape()
        {
            Engine.PressKey("escape");
            Engine.Frame();
        }

        protected static void Click(string name)
        {
            Engine.Send(GameObject.Find(name), "OnMouseDown");
        }

        /// <summary>
        /// Clicks the GUI button with that text or image, then lets the GUI draw what follows.
        /// </summary>
        protected static void Gui(string text)
        {
            Engine.ClickGui(text);
            Engine.Frames(2);
        }

        protected static string Text(string name)
        {
            return GameObject.Find(name).GetComponent<TextMesh>().text;
        }

        /// <summary>
        /// Runs frames until the menu takes input again; the camera's positions on the way.
        /// </summary>
        protected static List<Vector3> Settle()
        {
            var path = new List<Vector3>();
            for (int frame = 0; frame < 500 && !InputEnabled; frame++)
            {
                Engine.Frame();
                path.Add(CameraPosition);
            }
            return path;
        }
    }
}
