/*
 * Fills the base grid with one button per achievement, using a fixed map from button index to
 * achievement built in Initialize, which the base Start calls before any CreateButton. Each button
 * gets the achievement's sprite. If the save data has not recorded the achievement as collected,
 * the button is drawn at half opacity and marked disabled. Buttons are stored in creation order,
 * so a list position equals its map key, which EnableAchievementButton depends on to find the
 * button for an achievement.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Behaviours.UI;
using UnityEngine;

namespace Assets.Scripts.Behaviours
{
    public class AchievementsGridBehaviour : BaseGridBehaviour
    {
        public GameObject AchievementButton;
        private List<GameObject> _buttons; 
        public Dictionary<int, Achievement> Achievements { get; set; }
        
        protected override void Initialize()
        {
            base.Initialize();

            _buttons = new List<GameObject>();

            Achievements = new Dictionary<int, Achievement>()
            {
                { 0, Achievement.Explorer },
                { 1, Achievement.FirsBlood },
                { 2, Achievement.FastLearner },
                { 3, Achievement.GoodStart },
                { 4, Achievement.ReadyForAction },
                { 5, Achievement.Diligent },
                { 6, Achievement.Shortcut },
                { 7, Achievement.Flash },
                { 8, Achievement.Wise },
                { 9, Achievement.Navigator },
                { 10, Achievement.Discoverer },
                { 11, Achievement.Decision },
                { 12, Achievement.TooEasy },
                { 13, Achievement.HardCore },
                { 14, Achievement.Ace },
                { 15, Achievement.ArcadeHeight1 },
                { 16, Achievement.ArcadeHeight2 },
                { 17, Achievement.ArcadeHeight3 },
            };
        }

        public override GameObject CreateButton(int buttonNumber)
        {
            var button = Instantiate(AchievementButton);
            var sprite = button.GetComponent<SpriteRenderer>();
            var ach = GetAchievement(buttonNumber);
            sprite.sprite = GameGlobals.GetAchievementSprite(ach);

            // Alpha 0.5 marks an uncollected achievement; EnableAchievementButton later restores
            // alpha 1.
            if (!SaveData.IsAchievementCollected(ach))
            {
                sprite.color = new Color(1, 1, 1, 0.5f);
                button.GetComponent<AchievementButtonBehaviour>().IsEnabled = false;
            }

            button.GetComponent<AchievementButtonBehaviour>().Achievement = ach;
            _buttons.Add(button);

            return button;
        }

        public int GetAchievementIndex(Achievement achievement)
        {
            // Reverse lookup by value; if the achievement is not in the map, FirstOrDefault yields
            // the default pair and the result is key 0.
            return Achievements.FirstOrDefault(x => x.Value == achievement).Key;
        }

        public void EnableAchievementButton(Achievement achievement)
        {
            int i = GetAchievementIndex(achievement);
            _buttons[i].GetComponent<SpriteRenderer>().color = new Color(1,1,1, 1f);
        }

        protected Achievement GetAchievement(int buttonNumber)
        {
            // ButtonsCount must not exceed the 18 entries, since any number outside 0 to 17 throws
            // here.
            if (Achievements.ContainsKey(buttonNumber))
                return Achievements[buttonNumber];
            throw new UnityException("Undefined button number: " + buttonNumber);
        }
    }
}
