/*
 * Moves the child "Saw" back and forth between its start and a Destination set Distance away in
 * Direction, optionally pausing at each end. Awake finds the saw and computes Destination from its
 * initial position. Start records that position and may begin the start delay. Update moves the
 * saw at Speed / 100 units per second, swapping ends and starting the end delays on arrival, and
 * updates DeltaPos from the saw's movement. A non-cyclic circle stops after one leg, or after one
 * out-and-back trip with OneCicle, while Reset and Activate let other code move the circle back or
 * set it running.
 */
using System;
using Assets.Scripts;
using Assets.Scripts.Behaviours;
using UnityEngine;

public class MovingCircleBehaviour : MonoBehaviour 
{

	public bool IsActive = true;

	public Direction Direction = Direction.Top;

    /// <summary>
    /// NaN until SetDestination runs in Awake; afterwards it is whichever end the saw is heading
    /// to.
    /// </summary>
    protected Vector3 currentDestination = new Vector3(float.NaN, float.NaN, 0);

    /// <summary>
    /// Raised only when a circle that is neither cyclic nor OneCicle reaches Destination.
    /// </summary>
    public event EventHandler ReachedDestination;

    public bool IsMovingForward { get; set; }

    public Vector2 Destination { get; protected set; }

    public Vector2 DeltaPos { get; protected set; }

    public float Distance = 55;

    protected Vector2 _currentPos;

    public int Speed;

    public bool IsCyclic;

    /// <summary>
    /// Seconds to wait at the start before each forward leg, including the first.
    /// </summary>
    public float DelayAtStart;

    public float DelayAtEnd;

    public bool OneCicle;

    protected Vector3 startPos;

    protected Timer timer;

    protected GameObject saw;

    private void Awake()
    {
        saw = Utility.GetChildObject(gameObject, "Saw");
        // Runs before Start, so Destination is computed from the saw's scene position.
        SetDestination();
    }

    private void Start()
    {
        startPos = saw.transform.position;
		_currentPos = startPos;
        IsMovingForward = true;
        timer = new Timer();
        if (DelayAtStart > 0)
        {
            timer.Start(DelayAtStart);
        }
    }

    private void Update()
    {
        if (!IsActive)
            return;

        // While a delay runs, the saw stays still and the rest of Update is skipped.
        if (timer.IsStarted)
        {
            timer.Update();
            if (!timer.IsFinished)
                return;
        }

        Vector3 position = saw.transform.position;
        // Speed is in hundredths of a unit per second; e.g. Speed 200 moves 2 units per second.
        float speed = Speed/100f*Time.deltaTime;

        // Snaps to the end once it is closer than one frame's step, so it never overshoots.
        if (Vector3.Distance(position, currentDestination) < speed)
        {
            saw.transform.position = currentDestination;
            DeltaPos = new Vector2(saw.transform.position.x - _currentPos.x,
                saw.transform.position.y - _currentPos.y);
            _currentPos = saw.transform.position;
            // Swaps ends; the delay started is the one for the end just reached.
            if (IsMovingForward)
            {
                currentDestination = startPos;
                IsMovingForward = false;
                if (DelayAtEnd > 0)
                {
                    timer.Start(DelayAtEnd);
                }
            }
            else
            {
                currentDestination = new Vector3(Destination.x, Destination.y, position.z);
                IsMovingForward = true;
                if (DelayAtStart > 0)
                {
                    timer.Start(DelayAtStart);
                }
            }

            // With IsCyclic off: OneCicle keeps it running after it reaches Destination
            // (IsMovingForward is now false) and stops it back at the start. Without OneCicle it
            // stops at Destination and raises ReachedDestination with a null argument.
            if (!IsCyclic)
            {
                if (OneCicle)
                {
                    IsActive = !IsMovingForward;
                }
                else
                {
                    IsActive = false;

                    if (ReachedDestination != null)
                        ReachedDestination(this, null);
                }
            }
        }
        else
        {
            saw.transform.position = Vector3.MoveTowards(position, currentDestination, speed);
        }

        DeltaPos = new Vector2(saw.transform.position.x - _currentPos.x, 
            saw.transform.position.y - _currentPos.y);
		_currentPos = saw.transform.position;
    }

    public void Reset()
    {
        // Moves the saw to this object's position and recomputes Destination from there;
        // IsMovingForward and the timer are left as they are.
        saw.transform.position = transform.position;
        startPos = transform.position;
        _currentPos = startPos;
        SetDestination();
    }

    public void SetDestination()
    {
        // Any failure is rethrown as a UnityException carrying this object's name.
        try 
        {
            Vector3 cur = saw.transform.position; 
            switch (Direction)
            {
                case Direction.Top:
                    Destination = new Vector2(cur.x, cur.y + Distance);
                    break;
                // Diagonals add Distance on both axes, so the path is Distance × √2 long; the
                // default 55 gives about 77.8.
                case Direction.TopRight:
                    Destination = new Vector2(cur.x + Distance, cur.y + Distance);
                    break;
                case Direction.Right:
                    Destination = new Vector2(cur.x + Distance, cur.y);
                    break;
                case Direction.BottomRight:
                    Destination = new Vector2(cur.x + Distance, cur.y - Distance);
                    break;
                case Direction.Bottom:
                    Destination = new Vector2(cur.x, cur.y - Distance);
                    break;
                case Direction.BottomLeft:
                    Destination = new Vector2(cur.x - Distance, cur.y - Distance);
                    break;
                case Direction.Left:
                    Destination = new Vector2(cur.x - Distance, cur.y);
                    break;
                case Direction.TopLeft:
                    Destination = new Vector2(cur.x - Distance, cur.y + Distance);
                    break;
            }
            // The Vector2 converts with z 0.
            currentDestination = Destination;
        }
        catch (Exception ex)
        {
            throw new UnityException("Exception in: " + gameObject.name, ex);
        }
    }

    private void OnDrawGizmosSelected()
    {
        // Looked up again because gizmos draw in the editor, where Awake may not have run.
        saw = Utility.GetChildObject(gameObject, "Saw");
        Gizmos.color = Color.red;
        var start = saw.transform.position;
        var end = Utility.ToVector3(Destination, start.z);
        Gizmos.DrawLine(start, end); 

        // Yellow lines draw two copies of the path parallel to it, offset either side of the start
        // by the Utility.Cross2D result scaled by half the collider width; the red circle marks
        // the saw's size at the end point.
        var cross = Utility.Cross2D(Utility.ToVector2(start), Destination);
        var pointOffset = Utility.ToVector3(cross * saw.GetComponent<Collider2D>().bounds.size.x / 2);
        var pointLen = Utility.ToVector3(Destination - Utility.ToVector2(start));
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(start, start + pointOffset);
        Gizmos.DrawLine(start, start - pointOffset);
        Gizmos.DrawLine(start + pointOffset, start + pointOffset + pointLen);
        Gizmos.DrawLine(start - pointOffset, start - pointOffset + pointLen);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(end, saw.GetComponent<Collider2D>().bounds.size.x / 2);
    }

    public static MovingCircleBehaviour Activate(string name)
    {
        // Returns the behaviour so callers can, for example, subscribe to ReachedDestination.
        var behaviour = GameObject.Find(name).GetComponent<MovingCircleBehaviour>();
        behaviour.IsActive = true;

        return behaviour;
    }
 
}
