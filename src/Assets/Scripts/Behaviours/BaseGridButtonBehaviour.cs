/*
 * Grid button that remembers its grid and number from Init. On a click while input is enabled, it
 * runs the Click hook and then reports its number to the grid.
 */
using UnityEngine;

namespace Assets.Scripts.Behaviours
{
    public class BaseGridButtonBehaviour : MonoBehaviour
    {
        protected BaseGridBehaviour _grid;
        protected int _levelNumber;


        public virtual void Init(BaseGridBehaviour grid, int levelNumber)
        {
            _grid = grid;
            _levelNumber = levelNumber;
        }
    
        public void OnMouseDown()
        {
            if (!GameController.Instance.IsInputEnabled)
                return;

            Click();
            _grid.OnButtonClicked(_levelNumber);
        }

        protected virtual void Click()
        {
        }
    }
}
