// Stand-in for UnityEngine.Transform: a hierarchy of local positions, rotations and scales, with
// the world values worked out through the parents as Unity does.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Transform()
        {
            localRotation = Quaternion.identity;
            localScale = Vector3.one;
        }

        public Vector3 localPosition { get; set; }

        public Quaternion localRotation { get; set; }

        public Vector3 localScale { get; set; }

        /// <summary>
        /// Re-parenting keeps the world position, rotation and scale.
        /// </summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = lossyScale;
                SetParentRaw(value);
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = _parent == null ? Vector3.one : _parent.lossyScale;
                localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
            }
        }

        internal void SetParentRaw(Transform value)
        {
            if (_parent != null)
                _parent.children.Remove(this);
            else
                Engine.RemoveRoot(gameObject);
            _parent = value;
            if (_parent != null)
                _parent.children.Add(this);
            else
                Engine.AddRoot(gameObject);
        }

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition); }
            set
            {
                if (_parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 local = Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
                Vector3 scale = _parent.lossyScale;
                localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
            }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 lossyScale
        {
            // Multiplies scales axis by axis and ignores rotation, so under a rotated parent with
            // uneven scale it differs from Unity's skewed lossyScale.
            get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// Turns about an axis of the object's own space.
        /// </summary>
        public void Rotate(Vector3 axis, float angle)
        {
            localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        }

        /// <summary>
        /// A direct child by name, active or not; null when there is none.
        /// </summary>
        public Transform FindChild(string name)
        {
            // Matches the name among direct children only, so a path with '/' finds nothing,
            // whereas Unity's Find walks such a path down the hierarchy.
            return children.Find(child => child.name == name);
        }
    }
}
