/*
 * Clicks only check whether GameController input is enabled and then do nothing further; Update is
 * empty.
 */
using UnityEngine;

namespace Assets.Scripts.Menu
{
    public class ArrowButtonBehaviour : MonoBehaviour
    {
        void OnMouseDown()
        {
            if (!GameController.Instance.IsInputEnabled)
            {
                return;
            }
        }

        void Update()
        {
        }
    }
}
