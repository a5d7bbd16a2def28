using UnityEngine;

namespace Assets.Scripts.Behaviours
{
    public delegate void TrapButtonHandler(bool isActivated, TrapButtonBehaviour sender);

    /// <summary>
    /// Floor button: pressed while anything stands in its trigger, released when the last one leaves.
    /// </summary>
    public class TrapButtonBehaviour : MonoBehaviour
    {
        public event TrapButtonHandler TrapButtonActivated;
        public event TrapButtonHandler TrapButtonDeactivated;

        protected int _collidersInside;

        private void OnTriggerEnter2D(Collider2D other)
        {
            _collidersInside++;
            if (_collidersInside == 1 && TrapButtonActivated != null)
                TrapButtonActivated(true, this);
        }

        private void OnTriggerExit2D(Collider2D other)
        {
            _collidersInside--;
            if (_collidersInside == 0 && TrapButtonDeactivated != null)
                TrapButtonDeactivated(false, this);
        }

        /// <summary>
        /// Subscribes to the press of the button with that name.
        /// </summary>
        public static void AddOnClicked(string name, TrapButtonHandler handler)
        {
            GameObject.Find(name).GetComponent<TrapButtonBehaviour>().TrapButtonActivated += handler;
        }
    }
}
