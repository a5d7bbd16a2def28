/*
 * Provides extension helpers for Unity vectors and GameObjects: 2D direction, angle and rotation
 * math, conversions between Vector2 and Vector3, and lookups over an object's hierarchy.
 */
namespace Assets.Scripts
{
    using System.Collections.Generic;
    using UnityEngine;

    public static class Utility
    {
        /// <summary>
        /// Returns the unit vector perpendicular to the direction from a to b, turned clockwise:
        /// a=(0,0), b=(1,0) gives diff (1,0) and then (0,-1). Equal points give a zero vector after
        /// normalizing.
        /// </summary>
        public static Vector2 Cross2D(this Vector2 a, Vector2 b)
        {
            Vector2 diff = b - a;

            diff = new Vector2(diff.y, -diff.x);

            return diff.normalized;
        }

        public static Vector3 ToVector3(this Vector2 v, float z)
        {
            return new Vector3(v.x, v.y, z);
        }

        public static Vector3 ToVector3(this Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static Vector2 ToVector2(this Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        /// <summary>
        /// Degrees of the direction from a to b, in -180..180; a=(0,0), b=(0,1) gives 90.
        /// </summary>
        public static float Angle(this Vector2 a, Vector2 b)
        {
            return (Mathf.Atan2((b.y - a.y), (b.x - a.x))) * Mathf.Rad2Deg;
        }

        public static Quaternion AngleAxis(this Vector3 v1, Vector3 v2)
        {
            Vector3 diff = v2 - v1;
            
            // Subtracting 90 turns the object's up axis, not its right axis, toward v2: a
            // direction of (1,0) gives -90 about Z, which maps up (0,1) onto (1,0).
            return Quaternion.AngleAxis(Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg - 90f, Vector3.forward);
        }

        /// <summary>
        /// Takes radians, unlike ToRotationVector, which takes degrees.
        /// </summary>
        public static Vector2 FromAngle(float angle)
        {
			return new Vector2 (Mathf.Cos (angle), Mathf.Sin (angle));
        }

        public static GameObject GetChildObject(this GameObject gameObject, string name)
        {
            // GetComponentsInChildren includes this object itself and, by default, only active
            // objects; the first name match in that order is returned, or null.
            Transform[] go_array = gameObject.GetComponentsInChildren<Transform>();

            foreach (var go in go_array)
            {
                if (go.name == name)
                    return go.gameObject;
            }
            return null;
        }

        public static List<GameObject> GetChildObjects(this GameObject gameObject)
        {
            Transform[] go_array = gameObject.GetComponentsInChildren<Transform>();
            List<GameObject> objects = new List<GameObject>();

            foreach (var go in go_array)
            {
                objects.Add(go.gameObject);
            }
            return objects;
        }

        public static List<GameObject> GetChildObjects(this GameObject gameObject, string tag)
        {
            Transform[] go_array = gameObject.GetComponentsInChildren<Transform>();
            List<GameObject> objects = new List<GameObject>();

            foreach (var go in go_array)
            {
                if (go.tag == tag)
                {
                    objects.Add(go.gameObject);
                }
            }
            return objects;
        }

        /// <summary>
        /// Degrees in, unit vector out: 90 gives about (0,1).
        /// </summary>
        public static Vector2 ToRotationVector(float angle)
        {
            float angTocalc = angle * Mathf.Deg2Rad;

            float x = Mathf.Cos(angTocalc);
            float y = Mathf.Sin(angTocalc);

            return new Vector2(x, y);
        }
    }
}
