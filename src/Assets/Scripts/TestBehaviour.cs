/*
 * Defines a MonoBehaviour whose buy handler and initializer have empty bodies.
 */
namespace Assets.Scripts
{
    using UnityEngine;

    public class TestBehaviour : MonoBehaviour
    {
        public void OnBtnBuy()
        {

        }

        public void Initialize()
        {
        }
    }
}
