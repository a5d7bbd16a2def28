/*
 * Level button that shows its one-based number and, when clicked, spawns a scale feedback effect
 * on itself and plays its sound.
 */
using Assets.Scripts.Menu;
using UnityEngine;

namespace Assets.Scripts.Behaviours
{
    public class LevelGridButtonBehaviuor : BaseGridButtonBehaviour
    {
        public GameObject FeedbackEffect;

        public override void Init(BaseGridBehaviour grid, int levelNumber)
        {
            base.Init(grid, levelNumber);

            SetText();
        }

        private void SetText()
        {
            TextMesh level = GetComponentInChildren<TextMesh>();
            // Index 0 shows "1".
            level.text = (_levelNumber + 1).ToString();
        }

        protected override void Click()
        {
            base.Click();
            
            // The effect prefab must carry a LevelButtonFeedbackEffect; it targets this button for
            // 0.6 s.
            LevelButtonFeedbackEffect feedbackEffect = Instantiate(FeedbackEffect).GetComponent<LevelButtonFeedbackEffect>();
            feedbackEffect.Target = gameObject;
            feedbackEffect.MaxScaleDiff = 0.8f;
            feedbackEffect.Duration = 0.6f;

            GetComponent<AudioSource>().Play();
        }
    }
}
