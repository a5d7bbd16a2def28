/*
 * Handles a tap on one achievement icon. When global input is enabled, it blocks further input,
 * opens the achievement's details on the main menu's achievements canvas, plays the attached sound
 * and spawns a feedback effect that grows to scale 5 over 0.4 seconds.
 */
using Assets.Scripts.Behaviours.UI;
using Assets.Scripts.Menu;
using UnityEngine;

namespace Assets.Scripts.Behaviours
{
    public class AchievementButtonBehaviour : MonoBehaviour
    {
        public Achievement Achievement;
        public GameObject AchievementPopup;
        public GameObject FeedbackEffect;
        /// <summary>
        /// Set to false by the grid for achievements that are not yet collected.
        /// </summary>
        public bool IsEnabled = true;
        
        public void Update()
        {
            if (!IsEnabled)
                return;
        }

        public void OnMouseDown()
        {
            if (!GameController.Instance.IsInputEnabled)
                return;

            GameController.Instance.IsInputEnabled = false;
            var canvasBehaviour = MainMenuController.InstanceMainMenu.AchievementsCanvas.GetComponent<AchievementCanvasBehaviour>();
            canvasBehaviour.ShowAchievementInfo(Achievement);

            GetComponent<AudioSource>().Play();

            var impact = Instantiate(FeedbackEffect).GetComponent<ImpactEffectBehaviour>();
            impact.Target = gameObject;
            impact.Duration = 0.4f;
            impact.MaxScale = new Vector2(5, 5);
        }
    }
}
