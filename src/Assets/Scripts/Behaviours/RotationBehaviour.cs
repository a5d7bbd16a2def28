using UnityEngine;

namespace Assets.Scripts.Behaviours
{
    /// <summary>
    /// Turns the object about z at Speed degrees a second; the sign gives the direction.
    /// </summary>
    public class RotationBehaviour : MonoBehaviour
    {
        public float Speed;

        private void Update()
        {
            transform.Rotate(0, 0, Speed * Time.deltaTime);
        }
    }
}
