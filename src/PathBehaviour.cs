/*
 * Lays out a path graphic once at start: it reads the destination from this object's
 * MovingCircleBehaviour, measures offset and angle from the child "Saw", then places the "PathEnd"
 * piece there and stretches the "Path" beam along that offset.
 */
using Assets.Scripts;
using UnityEngine;

public class PathBehaviour : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GameObject saw = gameObject.GetChildObject("Saw");

        Vector2 destination = GetComponent<MovingCircleBehaviour>().Destination;
        Vector2 difference = destination - saw.transform.position.ToVector2();
        float angle = saw.transform.position.ToVector2().Angle(destination);

        // Place and rotate ending
        GameObject ending = gameObject.GetChildObject("PathEnd");
        Vector3 endSize = ending.GetComponent<SpriteRenderer>().bounds.size;
        ending.transform.position = destination.ToVector3(ending.transform.position.z);
        // Adding 180 degrees turns the end piece to face opposite the beginning piece.
        ending.transform.rotation = Quaternion.AngleAxis(angle + 180, Vector3.forward);

        // Rotate beginning
        GameObject begining = gameObject.GetChildObject("PathBeginning");
        begining.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

        // position and rotate path
        GameObject beam = gameObject.GetChildObject("Path");
        Vector3 scale = beam.transform.localScale;
        float beamWidth = beam.GetComponent<SpriteRenderer>().bounds.size.x;
        // Example: offset 10, beam width 2, end width 1, parent x scale 1 gives 10 / 2 - 1 = 4,
        // multiplying the beam's x scale by 4.
        float newBeamScaleX = difference.magnitude / beamWidth - (endSize.x / transform.localScale.x);
        beam.transform.localScale = new Vector3(scale.x * newBeamScaleX, scale.y, scale.z);
        // Moves the beam half the offset toward the destination.
        beam.transform.position = beam.transform.position + (difference / 2).ToVector3();
        beam.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
    }
}
