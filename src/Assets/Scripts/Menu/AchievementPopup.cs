/*
 * Shows a queue of newly unlocked achievements one at a time in a popup window, advancing on each
 * Continue click and closing after the last. Show stores the array and calls LoadNextAchievement,
 * which steps an index down from the end and copies that entry's sprite, name and description into
 * the public fields that DrawUI renders. ShowAchievementInfo works separately: it fills the main
 * menu's achievements canvas for a single achievement.
 */
using UnityEngine;

namespace Assets.Scripts.Menu
{
    public class AchievementPopup : BasePopup
    {
        public Texture AchievementImage;
        public string AchievementName;
        public string AchievementDescription;
        public string ButtonText;

        private Achievement[] _unlockedAchievements;
        private int _currentAchievement = 0;

        public void Show(Achievement[] unlockedAchievements)
        {
            // An empty array shows nothing, while a null one throws on Length.
            if (unlockedAchievements.Length < 1)
            {
                return;
            }

            _unlockedAchievements = unlockedAchievements;
            // Starts one past the last index because LoadNextAchievement decrements first. With
            // three achievements the popup shows indices 2, 1, then 0, and the fourth click closes
            // it.
            _currentAchievement = _unlockedAchievements.Length;

            LoadNextAchievement();

            Show();
        }

        public void ShowAchievementInfo(Achievement achievement)
        {
            var achievementInfo = MainMenuController.InstanceMainMenu.AchievementsCanvas;

            achievementInfo.SetActive(true);
            var achievementInfoScript = achievementInfo.GetComponent<Assets.Scripts.Behaviours.UI.AchievementCanvasBehaviour>();

            achievementInfoScript.Title.text = GameGlobals.GetAchievementName(achievement);
            achievementInfoScript.Description.text = GameGlobals.GetAchievementDescription(achievement);
            achievementInfoScript.Image.sprite = GameGlobals.GetAchievementSprite(achievement);
            // The panel shows only while the achievement has not been collected yet.
            achievementInfoScript.Panel.SetActive(!SaveData.IsAchievementCollected(achievement));
        }

        protected void LoadNextAchievement()
        {
            _currentAchievement--;
            if (_currentAchievement < 0)
            {
                Close();
                return;
            }

            AchievementImage = GameGlobals.GetAchievementSprite(_unlockedAchievements[_currentAchievement]).texture;
            AchievementName = GameGlobals.GetAchievementName(_unlockedAchievements[_currentAchievement]);
            AchievementDescription = GameGlobals.GetAchievementDescription(_unlockedAchievements[_currentAchievement]);

            Title = "Achievement unlocked";
            ButtonText = "Continue";
        }


        protected override void DrawUI()
        {
            var fontSize = GUI.skin.label.fontSize;
            // The label style belongs to the shared skin, so its size is restored right after the
            // name is drawn.
            GUI.skin.label.fontSize = 24;
            GUI.Label(new Rect(140, 35, WindowWidth - 150, 30), AchievementName);
            GUI.skin.label.fontSize = fontSize;

            GUI.Box(new Rect(10, 35, 150, 150), AchievementImage);

            GUI.TextArea(new Rect(155, 70, WindowWidth - 160, WindowHeight - 110), AchievementDescription);

            if (GUI.Button(new Rect(WindowWidth - 120, WindowHeight - 40, 100, 30), ButtonText))
            {
                LoadNextAchievement();
            }
        }
    }
}
