/*
 * Builds the scene objects the trap tests use, placing each trap at a fixed default spot with the
 * children and components set up here. Level registers a scene named Test whose builder first lays
 * out the camera and level, then runs the caller's callback. It then loads that scene, runs one
 * frame and returns the current level cast to the requested controller type, so objects made in
 * the callback are in place for that first frame.
 */
using System;
using Assets.Scripts;
using Assets.Scripts.Behaviours;
using Assets.Scripts.Common;
using Host;
using UnityEngine;

namespace Tests
{
    /// <summary>
    /// Traps laid out as a level's scene would hold them, and a level scene to hold them.
    /// </summary>
    public static class Traps
    {
        /// <summary>
        /// Loads the host's level of that controller with the objects built here, and starts it.
        /// </summary>
        public static T Level<T>(Action build = null) where T : LevelController, new()
        {
            Engine.RegisterScene("Test", () =>
            {
                Scenes.BuildLevel<CameraController, T>();
                if (build != null)
                    build();
            });
            Engine.LoadScene("Test");
            Engine.Frame();
            return (T)LevelController.CurrentLevel;
        }

        /// <summary>
        /// Places the circle at (20, 0) with a Saw child on the Deadly layer. The circle is left
        /// inactive, so tests either activate it or set IsActive in their callback.
        /// </summary>
        public static MovingCircleBehaviour Circle(string name, Direction direction = Direction.Right, float distance = 2, int speed = 100)
        {
            var go = Scenes.Make(name, 20, 0);
            Scenes.Make("Saw", 0, 0, go).layer = LayerMask.NameToLayer("Deadly");
            var circle = go.AddComponent<MovingCircleBehaviour>();
            circle.Direction = direction;
            circle.Distance = distance;
            circle.Speed = speed;
            circle.IsActive = false;
            return circle;
        }

        /// <summary>
        /// Places the death circle at (-20, 0), apart from circles at (20, 0), with an AudioSource
        /// and children named State1 to State3, Spikes and ChargeCircle. It stays inactive until a
        /// test turns it on.
        /// </summary>
        public static DeathCircleBehaviour DeathCircle(string name)
        {
            var go = Scenes.Make(name, -20, 0);
            go.AddComponent<AudioSource>();
            foreach (var child in new[] { "State1", "State2", "State3", "Spikes", "ChargeCircle" })
                Scenes.Make(child, 0, 0, go);
            var circle = go.AddComponent<DeathCircleBehaviour>();
            circle.IsActive = false;
            return circle;
        }

        /// <summary>
        /// The default spot is (0, 5); Trigger adds the requested behaviour on such a collider.
        /// </summary>
        public static GameObject Collider(string name, float x = 0, float y = 5)
        {
            var go = Scenes.Make(name, x, y);
            go.AddComponent<BoxCollider2D>();
            return go;
        }

        public static T Trigger<T>(string name, float x = 0, float y = 5) where T : MonoBehaviour, new()
        {
            return Collider(name, x, y).AddComponent<T>();
        }

        /// <summary>
        /// Returns the Arc child, a Deadly collider one unit up, rather than the emitter, so tests
        /// can watch it switch on and off.
        /// </summary>
        public static GameObject Tesla(string name)
        {
            var tesla = Trigger<TeslaEmitterBehaviour>(name).gameObject;
            var arc = Scenes.Make("Arc", 0, 1, tesla);
            arc.AddComponent<BoxCollider2D>();
            arc.layer = LayerMask.NameToLayer("Deadly");
            return arc;
        }

        /// <summary>
        /// The Spike prefab gets a collider and a MovingObjectBehaviour before the shooter at (0,
        /// 10) takes it; the tests look for fired copies under the name Spike(Clone).
        /// </summary>
        public static SpikeShooterBehaviour SpikeShooter(string name)
        {
            var spike = Engine.Prefab("Spike");
            spike.AddComponent<BoxCollider2D>();
            spike.AddComponent<MovingObjectBehaviour>();
            var shooter = Scenes.Make(name, 0, 10).AddComponent<SpikeShooterBehaviour>();
            shooter.Spike = spike;
            return shooter;
        }

        public static JumpSpotBehaviour JumpSpot(string name, float x, float y)
        {
            var spot = Trigger<JumpSpotBehaviour>(name, x, y);
            Scenes.Make("TimerObject", 0, 0, spot.gameObject).AddComponent<Animator>();
            return spot;
        }

        /// <summary>
        /// The player enters (or with the other message leaves) the named object's trigger.
        /// </summary>
        public static void Touch(string name, string message = "OnTriggerEnter2D")
        {
            Engine.Contact(PlayerBehaviour.Player.gameObject, GameObject.Find(name), message);
        }
    }
}
