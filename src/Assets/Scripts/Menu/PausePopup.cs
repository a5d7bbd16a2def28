/*
 * Draws the pause window with immediate-mode GUI: a title and three image buttons. They restart
 * the current level, go to the menu, or just continue, and each one closes the popup.
 */
using UnityEngine;

namespace Assets.Scripts.Menu {
    public class PausePopup : BasePopup {
        public Texture ImgBtnRestart;
        public Texture ImgBtnMenu;
        public Texture ImgBtnContinue;

        protected override void DrawUI() {
            int fontSize = GUI.skin.label.fontSize;
            // The skin's font size is shared, so it is restored after the title is drawn.
            GUI.skin.label.fontSize = 54;
            GUI.Label(new Rect(0, 16, WindowWidth, 60), "Pause");
            GUI.skin.label.fontSize = fontSize;

            if (GUI.Button(new Rect(20, 100, 100, 100), ImgBtnRestart)) {
                LevelController.CurrentLevel.Restart();
                Close();
            }

            if (GUI.Button(new Rect(140, 100, 100, 100), ImgBtnMenu)) {
                LevelController.CurrentLevel.LoadMenu();
                Close();
            }

            if (GUI.Button(new Rect(260, 100, 100, 100), ImgBtnContinue)) {
                Close();
            }
        }
    }
}
