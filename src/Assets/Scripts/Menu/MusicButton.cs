/*
 * Toggles music from a text button whose label shows the state, storing 0 or 1 under the same
 * preference key the main menu uses. Start sets a missing key to on and saves it, then starts
 * music if it is on. Each click flips the state, plays or pauses music and stores the new value.
 */
using UnityEngine;

namespace Assets.Scripts.Menu {
    public class MusicButton: ButtonController {
        /// <summary>
        /// The main menu's music key; both control the same music.
        /// </summary>
        private static readonly string stateKey = GameController.ValIsMusicOn;

        private static readonly string[] StateStr =
        {
            "Music: Off",
            "Music: On"
        };

        /// <summary>
        /// 0 is off and 1 is on. The value is also the index into StateStr, so the stored value
        /// must be 0 or 1.
        /// </summary>
        private int currentState;
        private TextMesh textMesh;

        public override void Start() {
            if (!PlayerPrefs.HasKey(stateKey)) {
                this.currentState = 1;
                PlayerPrefs.SetInt(stateKey, this.currentState);
                PlayerPrefs.Save();
            }
            else {
                this.currentState = PlayerPrefs.GetInt(stateKey);
            }
            this.textMesh = GetComponent<TextMesh>();
            this.textMesh.text = StateStr[this.currentState];
            if (this.currentState == 1) {
                GameController.Instance.PlayMusic();
            }
        }

        void OnMouseDown() {
            if (currentState == 0) {
                this.currentState = 1;
                GameController.Instance.PlayMusic();
            }
            else {
                this.currentState = 0;
                GameController.Instance.PauseMusic();
            }

            this.textMesh.text = StateStr[this.currentState];
            PlayerPrefs.SetInt(stateKey, this.currentState);
        }
    }
}
