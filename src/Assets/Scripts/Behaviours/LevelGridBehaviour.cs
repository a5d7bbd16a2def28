/*
 * Fills the level grid for SelectedWorld, choosing per level between a plain numbered button and a
 * starred one from the saved ratings, and loads the level when a button reports a click.
 */
using Assets.Scripts.Menu;
using UnityEngine;

namespace Assets.Scripts.Behaviours
{
    public class LevelGridBehaviour : BaseGridBehaviour
    {

        public World SelectedWorld;

        public GameObject LevelCompleteButton;

        public GameObject LevelButton;

        private int[] _ratings;

        protected override void Initialize()
        {
            base.Initialize();

            // CreateButton indexes this array by button number, so it must be loaded before any
            // button is made and must hold an entry for each one.
            _ratings = SaveData.GetRatings(SelectedWorld);
        }

        public override void OnButtonClicked(int levelNumber)
        {
            MainMenuController.InstanceMainMenu.LoadLevel(SelectedWorld, levelNumber);
        }

        public override GameObject CreateButton(int buttonNumber)
        {
            // −1 marks a level with no rating, which gets the plain button.
            if (_ratings[buttonNumber] == -1)
            {
                GameObject button = Instantiate(LevelButton);
                button.GetComponent<LevelGridButtonBehaviuor>().Init(this, buttonNumber);
                return button;
            }
            else
            {
                GameObject button = Instantiate(LevelCompleteButton);
                button.GetComponent<LevelCompleteButtonBehaviuor>().Init(this, buttonNumber, _ratings[buttonNumber]);
                return button;
            } 
        }

    }
}
