/*
 * Checks the player's movement and contacts inside a minimal level that Traps builds, with an
 * optional callback that adds named colliders. Traps.Touch sends collision or trigger messages
 * between the player and those objects. Body always reads the Rigidbody2D of the current static
 * player. The tests cover running and jumping, ground contact across two colliders, gravity on
 * landing, jump spots, gears, deadly objects and move reporting.
 */
using System.Collections.Generic;
using Assets.Scripts;
using Assets.Scripts.Behaviours;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PlayerTests : GameTest
    {
        /// <summary>
        /// Read on each call, because PlayerBehaviour.Player is replaced whenever a new level is
        /// built.
        /// </summary>
        private static Rigidbody2D Body
        {
            get { return PlayerBehaviour.Player.GetComponent<Rigidbody2D>(); }
        }

        [Fact]
        public void RunsWithTheAxisAndJumpsOnlyFromTheGround()
        {
            Traps.Level<LevelController>();
            var player = PlayerBehaviour.Player;

            // Axis -1 sets a horizontal speed of -5 after one frame, with no vertical speed while
            // nothing has been touched.
            Engine.SetAxis("Horizontal", -1);
            Engine.Frame();
            Assert.Equal(new Vector2(-5, 0), Body.velocity);

            // A jump only works after a ground contact and gives a vertical speed of 10, leaving
            // the player in the air.
            Traps.Touch("Ground", "OnCollisionEnter2D");
            Engine.PressButton("Jump");
            Engine.Frame();
            Assert.Equal(new Vector2(-5, 10), Body.velocity);
            Assert.True(player.IsInAir);

            // In the air a second Jump is ignored: the manual y of 3 is kept, while x is set again
            // from the axis to -5.
            Body.velocity = new Vector2(0, 3);
            Engine.PressButton("Jump");
            Engine.Frame();
            Assert.Equal(new Vector2(-5, 3), Body.velocity);

            Traps.Touch("Ground", "OnCollisionExit2D");
            Assert.True(player.IsInAir);
        }

        [Fact]
        public void WalkingOntoTheNextGroundKeepsThePlayerStanding()
        {
            Traps.Level<LevelController>(() => Traps.Collider("Ground2"));
            var player = PlayerBehaviour.Player;

            // Ground contacts are counted, not flagged. Leaving Ground while still on Ground2
            // keeps the player standing, and only leaving the last one puts them in the air.
            Traps.Touch("Ground", "OnCollisionEnter2D");
            Traps.Touch("Ground2", "OnCollisionEnter2D");
            Traps.Touch("Ground", "OnCollisionExit2D");
            Assert.False(player.IsInAir);
            Traps.Touch("Ground2", "OnCollisionExit2D");
            Assert.True(player.IsInAir);
        }

        [Fact]
        public void LandingTakesTheDefaultGravityWhichAlsoTurnsTheJump()
        {
            Traps.Level<LevelController>();
            // Landing copies DefaultGravityScale into the body. The jump follows the sign of
            // gravity, so -1 turns the jump speed of 10 into -10.
            PlayerBehaviour.Player.DefaultGravityScale = -1;

            Traps.Touch("Ground", "OnCollisionEnter2D");
            Assert.Equal(-1, Body.gravityScale);
            Engine.PressButton("Jump");
            Engine.Frame();

            Assert.Equal(-10, Body.velocity.y);
        }

        [Fact]
        public void JumpSpotHoldsThePlayerStillThenDropsThemAndRecharges()
        {
            Traps.Level<LevelController>(() => Traps.JumpSpot("JumpSpot", 3, 4));
            var player = PlayerBehaviour.Player;
            var timer = GameObject.Find("TimerObject").GetComponent<Animator>();

            // Inside the spot at (3,4) the player is pinned with no gravity or velocity, despite
            // axis input, and the timer animation is on.
            Traps.Touch("JumpSpot");
            Engine.SetAxis("Horizontal", 1);
            Engine.Wait(2.9f);
            Assert.Equal(new Vector3(3, 4, 0), player.transform.position);
            Assert.Equal(0, Body.gravityScale);
            Assert.Equal(Vector2.zero, Body.velocity);
            Assert.True(timer.GetBool("IsActivated"));

            // Between 2.9 s and 3.1 s the hold ends: gravity goes back to 1, the player is in the
            // air and the timer is off.
            Engine.Wait(0.2f);
            Assert.Equal(1, Body.gravityScale);
            Assert.True(player.IsInAir);
            Assert.False(timer.GetBool("IsActivated"));

            // Leaving and entering again right away has no effect, so the spot needs time to
            // recharge after dropping the player.
            Traps.Touch("JumpSpot", "OnTriggerExit2D");
            Traps.Touch("JumpSpot");
            Assert.Equal(1, Body.gravityScale);

            // About 0.6 s later it holds again. Jumping out gives (0,10) and gravity 1.
            Engine.Wait(0.6f);
            Traps.Touch("JumpSpot");
            Assert.Equal(0, Body.gravityScale);
            Engine.PressButton("Jump");
            Engine.Frame();
            Assert.Equal(new Vector2(0, 10), Body.velocity);
            Assert.Equal(1, Body.gravityScale);
        }

        [Fact]
        public void GearsAreCountedAndTakenAway()
        {
            // Only the "Gear" tag marks the collider as a gear.
            Traps.Level<LevelController>(() => Traps.Collider("Gear").tag = "Gear");
            Traps.Touch("Gear");
            Engine.Frame();

            // After a frame the completion data records the gear, and the gear object is gone.
            Assert.True(CompletedLevelData.Instance.IsGearCollected);
            Assert.Null(GameObject.Find("Gear"));
        }

        [Fact]
        public void DeadlyObjectsKillOnceAndDisintegrationHidesThePlayerFirst()
        {
            // A collider on the "Deadly" layer kills on touch.
            Traps.Level<LevelController>(() => Traps.Collider("Saw").layer = LayerMask.NameToLayer("Deadly"));

            // Disintigrate is called before the touch. The renderer must be off and exactly one
            // death counted.
            PlayerBehaviour.Player.Disintigrate();
            Traps.Touch("Saw");

            Assert.False(PlayerBehaviour.Player.GetComponent<Renderer>().enabled);
            Assert.Equal(1, GameGlobals.Deaths);
        }

        [Fact]
        public void EachNewPositionIsReported()
        {
            Traps.Level<LevelController>();
            var moves = new List<Vector2>();
            PlayerBehaviour.Player.OnPlayerMove += (position, sender) => moves.Add(position);

            // The first frame has no move. After the position is set, two frames yield one report
            // at (1,2), so unchanged frames report nothing.
            Engine.Frame();
            PlayerBehaviour.Player.transform.position = new Vector3(1, 2, 0);
            Engine.Frames(2);

            Assert.Equal(new[] { new Vector2(1, 2) }, moves);
        }
    }
}
