/*
 * Sets a 1.2 maximum scale and a 0.8-second duration before the base click, which passes both
 * values to the spawned effect.
 */
using UnityEngine;

namespace Assets.Scripts.Menu
{
    public class BundleButton : ImageButtonBehaviour
    {
        protected override void Click()
        {
            MaxScale = new Vector2(1.2f, 1.2f);
            _duration = 0.8f;

            base.Click();
        }
    }
}
