using Assets.Scripts;
using System;
using UnityEngine;

/// <summary>
/// Wrapper to simplify the ability to set a GameObject to move up, down, left, right or diagonally
/// The speed is relative to the Update method using Time.deltaTime
/// </summary>
public class MovingObjectBehaviour : MonoBehaviour
{
    /// <summary>
    /// Current direction is moving, true is forward, false is backward (to start position)
    /// </summary>
    public bool IsMovingForward { get; set; }
    /// <summary>
    /// End point of the movement
    /// </summary>
    public Vector2 Destination { get; protected set; }
    /// <summary>
    /// Movement made during the last update
    /// </summary>
    public Vector2 DeltaPos { get; protected set; }
    /// <summary>
    /// Continious movement
    /// </summary>
    public bool IsCyclic = false;
    /// <summary>
    /// Whether the object is currently moving
    /// </summary>
    public bool IsActive = true;
    /// <summary>
    /// Direction
    /// </summary>
    public Direction Direction = Direction.Top;
    /// <summary>
    /// Object to move
    /// </summary>
    public GameObject Target;
    /// <summary>
    /// Distance to cover
    /// </summary>
    public float Distance = 55;
    /// <summary>
    /// Movement speed
    /// </summary>
    public int Speed = 0;
    /// <summary>
    /// Destination current
    /// </summary>
    protected Vector3 currentDestination = new Vector3(Single.NaN, Single.NaN, 0);
    /// <summary>
    /// Set position
    /// </summary>
    protected Vector2 _currentPos;
    /// <summary>
    /// Starting position vector
    /// </summary>
    protected Vector3 startPos;
    /// <summary>
    /// Timer used to delay at end or start
    /// </summary>
    protected Timer timer;
    public float DelayAtStart;
    public float DelayAtEnd;
    /// <summary>
    /// Used in case you want to activate the javelin only once
    /// </summary>
    public bool OneCicle;
    /// <summary>
    /// Fired when reached destination
    /// </summary>
    public event EventHandler ReachedDestination;

    private void Awake()
    {
    }

    void Start()
    {
        // Start position comes from this component's transform, while Update moves Target; the two
        // are only the same point when Target is this object or sits on it.
        startPos = transform.position;
        _currentPos = startPos;
        // Destination is computed from startPos, so it must be called after startPos is set.
        SetDestination();
        IsMovingForward = true;
        timer = new Timer();

        // A zero or negative delay leaves the timer unstarted, so movement begins on the first
        // Update.
        if (DelayAtStart > 0)
        {
            timer.Start(DelayAtStart);
        }
    }

    void Update()
    {
        if (!IsActive)
        {
            return;
        }

        if (timer.IsStarted)
        {
            timer.Update();
            if (!timer.IsFinished)
            {
                return;
            }
        }

        Vector3 _originPoint = Target.transform.position;
        // Speed is in hundredths of a world unit per second; Speed 250 at a 0.02 s frame gives
        // 0.025 units per frame. With the default Speed of 0 nothing moves.
        float _totalMoveDistance = (Speed / 100f) * Time.deltaTime;

        // Check if we're approaching or reached the turning point
        if (Vector3.Distance(_originPoint, currentDestination) < _totalMoveDistance)
        {
            // Set position to destination to combat against/for float diffrences
            Target.transform.position = currentDestination;
            // Delta between origin and destination
            DeltaPos = new Vector2(Target.transform.position.x - _currentPos.x, Target.transform.position.y - _currentPos.y);
            // Set current position
            _currentPos = Target.transform.position;

            if (IsMovingForward)
            {
                // Arriving at the far end sends the object back toward startPos, and arriving at
                // the start sends it forward again.
                currentDestination = startPos;
                IsMovingForward = false;

                if (DelayAtEnd > 0)
                {
                    timer.Start(DelayAtEnd);
                }
            }
            else
            {
                // Keeps the current z so the 2D destination does not pull the object to z 0.
                currentDestination = new Vector3(Destination.x, Destination.y, _originPoint.z);
                IsMovingForward = true;

                if (DelayAtStart > 0)
                {
                    timer.Start(DelayAtStart);
                }
            }

            // Not cyclic
            // * If one cycle then continue to move back to start, then stop
            // * else just stop after destination reached
            if (!IsCyclic)
            {
                if (OneCicle)
                {
                    // With OneCicle the object keeps going after the far end and stops on arriving
                    // back at the start, where IsMovingForward has just turned true. It never
                    // raises ReachedDestination.
                    IsActive = !IsMovingForward;
                }
                else
                {
                    // Without OneCicle or IsCyclic, movement stops at the first end reached and
                    // the event fires once.
                    IsActive = false;
                    // notify
                    if (ReachedDestination != null)
                    {
                        ReachedDestination(this, null);
                    }
                }
            }
        }
        else
        {
            // Set the movement
            Target.transform.position = Vector3.MoveTowards(_originPoint, currentDestination, _totalMoveDistance);
        }

        // Delta between origin and destination
        DeltaPos = new Vector2(Target.transform.position.x - _currentPos.x, Target.transform.position.y - _currentPos.y);
        // Set current position
        _currentPos = Target.transform.position;
    }

    /// <summary>
    /// Resets the movement back to start and set the destination
    /// </summary>
    public void Reset()
    {
        // Target is snapped back to this component's position before the start is recorded again.
        Target.transform.position = transform.position;
        startPos = transform.position;
        _currentPos = startPos;
        SetDestination();
    }

    /// <summary>
    /// Calculate the destination.
    /// Might fail to throw exception on start, therefore this should be called first when you have planned for it
    /// </summary>
    public void SetDestination()
    {
        try
        {
            // Eight directions each offset by Distance per axis, so diagonals cover Distance times
            // the square root of 2; Distance 55 diagonally gives about 77.8 units.
            Vector3 pos = startPos;
            switch (Direction)
            {
                case Direction.Top:
                    Destination = new Vector2(pos.x, pos.y + Distance);
                    break;
                case Direction.TopRight:
                    Destination = new Vector2(pos.x + Distance, pos.y + Distance);
                    break;
                case Direction.Right:
                    Destination = new Vector2(pos.x + Distance, pos.y);
                    break;
                case Direction.BottomRight:
                    Destination = new Vector2(pos.x + Distance, pos.y - Distance);
                    break;
                case Direction.Bottom:
                    Destination = new Vector2(pos.x, pos.y - Distance);
                    break;
                case Direction.BottomLeft:
                    Destination = new Vector2(pos.x - Distance, pos.y - Distance);
                    break;
                case Direction.Left:
                    Destination = new Vector2(pos.x - Distance, pos.y);
                    break;
                case Direction.TopLeft:
                    Destination = new Vector2(pos.x - Distance, pos.y + Distance);
                    break;
                default:
                    break;
            }
            currentDestination = Destination;
        }
        catch (Exception ex)
        {
            // Rethrows with the object name so the failing instance can be found in the scene.
            throw new UnityException("Exception in: " + gameObject.name, ex);
        }
    }

    void OnDrawGizmosSelected()
    {
        if (Target == null)
        {
            return;
        }

        Gizmos.color = Color.red;

        Vector3 target = Target.transform.position;
        Vector3 destination = Destination.ToVector3(target.z);

        Gizmos.DrawLine(target, destination);

        // Direction perpendicular to the line from the target to the destination, used to draw the
        // width of the swept area.
        Vector2 moveDirection = Utility.Cross2D(target.ToVector2(), Destination);

        // Half the collider width along that perpendicular; it requires a Collider2D on Target.
        Vector3 ExtendsDirectionHalf = (moveDirection * Target.GetComponent<Collider2D>().bounds.size.x / 2).ToVector3();
        Vector3 moveDirection3D = (Destination - target.ToVector2()).ToVector3();

        Gizmos.color = Color.yellow;

        Gizmos.DrawLine(target, target + ExtendsDirectionHalf); // outer edge
        Gizmos.DrawLine(target, target - ExtendsDirectionHalf); // other outer edge

        Gizmos.DrawLine(target + ExtendsDirectionHalf, target + ExtendsDirectionHalf + moveDirection3D); // outer edge
        Gizmos.DrawLine(target - ExtendsDirectionHalf, target - ExtendsDirectionHalf + moveDirection3D); // outer edge

        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(destination, Target.GetComponent<Collider2D>().bounds.size.x / 2);
    }

    /// <summary>
    /// Activate by name
    /// </summary>
    /// <param name="name">Name of game object</param>
    public static MovingCircleBehaviour Activate(string name)
    {
        // Throws if no object with that name exists or it has no MovingCircleBehaviour.
        MovingCircleBehaviour act = GameObject.Find(name).GetComponent<MovingCircleBehaviour>();
        act.IsActive = true;
        return act;
    }
}
