/*
 * After the base click, spawns FeedbackEffect and gives it this button as its target, along with
 * MaxScale and _duration; subclasses such as BundleButton set these before calling in.
 */
using UnityEngine;

namespace Assets.Scripts.Menu
{
    public class ImageButtonBehaviour : ButtonController
    {
        public GameObject FeedbackEffect;
        public Vector2 MaxScale = new Vector2(2f, 2f);

        protected float _duration = 0.8f;

        protected override void Click()
        {
            base.Click();

            var effect = Instantiate(FeedbackEffect).GetComponent<ImpactEffectBehaviour>();
            effect.Target = gameObject;
            effect.MaxScale = MaxScale;
            effect.Duration = _duration;
        }
    }
}
