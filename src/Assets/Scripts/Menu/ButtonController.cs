using UnityEngine;

namespace Assets.Scripts.Menu
{
    /// <summary>
    /// Menu button that reports its Id to the scene's MenuController when clicked.
    /// </summary>
    public class ButtonController : MonoBehaviour
    {
        public string Id;
        public bool IsEnabled = true;

        /// <summary>
        /// Unity's Start()
        /// </summary>
        public virtual void Start()
        {
        }

        /// <summary>
        /// Clicks are ignored while the button is disabled or the controller has input off.
        /// </summary>
        public void OnMouseDown()
        {
            if (!IsEnabled || !GameController.Instance.IsInputEnabled)
                return;

            Click();
        }

        protected virtual void Click()
        {
            ((MenuController)GameController.Instance).RaiseButtonClicked(Id, this);
        }
    }
}
