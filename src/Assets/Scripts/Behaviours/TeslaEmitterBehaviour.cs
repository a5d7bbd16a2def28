using UnityEngine;

namespace Assets.Scripts.Behaviours
{
    /// <summary>
    /// Emitter whose child "Arc", a deadly trigger, is switched on and off.
    /// </summary>
    public class TeslaEmitterBehaviour : MonoBehaviour
    {
        public void Activate()
        {
            SetArcActive(true);
        }

        /// <summary>
        /// GameObject.Find returns null when no object has that name, and this then throws.
        /// </summary>
        public static void Deactivate(string name)
        {
            GameObject.Find(name).GetComponent<TeslaEmitterBehaviour>().SetArcActive(false);
        }

        protected void SetArcActive(bool active)
        {
            // FindChild also finds the arc while it is off.
            transform.FindChild("Arc").gameObject.SetActive(active);
        }
    }
}
