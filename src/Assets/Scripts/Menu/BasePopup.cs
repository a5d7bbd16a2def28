/*
 * Base for popups drawn in OnGUI. Subclasses override DrawUI, which is drawn only while Visible,
 * inside a WindowWidth by WindowHeight area centred in a 900 by 540 design space scaled to the
 * screen. Show and Close toggle Visible, and Close also raises HandlePopupClosing and runs a
 * one-shot action registered through AfterPopupClosed.
 */
using System;
using Assets.Scripts;
using UnityEngine;

namespace Assets.Scripts.Menu
{
    public delegate void PopupClosing(GameObject sender);

    public class BasePopup : MonoBehaviour
    {
        public GUISkin Skin;
        public string Title;
        public int WindowWidth = 600;
        public int WindowHeight = 400;

        public bool Visible;

        protected System.Action _popupClosedAction;

        /// <summary>
        /// The original width of the screen that this menu was designed for. The height is adjusted to complement the adjusted height of the
        /// camera.
        /// </summary>
        protected float originalWidth = 900;
        protected float originalHeight = 540;

        private Vector3 scale;

        public event PopupClosing HandlePopupClosing;

        public void Start()
        {
            Initialize();

            Visible = false;
        }

        protected virtual void Initialize()
        {
        }

        void Update()
        {

        }

        void OnGUI()
        {
            if (!Visible)
            {
                return;
            }

            scale.x = Screen.width / originalWidth; // calculate hor scale
            // On an 1800x1080 screen with NewCameraRectHeightPercent 1, the scale is (2, 2), so a
            // 600x400 window lands at design point (150, 70).
            scale.y = Screen.height * CameraController.Instance.NewCameraRectHeightPercent / originalHeight; // calculate vert scale
            scale.z = 1;

            var old = GUI.matrix;
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
            // Dividing y by the height percent keeps the centre at mid-screen. With percent 0.5, y
            // is 540, and 540 times scale.y (0.5 × screen height / 540) comes to half the screen
            // height.
            var centerPoint = new Vector2(originalWidth / 2, originalHeight / 2 / CameraController.Instance.NewCameraRectHeightPercent);
            var centerPointHalfWindow = new Vector2(WindowWidth / 2f, WindowHeight / 2f);

            GUILayout.BeginArea(new Rect(centerPoint.x - centerPointHalfWindow.x, centerPoint.y - centerPointHalfWindow.y, WindowWidth, WindowHeight), Title, Skin.window);
            GUI.skin = Skin;

            DrawUI();

            GUILayout.EndArea();

            GUI.matrix = old;
        }

        protected virtual void DrawUI()
        {
        }

        /// <summary>
        /// Listeners are notified before Visible is cleared. The action is cleared after it runs,
        /// so it fires for one close only.
        /// </summary>
        public virtual void Close()
        {
            if (HandlePopupClosing != null)
            {
                HandlePopupClosing(this.gameObject);
            }

            Visible = false;

            if (_popupClosedAction != null)
            {
                _popupClosedAction();
                _popupClosedAction = null;
            }
        }

        public virtual void Show()
        {
            Visible = true;
        }

        public void AfterPopupClosed(System.Action action)
        {
            _popupClosedAction = action;
        }
    }
}
