using Assets.Scripts.Menu;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Behaviours.UI
{
    /// <summary>
    /// Canvas of the achievements screen that shows one achievement; Panel covers a locked one.
    /// </summary>
    public class AchievementCanvasBehaviour : MonoBehaviour
    {
        public Text Title;
        public Text Description;
        public Image Image;
        public GameObject Panel;

        /// <summary>
        /// The achievement popup fills this canvas, found through the main menu.
        /// </summary>
        public void ShowAchievementInfo(Achievement achievement)
        {
            MainMenuController.InstanceMainMenu.AchievementPopupCanvasButton.GetComponent<AchievementPopup>().ShowAchievementInfo(achievement);
        }

        /// <summary>
        /// Called by the canvas' close button; gives back the input the achievement button took.
        /// </summary>
        public void Close()
        {
            gameObject.SetActive(false);
            GameController.Instance.IsInputEnabled = true;
        }
    }
}
