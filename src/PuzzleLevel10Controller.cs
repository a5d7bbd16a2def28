/*
 * Drives a long puzzle level from trap buttons, trigger regions and three timers. Initialize
 * creates the timers and registers four button handlers. HandleRegionEnter maps twelve region
 * names to hazards and afterwards switches off the entered region, except Region3. LevelUpdate
 * advances any started timer and runs its delayed action when it finishes. Region2, Region6 and
 * TrapButton4 start _timer1, _timer2 and _timer3, which later start two saws or three seekers.
 * Some handlers chain further work through ReachedDestination events, so hazards start in
 * sequence.
 */
using UnityEngine;
using Assets.Scripts;
using Assets.Scripts.Behaviours;

public class PuzzleLevel10Controller : LevelController
{
    protected Timer _timer1;
    protected Timer _timer2;
    protected Timer _timer3;
    protected Timer _timer4;

    protected override void Initialize()
    {
        base.Initialize();

        // _timer4 is never used.
        _timer1 = new Timer();
        _timer2 = new Timer();
        _timer3 = new Timer();

        // Starts MovingCircle1, then makes MovingSaw3 and MovingSaw4 non-cyclic and activates
        // them. TrapButton2 below activates the same two saws through the static Activate helper
        // without changing IsCyclic.
        TrapButtonBehaviour.AddOnClicked("TrapButton1", (b, behaviour) =>
        {

            MovingCircleBehaviour.Activate("MovingCircle1");

            MovingCircleBehaviour pendulum1 =
                GameObject.Find("MovingSaw3").GetComponent<MovingCircleBehaviour>();
            pendulum1.IsCyclic = false;
            pendulum1.IsActive = true;

            pendulum1 =
                GameObject.Find("MovingSaw4").GetComponent<MovingCircleBehaviour>();
            pendulum1.IsCyclic = false;
            pendulum1.IsActive = true;

        });

        TrapButtonBehaviour.AddOnClicked("TrapButton2", (b, behaviour) =>
        {

            MovingCircleBehaviour.Activate("MovingSaw3");
            MovingCircleBehaviour.Activate("MovingSaw4");

        });

        // Builds a two-stage chain: the button starts MovingCircle3, and its arrival starts
        // MovingSaw14. Each arrival of MovingSaw14 then retargets it left with Distance 5 as a
        // cyclic mover and activates it again.
        TrapButtonBehaviour.AddOnClicked("TrapButton3", (b, behaviour) =>
        {
            MovingCircleBehaviour c3 =
                GameObject.Find("MovingCircle3").GetComponent<MovingCircleBehaviour>();
            c3.IsActive = true;
            
            // Each run of this lambda subscribes another handler, because += adds to the handlers
            // already attached rather than replacing them.
            c3.ReachedDestination += (sender, args) =>
                {
                    MovingCircleBehaviour saw14 =
               GameObject.Find("MovingSaw14").GetComponent<MovingCircleBehaviour>();
                    saw14.IsActive = true;
                    
                    //oscillating moving circle
                    saw14.ReachedDestination += (o, eventArgs) =>
                    {
                        saw14.Direction = Direction.Left;
                        saw14.Distance = 5f;
                        saw14.IsCyclic = true;
                        saw14.SetDestination();
                        saw14.IsActive = true;
                    };
                };
        });

        // The 1.2f started on _timer3 here is what delays Seeker4 to Seeker6 until LevelUpdate
        // sees the timer finish.
        TrapButtonBehaviour.AddOnClicked("TrapButton4", (b, behaviour) =>
        {
            MovingCircleBehaviour.Activate("MovingSaw15");
            CameraController.Instance.ZoomOverTime(8.0f, 1.0f);
            _timer3.Start(1.2f);
        });
       
    }

    public override void HandleRegionEnter(string regionName, GameObject obj)
    {
        // Base handling runs first, and the level-specific branches below then run for the same
        // region.
        base.HandleRegionEnter(regionName, obj);

        // Every entered region is switched off at the end, including names that no branch matches,
        // unless a branch clears this flag. Only Region3 clears it, so its RegionBehaviour's
        // Active is left untouched.
        bool deactivateRegion = true;

        if (regionName == "Region1")
        {
            GameObject.Find("DeathCircle1").GetComponent<DeathCircleBehaviour>().IsActive = true;
           
        }
        if (regionName == "Region2")
        {
            // Only the timer starts here; MovingSaw1 and MovingSaw2 are activated by LevelUpdate
            // once it finishes.
            _timer1.Start(2f);

        }
        if (regionName == "Region3")
        {
            GameObject.Find("DeathCircle2").GetComponent<DeathCircleBehaviour>().IsActive = true;
            deactivateRegion = false;
        }
        if (regionName == "Region4")
        {
            MovingCircleBehaviour.Activate("MovingSaw5");
        
        }
        if (regionName == "Region5")
        {
            GameObject.Find("DeathCircle3").GetComponent<DeathCircleBehaviour>().IsActive = true;
        }
        if (regionName == "Region6")
        {
            MovingCircleBehaviour.Activate("MovingSaw6");
            // MovingSaw6 starts at once, while Seeker1 to Seeker3 start following only when
            // _timer2 finishes in LevelUpdate.
            _timer2.Start(1.2f);
        }
        if (regionName == "Region7")
        {
            MovingCircleBehaviour.Activate("MovingSaw7");
            MovingCircleBehaviour.Activate("MovingSaw8");
            MovingCircleBehaviour.Activate("MovingSaw9");
            MovingCircleBehaviour.Activate("MovingSaw10");
        }

        if (regionName == "Region8")
        {
            MovingCircleBehaviour.Activate("MovingCircle5");
            MovingCircleBehaviour.Activate("MovingSaw11");
            MovingCircleBehaviour.Activate("MovingSaw18");
            MovingCircleBehaviour.Activate("MovingSaw19");
        }

        if (regionName == "Region9")
        {
            MovingCircleBehaviour.Activate("MovingCircle2");
            MovingCircleBehaviour.Activate("MovingSaw12");
            MovingCircleBehaviour.Activate("MovingSaw13");
        }
        if (regionName == "Region10")
        {
            DeathCircleBehaviour.Activate("DeathCircle4");
            DeathCircleBehaviour.Activate("DeathCircle5");
            DeathCircleBehaviour.Activate("DeathCircle6");
            DeathCircleBehaviour.Activate("DeathCircle7");
        }
        if (regionName == "Region11")
        {
            // The values returned by Activate are kept so the lambda below can retarget these
            // exact saws when MovingCircle4 arrives.
            var saws = new[]
            {
                MovingCircleBehaviour.Activate("MovingSaw16"), 
                MovingCircleBehaviour.Activate("MovingSaw17")
            };
            var circle4 = MovingCircleBehaviour.Activate("MovingCircle4");
            // On arrival each saw is given Direction.Top and Distance 5, then SetDestination, then
            // IsActive, the same order used in the TrapButton3 chain.
            circle4.ReachedDestination += (sender, args) =>
            {
                foreach (var saw in saws)
                {
                    saw.Direction = Direction.Top;
                    saw.Distance = 5f;
                    saw.SetDestination();
                    saw.IsActive = true;
                }
            };
        }
        if (regionName == "Region12")
        {
            MovingCircleBehaviour.Activate("MovingSaw20");
        }

        if (deactivateRegion)
        {
            // Looks up the region object by the region's name, so each region's GameObject must
            // carry that name and a RegionBehaviour for the chained GetComponent call to succeed.
            GameObject.Find(regionName).GetComponent<RegionBehaviour>().Active = false;
        }

    }

    protected override void LevelUpdate()
    {
        base.LevelUpdate();

        // A timer is only updated once started, and it stops as it finishes, so each IsFinished
        // branch runs once.
        if (_timer1.IsStarted)
        {
            _timer1.Update();
            if (_timer1.IsFinished)
            {
                GameObject.Find("MovingSaw1").GetComponent<MovingCircleBehaviour>().IsActive = true;
                GameObject.Find("MovingSaw2").GetComponent<MovingCircleBehaviour>().IsActive = true;
            }
        }

        if (_timer2.IsStarted)
        {
            _timer2.Update();
            if (_timer2.IsFinished)
            {
                GameObject.Find("Seeker1").GetComponent<FollowBehaviour>().StartFollow();
                GameObject.Find("Seeker2").GetComponent<FollowBehaviour>().StartFollow();
                GameObject.Find("Seeker3").GetComponent<FollowBehaviour>().StartFollow();
            }
        }

        if (_timer3.IsStarted)
        {
            _timer3.Update();
            if (_timer3.IsFinished)
            {
                GameObject.Find("Seeker4").GetComponent<FollowBehaviour>().StartFollow();
                GameObject.Find("Seeker5").GetComponent<FollowBehaviour>().StartFollow();
                GameObject.Find("Seeker6").GetComponent<FollowBehaviour>().StartFollow();
            }
        }

    }

}
