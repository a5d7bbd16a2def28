/*
 * Makes an object wait until its tagged target comes within Distance, then chase it at a speed
 * that ramps from StartSpeed to MaxSpeed. Speeds are divided by 100 to get units per second. In
 * point-follow mode it queues the positions the player reports once the chase has begun, walks
 * through them in order, and heads straight for the target whenever none are queued.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Behaviours;
using UnityEngine;
using Random = UnityEngine.Random;

public class FollowBehaviour : MonoBehaviour
{

    public bool IsActive = true;

    public float Distance = 2;
    
    public string TargetTag = "Player";

    public float StartSpeed = 100;

    public float MaxSpeed = 500;

    public float AccelerationTime = 5;

    public bool IsFollowing = false;

    public bool IsPointFollow = false;

    protected List<Vector2> _points; 

    protected GameObject target;

    protected float speed;

    protected float accelerationSpeed;

    protected bool accelerating = false;

    private void Start()
    {
        Init();
    }

    protected virtual void Init()
    {
        if (IsPointFollow)
        {
            PlayerBehaviour player = PlayerBehaviour.Player;

            _points = new List<Vector2>();

            // Only in point-follow mode, and the handler ignores positions until following starts.
            player.OnPlayerMove += OnPlayerMove; 
        }

        target = GameObject.FindWithTag(TargetTag);

        // Units per second gained each second; e.g. (500 − 100) / 5 / 100 = 0.8, taking speed from
        // 1 to 5 in 5 s.
        accelerationSpeed = (MaxSpeed - StartSpeed) / AccelerationTime / 100;
    }

    private void OnPlayerMove(Vector2 pos, PlayerBehaviour sender)
    {
        if (!IsFollowing)
        {
            return;
        }

        _points.Add(pos);
    }

    protected virtual void Update()
    {
        if (!IsActive)
            return;

        if (!IsFollowing)
        {
            // Uses 3D distance, so a z offset counts too.
            if (Vector3.Distance(transform.position, target.transform.position) <= Distance)
            {
                StartFollow();
            }
        }
        else
        {
            if (accelerating)
            {
                speed += accelerationSpeed * Time.deltaTime;
                // Clamps at the top speed and stops ramping.
                if (speed >= MaxSpeed / 100)
                {
                    speed = MaxSpeed / 100;
                    accelerating = false;
                }
            }

            if (IsPointFollow && _points.Count > 0)
            {
                transform.position = Vector3.MoveTowards(transform.position, _points[0],
                    speed * Time.deltaTime);

                // A point counts as reached within 0.25 units and is dropped from the front of the
                // queue.
                if (Vector3.Distance(transform.position, _points[0]) <= 0.25f)
                {
                    _points.RemoveAt(0);
                }
            }
            else
            {
                transform.position = Vector3.MoveTowards(transform.position, target.transform.position,
                    speed * Time.deltaTime);
            }
        }
    }

    public virtual void StartFollow()
    {
        IsFollowing = true;
        // With StartSpeed at or above MaxSpeed it starts at MaxSpeed and never ramps.
        if (StartSpeed < MaxSpeed)
        {
            accelerating = true;
            speed = StartSpeed/100;
        }
        else
        {
            speed = MaxSpeed/100;
        }
    }

    private void OnDrawGizmosSelected()
    {
        // Shows the trigger radius in the editor.
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, Distance);
    }
}
