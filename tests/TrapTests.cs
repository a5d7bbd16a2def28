/*
 * Drives each kind of trap through a small built level, then checks its position, state, layer and
 * events after set amounts of game time. Most tests create their objects in the callback passed to
 * Traps.Level, so those objects exist before its first frame runs. Each test then advances time
 * with Engine.Wait or Engine.Frame and reads values back. Objects are found again by name through
 * GameObject.Find, so names given at build time need to be unique in the scene. The two click
 * effect tests start from the menu instead and reach their objects through clicks.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts;
using Assets.Scripts.Behaviours;
using Assets.Scripts.Common;
using Host;
using UnityEngine;
using Xunit;
using State = Assets.Scripts.Behaviours.DeathCircleBehaviour.State;

namespace Tests
{
    public class TrapTests : GameTest
    {
        /// <summary>
        /// Traps.Circle creates the Saw child at the circle's own origin, so this gives the saw's
        /// world position.
        /// </summary>
        private static Vector3 SawOf(string name)
        {
            return GameObject.Find(name).GetChildObject("Saw").transform.position;
        }

        /// <summary>
        /// Each row pairs a direction with the offset expected for distance 2. Diagonals move 2
        /// along each axis, so the offset is not scaled down to length 2. The circle starts at (20,
        /// 0) and the mover at (5, 5), so TopRight expects (22, 2) and (7, 7).
        /// </summary>
        [Theory]
        [InlineData(Direction.Top, 0, 2)]
        [InlineData(Direction.TopRight, 2, 2)]
        [InlineData(Direction.Right, 2, 0)]
        [InlineData(Direction.BottomRight, 2, -2)]
        [InlineData(Direction.Bottom, 0, -2)]
        [InlineData(Direction.BottomLeft, -2, -2)]
        [InlineData(Direction.Left, -2, 0)]
        [InlineData(Direction.TopLeft, -2, 2)]
        public void MovingTrapsHeadDistanceAwayInTheirDirection(Direction direction, float x, float y)
        {
            MovingCircleBehaviour circle = null;
            MovingObjectBehaviour mover = null;
            Traps.Level<LevelController>(() =>
            {
                circle = Traps.Circle("Circle", direction);
                mover = Scenes.Make("Mover", 5, 5).AddComponent<MovingObjectBehaviour>();
                // The mover's target is its own object, so its destination is measured from the
                // mover's own position.
                mover.Target = mover.gameObject;
                mover.Direction = direction;
                mover.Distance = 2;
            });

            Assert.Equal(new Vector2(20 + x, y), circle.Destination);
            Assert.Equal(new Vector2(5 + x, 5 + y), mover.Destination);
        }

        [Fact]
        public void CircleStopsAtItsDestinationAndSaysSoOnce()
        {
            MovingCircleBehaviour circle = null;
            Traps.Level<LevelController>(() => circle = Traps.Circle("Circle"));
            var arrivals = 0;
            circle.ReachedDestination += (sender, args) => arrivals++;

            // The circle is built inactive, so after a second the saw is still at its start.
            Engine.Wait(1);
            Assert.Equal(new Vector3(20, 0, 0), SawOf("Circle"));
            // At speed 100 the saw covers about one unit a second. One second after activation it
            // is near x = 21. By 2.1 seconds it has reached 22, the start plus distance 2, and has
            // turned itself off.
            MovingCircleBehaviour.Activate("Circle");
            Engine.Wait(1);
            Assert.Equal(21, SawOf("Circle").x, 1);
            Engine.Wait(1.1f);
            Assert.Equal(new Vector3(22, 0, 0), SawOf("Circle"));
            Assert.False(circle.IsActive);
            // The extra second shows that resting at the destination does not raise
            // ReachedDestination a second time.
            Engine.Wait(1);
            Assert.Equal(1, arrivals);
        }

        [Fact]
        public void CyclicCircleGoesBackAndForthWaitingAtEachEnd()
        {
            Traps.Level<LevelController>(() =>
            {
                var circle = Traps.Circle("Circle");
                circle.IsCyclic = true;
                circle.IsActive = true;
                circle.DelayAtStart = 1;
                circle.DelayAtEnd = 1;
            });

            // With both delays at 1 and two seconds of travel each way, the saw holds at 20 for a
            // second and reaches 22 at about 3 seconds. It waits there until about 4 and is back
            // at 20 near 6. The checks at 0.9, 3.1, 3.9 and 6.1 seconds each fall inside one of
            // those spans.
            Engine.Wait(0.9f);
            Assert.Equal(20, SawOf("Circle").x);
            Engine.Wait(2.2f);
            Assert.Equal(22, SawOf("Circle").x);
            Engine.Wait(0.8f);
            Assert.Equal(22, SawOf("Circle").x);
            Engine.Wait(2.2f);
            Assert.Equal(20, SawOf("Circle").x);
            // A cyclic circle is still active after a full round trip.
            Assert.True(GameObject.Find("Circle").GetComponent<MovingCircleBehaviour>().IsActive);
        }

        [Fact]
        public void OneCycleCircleComesBackAndStopsWithoutArrivalEvent()
        {
            var arrivals = 0;
            Traps.Level<LevelController>(() =>
            {
                var circle = Traps.Circle("Circle");
                circle.OneCicle = true;
                circle.IsActive = true;
                circle.ReachedDestination += (sender, args) => arrivals++;
            });

            // The outward trip to 22 takes two seconds, and the third second brings the saw back
            // to about 21. By five seconds it is home at 20.
            Engine.Wait(3);
            Assert.Equal(21, SawOf("Circle").x, 1);
            Engine.Wait(2);

            Assert.Equal(20, SawOf("Circle").x);
            Assert.False(GameObject.Find("Circle").GetComponent<MovingCircleBehaviour>().IsActive);
            // Finishing the round trip switches the circle off without ReachedDestination, which
            // the one-way test sees fire once.
            Assert.Equal(0, arrivals);
        }

        [Fact]
        public void MovingObjectCarriesItsTargetAndResetBringsItBack()
        {
            MovingObjectBehaviour mover = null;
            Traps.Level<LevelController>(() =>
            {
                mover = Scenes.Make("Mover", 5, 5).AddComponent<MovingObjectBehaviour>();
                // The Javelin, a child of the mover, is the object that travels; the mover itself
                // is checked to stay at (5, 5).
                mover.Target = Scenes.Make("Javelin", 0, 0, mover.gameObject);
                mover.Direction = Direction.Bottom;
                mover.Distance = 3;
                // Speed 300 gives about three units a second. Half a second down from y = 5
                // therefore lands near 3.5, and the round trip over distance 3 takes about two
                // seconds.
                mover.Speed = 300;
                mover.OneCicle = true;
            });

            Engine.Wait(0.5f);
            Assert.InRange(mover.Target.transform.position.y, 3.3f, 3.6f);
            Assert.Equal(new Vector3(5, 5, 0), mover.transform.position);
            Engine.Wait(2);
            Assert.Equal(new Vector3(5, 5, 0), mover.Target.transform.position);
            Assert.False(mover.IsActive);

            // Moving the target away by hand shows that Reset actively puts it back at (5, 5),
            // rather than it simply never having moved.
            mover.Target.transform.position = new Vector3(0, 0, 0);
            mover.Reset();
            Assert.Equal(new Vector3(5, 5, 0), mover.Target.transform.position);
        }

        [Fact]
        public void DeathCircleChargesExpandsDeadlyAndCollapsesOnceActivated()
        {
            DeathCircleBehaviour circle = null;
            Traps.Level<LevelController>(() => circle = Traps.DeathCircle("DeathCircle1"));
            var spikes = GameObject.Find("Spikes");
            var deadly = LayerMask.NameToLayer("Deadly");

            // An inactive death circle stays collapsed through five seconds, with its spikes on
            // the harmless Circles layer.
            Engine.Wait(5);
            Assert.Equal(State.Collapsed, circle.CurrentState);
            Assert.Equal(LayerMask.NameToLayer("Circles"), spikes.layer);

            // After activation the test expects a charge lasting just over three seconds. Next
            // comes expanding, with the spikes on Deadly and the sound playing. It is expanded at
            // scale 3.2 by 3.76 seconds and collapsing by 4.36, still deadly. By 4.8 seconds it is
            // collapsed at scale 1 and off the Deadly layer.
            DeathCircleBehaviour.Activate("DeathCircle1");
            Engine.Wait(3.12f);
            Assert.Equal(State.Expanding, circle.CurrentState);
            Assert.Equal(deadly, spikes.layer);
            Assert.True(circle.GetComponent<AudioSource>().isPlaying);
            Engine.Wait(0.64f);
            Assert.Equal(State.Expanded, circle.CurrentState);
            Assert.Equal(3.2f, spikes.transform.localScale.x);
            Engine.Wait(0.6f);
            Assert.Equal(State.Collapsing, circle.CurrentState);
            Assert.Equal(deadly, spikes.layer);
            Engine.Wait(0.44f);
            Assert.Equal(State.Collapsed, circle.CurrentState);
            Assert.Equal(1, spikes.transform.localScale.x);
            Assert.NotEqual(deadly, spikes.layer);
        }

        [Fact]
        public void TurnedOffDeathCircleStopsAtOnceWhenCollapsedElseAfterItsCycle()
        {
            Traps.Level<LevelController>(() =>
            {
                // Charging is active but not deadly. Expanded is active and deadly, and is checked
                // to start in the Expanded state at full scale. Delayed sits in InitialDelay
                // because of its two-second delay.
                Traps.DeathCircle("Charging").IsActive = true;
                var expanded = Traps.DeathCircle("Expanded");
                expanded.IsActive = true;
                expanded.IsDeadly = true;
                Traps.DeathCircle("Delayed").InitialDelay = 2;
            });
            var charging = GameObject.Find("Charging").GetComponent<DeathCircleBehaviour>();
            var expanded = GameObject.Find("Expanded").GetComponent<DeathCircleBehaviour>();
            Assert.Equal(State.Expanded, expanded.CurrentState);
            Assert.Equal(3.2f, expanded.gameObject.GetChildObject("Spikes").transform.localScale.x);
            Assert.Equal(State.InitialDelay, GameObject.Find("Delayed").GetComponent<DeathCircleBehaviour>().CurrentState);

            // TurnOff deactivates the charging circle at once. The expanded one stays active past
            // 1.05 seconds but stops before 1.25, collapsed to scale 1 and back on the Circles
            // layer.
            charging.TurnOff();
            expanded.TurnOff();
            Assert.False(charging.IsActive);
            Engine.Wait(1.05f);
            Assert.True(expanded.IsActive);
            Engine.Wait(0.2f);
            Assert.False(expanded.IsActive);
            var spikes = expanded.gameObject.GetChildObject("Spikes");
            Assert.Equal(State.Collapsed, expanded.CurrentState);
            Assert.Equal(LayerMask.NameToLayer("Circles"), spikes.layer);
            Assert.Equal(1, spikes.transform.localScale.x);
        }

        [Fact]
        public void SeekerWaitsForThePlayerWithinItsDistanceThenSpeedsUpAfterThem()
        {
            FollowBehaviour seeker = null;
            Traps.Level<LevelController>(() =>
            {
                seeker = Scenes.Make("Seeker", 10, 0).AddComponent<FollowBehaviour>();
                seeker.Distance = 3;
                seeker.StartSpeed = 100;
                seeker.MaxSpeed = 300;
                seeker.AccelerationTime = 1;
            });

            // The seeker's final position puts the player at x = 0. At ten units away, beyond
            // Distance 3, the seeker does not follow; moving it to x = 3 brings the player within
            // range.
            Engine.Wait(1);
            Assert.False(seeker.IsFollowing);
            seeker.transform.position = new Vector3(3, 0, 0);
            // Here speeds 100 and 300 work out to one and three units a second, reached over
            // AccelerationTime 1. Speeding up evenly from 1 to 2 during the first half second
            // covers 0.75 units, so the 2.2 to 2.3 range brackets x = 2.25.
            Engine.Wait(0.5f);
            Assert.True(seeker.IsFollowing);
            Assert.InRange(seeker.transform.position.x, 2.2f, 2.3f);
            // By two seconds it has reached the player at x = 0.
            Engine.Wait(1.5f);
            Assert.Equal(0, seeker.transform.position.x, 3);
        }

        [Fact]
        public void PathFollowingSeekerTakesThePlayersWay()
        {
            FollowBehaviour seeker = null;
            Traps.Level<LevelController>(() =>
            {
                seeker = Scenes.Make("Seeker", 0, -3).AddComponent<FollowBehaviour>();
                seeker.IsPointFollow = true;
                seeker.IsActive = false;
                seeker.StartSpeed = seeker.MaxSpeed = 400;
            });
            var player = PlayerBehaviour.Player.transform;

            seeker.IsActive = true;
            // The player is set to (0, 4) and then (6, 4) on successive frames, so each position
            // lasts exactly one frame.
            seeker.StartFollow();
            foreach (var point in new[] { new Vector3(0, 4, 0), new Vector3(6, 4, 0) })
            {
                player.position = point;
                Engine.Frame();
            }
            // A straight line from (0, -3) to (6, 4) stays below y = -1.8 while x is under 1. A
            // highest y above 3.7 in that band therefore shows the seeker climbed to near (0, 4)
            // before turning right.
            var highest = 0f;
            for (int frame = 0; frame < 200; frame++)
            {
                Engine.Frame();
                if (seeker.transform.position.x < 1)
                    highest = System.Math.Max(highest, seeker.transform.position.y);
            }

            Assert.True(highest > 3.7f);
            Assert.Equal(new Vector3(6, 4, 0), seeker.transform.position);
        }

        [Fact]
        public void TeslaArcGoesOnAndOff()
        {
            GameObject arc = null;
            Traps.Level<LevelController>(() => arc = Traps.Tesla("Tesla1"));

            // Deactivate is called by object name and Activate on the component; both toggle the
            // Arc child returned by Traps.Tesla.
            TeslaEmitterBehaviour.Deactivate("Tesla1");
            Assert.False(arc.activeSelf);
            GameObject.Find("Tesla1").GetComponent<TeslaEmitterBehaviour>().Activate();
            Assert.True(arc.activeSelf);
        }

        [Fact]
        public void SpikeShooterFiresEveryIntervalOnceActive()
        {
            Traps.Level<LevelController>(() =>
            {
                var shooter = Traps.SpikeShooter("Shooter");
                shooter.Direction = Direction.Bottom;
                shooter.Distance = 4;
                shooter.Speed = 400;
                shooter.Interval = 2;
            });
            // Before activation, no spike is fired.
            Engine.Wait(1);
            Assert.Null(GameObject.Find("Spike(Clone)"));

            // Fired down from y = 10 at four units a second, the spike is near y = 8 after half a
            // second. It is gone by 1.1 seconds, after the one second that distance 4 takes. A new
            // one is out by 2.1 seconds, one interval of 2 after the first.
            SpikeShooterBehaviour.Activate("Shooter");
            Engine.Wait(0.5f);
            var spike = GameObject.Find("Spike(Clone)");
            Assert.Equal(LayerMask.NameToLayer("Deadly"), spike.layer);
            Assert.InRange(spike.transform.position.y, 7.9f, 8.2f);
            Engine.Wait(0.6f);
            Assert.Null(GameObject.Find("Spike(Clone)"));
            Engine.Wait(1);
            Assert.NotNull(GameObject.Find("Spike(Clone)"));
        }

        [Fact]
        public void TrapButtonIsPressedByTheFirstAndReleasedByTheLastOnIt()
        {
            var events = new List<string>();
            Traps.Level<LevelController>(() =>
            {
                Traps.Trigger<TrapButtonBehaviour>("Button");
                Traps.Collider("Box");
            });
            var button = GameObject.Find("Button").GetComponent<TrapButtonBehaviour>();
            // The handler writes its first argument into the text, so a press logs True and a
            // release logs False.
            button.TrapButtonDeactivated += (activated, sender) => events.Add("released " + activated);
            TrapButtonBehaviour.AddOnClicked("Button", (activated, sender) => events.Add("pressed " + activated));
            var box = GameObject.Find("Box");

            // The player presses the button. The box arriving and the player leaving add nothing,
            // because the box is still on it; only the box leaving releases it.
            Traps.Touch("Button");
            Engine.Contact(box, button.gameObject, "OnTriggerEnter2D");
            Traps.Touch("Button", "OnTriggerExit2D");
            Assert.Equal(new[] { "pressed True" }, events);
            Engine.Contact(box, button.gameObject, "OnTriggerExit2D");

            Assert.Equal(new[] { "pressed True", "released False" }, events);
        }

        [Fact]
        public void RegionTellsTheLevelWhatEntersAndLeavesWhileActive()
        {
            var level = Traps.Level<RecordingLevel>(() => Traps.Trigger<RegionBehaviour>("Region1"));

            Traps.Touch("Region1");
            Traps.Touch("Region1", "OnTriggerExit2D");
            // Once inactive, the region reports nothing to the level, so only the first two
            // contacts are recorded.
            GameObject.Find("Region1").GetComponent<RegionBehaviour>().Active = false;
            Traps.Touch("Region1");

            Assert.Equal(new[] { "enter Region1 Player", "exit Region1 Player" }, level.Calls);
        }

        [Fact]
        public void GatesTurnAtTheirSpeed()
        {
            Traps.Level<LevelController>(() => Traps.Collider("Gate").AddComponent<RotationBehaviour>().Speed = -90);
            Engine.Wait(1);

            // A speed of -90 held for one second turns the gate to -90 degrees, which eulerAngles
            // reports as 270 within its 0 to 360 range.
            Assert.InRange(GameObject.Find("Gate").transform.eulerAngles.z, 268, 270.1f);
        }

        [Fact]
        public void PathStretchesFromTheSawToTheDestination()
        {
            Traps.Level<LevelController>(() =>
            {
                var circle = Traps.Circle("Circle", Direction.Top, 4);
                foreach (var part in new[] { "PathEnd", "PathBeginning", "Path" })
                    Scenes.Make(part, 0, 0, circle.gameObject).AddComponent<SpriteRenderer>();
                // PathBehaviour is added after the three path pieces, so the pieces already exist
                // as children when it starts.
                circle.gameObject.AddComponent<PathBehaviour>();
            });

            var end = GameObject.Find("PathEnd").transform;
            var beam = GameObject.Find("Path").transform;
            // The saw sits at (20, 0), and Top with distance 4 puts the destination at (20, 4).
            // The end piece goes there facing 270 degrees and the beginning faces 90. The beam is
            // centred at (20, 2), halfway between.
            Assert.Equal(new Vector3(20, 4, 0), end.position);
            Assert.Equal(270, end.eulerAngles.z, 1);
            Assert.Equal(90, GameObject.Find("PathBeginning").transform.eulerAngles.z, 1);
            Assert.Equal(new Vector3(3, 1, 1), beam.localScale);
            Assert.Equal(new Vector3(20, 2, 0), beam.position);
        }

        [Fact]
        public void SmallerTrapsMoveLookAndSpin()
        {
            Traps.Level<LevelController>(() =>
            {
                Scenes.Make("DeathSaw", 0, -8).AddComponent<ArcadeDeathSawBehaviour>().Speed = 150;
                var variation = Scenes.Make("Wall").AddComponent<TextureVariation>();
                variation.gameObject.AddComponent<SpriteRenderer>();
                variation.SpriteVariations = new[] { new Sprite { name = "Plain" }, new Sprite { name = "Cracked" } };
                variation.CurrentVariation = 1;
                Scenes.Make("Coin").AddComponent<Rotate>();
            });
            Engine.Wait(2);

            // Speed 150 moves the saw 1.5 units a second, so two seconds take it from y = -8 up to
            // -5.
            Assert.Equal(-5, GameObject.Find("DeathSaw").transform.position.y, 1);
            // CurrentVariation 1 selects the second sprite in SpriteVariations.
            Assert.Equal("Cracked", GameObject.Find("Wall").GetComponent<SpriteRenderer>().sprite.name);
            // After two seconds the coin is expected to have turned about 200 degrees around y.
            Assert.InRange(GameObject.Find("Coin").transform.eulerAngles.y, 199.9f, 202.1f);
        }

        [Fact]
        public void ClickEffectsCopyTheirTargetGrowFadeAndGo()
        {
            StartMenu();
            var target = GameObject.Find("Btn_Play");
            // The effect is expected one sorting order above its target, so setting 2 here makes 3
            // the value to check.
            target.GetComponent<SpriteRenderer>().sortingOrder = 2;
            Click("Btn_Play");
            var effect = GameObject.Find("ImpactEffect(Clone)");
            Engine.Frame();
            var sprite = effect.GetComponent<SpriteRenderer>();
            Assert.Equal("Btn_Play", sprite.sprite.name);
            Assert.Equal(3, sprite.sortingOrder);
            // At 0.38 seconds the copy is expected to have grown to about 1.5 and faded to alpha
            // 0.4.
            Engine.Wait(0.38f);
            Assert.Equal(1.5f, effect.transform.localScale.x, 1);
            Assert.Equal(0.4f, sprite.color.a, 1);

            var text = Scenes.Make("Caption", 3, 4);
            text.AddComponent<TextMesh>().text = "Play";
            var copy = Scenes.Make("CaptionEffect");
            copy.AddComponent<TextMesh>();
            // With Duration 1 and MaxScale 3, half a second in puts the copy at scale 2, halfway
            // from 1 to 3. At that point it shows the target's text at the target's position (3,
            // 4). By 1.1 seconds it has removed itself.
            var textEffect = copy.AddComponent<ClickTextFeedbackEffect>();
            textEffect.Target = text;
            textEffect.Duration = 1;
            textEffect.MaxScale = 3;
            Engine.Wait(0.5f);
            Assert.Equal("Play", copy.GetComponent<TextMesh>().text);
            Assert.Equal(new Vector3(3, 4, 0), copy.transform.position);
            Assert.Equal(2, copy.transform.localScale.x, 1);
            Engine.Wait(0.6f);
            Assert.Null(GameObject.Find("CaptionEffect"));
            // The button's impact effect, spawned about 1.5 seconds earlier, is gone by now too.
            Assert.Null(GameObject.Find("ImpactEffect(Clone)"));
        }

        [Fact]
        public void LevelButtonEffectGrowsByItsDifference()
        {
            StartMenu();
            Click("Btn_Play");
            Settle();
            Click("Btn_Core");
            Settle();

            // The level button at index 6 is pressed. Its effect is expected to show the label 7
            // and, after 0.3 seconds, to be near scale 1.4 and alpha 0.4.
            Engine.Send(Object.FindObjectsOfType<LevelGridButtonBehaviuor>()[6].gameObject, "OnMouseDown");
            Engine.Wait(0.3f);

            var effect = GameObject.Find("LevelFeedback(Clone)");
            Assert.Equal("7", effect.GetComponentInChildren<TextMesh>().text);
            Assert.Equal(1.4f, effect.transform.localScale.x, 1);
            Assert.Equal(0.4f, effect.GetComponent<SpriteRenderer>().color.a, 1);
        }

        /// <summary>
        /// A level controller that records each region enter and exit as text, such as "enter
        /// Region1 Player", in the order they arrive, so a test can compare the whole sequence at
        /// once.
        /// </summary>
        public class RecordingLevel : LevelController
        {
            public readonly List<string> Calls = new List<string>();

            public override void HandleRegionEnter(string regionName, GameObject obj)
            {
                Calls.Add("enter " + regionName + " " + obj.name);
            }

            public override void HandleRegionExit(string regionName, GameObject obj)
            {
                Calls.Add("exit " + regionName + " " + obj.name);
            }
        }
    }
}
