/*
 * Asks for a rating in up to two steps using immediate-mode GUI. A No on the first question leads
 * to an offer to send feedback by mail, and a Yes leads to an offer to rate in the store. No on
 * either offer closes the popup. Yes opens the link, records that the player rated, and closes.
 */
using UnityEngine;

namespace Assets.Scripts.Menu {
    public class RatePopup : BasePopup {

        /// <summary>
        /// Step shown: 0 is the first question, 1 the feedback offer, 2 the rating offer.
        /// </summary>
        protected int _showStatus;

        protected override void DrawUI() {
            if (_showStatus == 0) {
                int fontSize = GUI.skin.label.fontSize;
                GUI.skin.label.fontSize = 40;
                GUI.Label(new Rect(20, 0, WindowWidth - 40, 100), "Enjoying the game?");
                GUI.skin.label.fontSize = fontSize;

                if (GUI.Button(new Rect(20, 140, 120, 40), "No")) {
                    _showStatus = 1;
                }
                if (GUI.Button(new Rect(WindowWidth - 140, 140, 120, 40), "Yes")) {
                    _showStatus = 2;
                }
            } else if (_showStatus == 1) {
                int fontSize = GUI.skin.label.fontSize;
                GUI.skin.label.fontSize = 40;
                GUI.Label(new Rect(20, 0, WindowWidth - 40, 100), "Want to tell us why?");
                GUI.skin.label.fontSize = fontSize;
                if (GUI.Button(new Rect(20, 140, 120, 40), "No")) {
                    Close();
                }
                if (GUI.Button(new Rect(WindowWidth - 140, 140, 120, 40), "Yes")) {

                    Application.OpenURL("mailto:?to=feedback@studio.example&subject=The Machine feedback");
                    SaveData.SetRated();
                    Close();
                }
            } else if (_showStatus == 2) {
                int fontSize = GUI.skin.label.fontSize;
                GUI.skin.label.fontSize = 40;
                GUI.Label(new Rect(20, 0, WindowWidth - 40, 100), "Rate us?");
                GUI.skin.label.fontSize = fontSize;
                if (GUI.Button(new Rect(20, 140, 120, 40), "No")) {
                    Close();
                }
                if (GUI.Button(new Rect(WindowWidth - 140, 140, 120, 40), "Yes")) {
                    Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_PACKAGE_ID");
                    SaveData.SetRated();
                    Close();
                }
            }
        }
        public override void Show() {
            base.Show();
            // Every time the popup opens, it starts again at the first question, whichever step it
            // was closed on.
            _showStatus = 0;
        }
    }
}
