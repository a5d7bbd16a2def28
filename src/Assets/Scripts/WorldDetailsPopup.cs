/*
 * Shows a popup for one World that lets the player spend gears to unlock it. _buyState picks the
 * screen: 0 shows title, image, description and Unlock/Close, 1 asks to confirm spending gears, 2
 * says the balance is too low and offers Buy. Show refreshes text, cost and affordability from
 * GameGlobals and SaveData and restores the window size captured in Initialize, since leaving
 * state 0 shrinks the window.
 */
using Assets.Scripts.Menu;
namespace Assets.Scripts
{
    using UnityEngine;
    public class WorldDetailsPopup : BasePopup
    {
        public Texture Image;
        public World World;

        protected string _description;
        protected string _worldTitle;
        protected int _cost;
        /// <summary>
        /// True when the gear balance is below the cost; it does not reflect the world's stored
        /// unlock flag.
        /// </summary>
        protected bool _isLocked;
        protected int _buyState;
        protected string _costLabel;
        protected int _originalWidth;
        protected int _originalHeight;

        protected override void Initialize()
        {
            base.Initialize();
            // Captured once so Show can undo the 400x200 resize made by the Unlock button.
            _originalWidth = WindowWidth;
            _originalHeight = WindowHeight;
        }

        public override void Show()
        {
            base.Show();
            _description = GameGlobals.GetWorldDescription(World);
            _worldTitle = GameGlobals.GetWorldTitle(World);
            _cost = GameGlobals.GetWorldCost(World);
            // Affordability is fixed at Show time: 5 gears against a cost of 10 sets it true, so
            // Unlock then leads to state 2.
            _isLocked = SaveData.GetCurrentGears() < _cost;
            _costLabel = "Cost: " + _cost + "x";
            _buyState = 0;

            WindowWidth = _originalWidth;
            WindowHeight = _originalHeight;
        }

        protected override void DrawUI()
        {
            if (_buyState == 0)
            {
                // GUI.skin is shared by all GUI drawing, so the font size is put back right after
                // the title.
                int currentSize = GUI.skin.label.fontSize;
                GUI.skin.label.fontSize = 30;
                GUI.Label(new Rect(220, 8, WindowWidth - 240, 40), _worldTitle);
                GUI.skin.label.fontSize = currentSize;
                GUI.DrawTexture(new Rect(20, 20, 180, 180), Image);
                
                if (GUI.Button(new Rect(220, 60, 180, 60), string.Format("Unlock [{0}]", GameGlobals.GetWorldCost(World))))
                {
                    // Shrinks the window for the prompt screens; the next Show restores the
                    // original size.
                    WindowWidth = 400; WindowHeight = 200;
                    _buyState = _isLocked ? 2 : 1;
                }
                if (GUI.Button(new Rect(220, 140, 180, 60), "Close"))
                {
                    Close();
                }
                // Fills the height left below the y=220 offset, which depends on the restored
                // original size.
                GUI.TextArea(new Rect(20, 220, WindowWidth - 40, WindowHeight - 220), _description);
            }
            else if (_buyState == 1)
            {
                int currentSize = GUI.skin.label.fontSize;
                GUI.skin.label.fontSize = 20;
                GUI.Label(new Rect(20, 10, WindowWidth - 40, 100), string.Format("Use {0} gears to unlock {1}?", GameGlobals.GetWorldCost(World), GameGlobals.GetWorldTitle(World)));
                GUI.skin.label.fontSize = currentSize;

                if (GUI.Button(new Rect(20, WindowHeight - 50, 100, 30), "Cancel"))
                {
                    Close();
                }
                if (GUI.Button(new Rect(WindowWidth - 120, WindowHeight - 50, 100, 30), "Yes"))
                {
                    // Spends the cost captured at Show, unlocks the world, then refreshes the
                    // menu's gear display before closing.
                    SaveData.RemoveGears(_cost);
                    SaveData.UnlockWorld(World);
					MainMenuController.InstanceMainMenu.UpdateGearsInfo();
                    Close();
                }
            }
            else if (_buyState == 2)
            {
                int currentSize = GUI.skin.label.fontSize;
                GUI.skin.label.fontSize = 20;
                GUI.Label(new Rect(20, 10, WindowWidth - 40, 100), "You do not have enough gears. You can get more gears by playing the game.");
                GUI.skin.label.fontSize = currentSize;

                if (GUI.Button(new Rect(20, WindowHeight - 50, 100, 30), "Close"))
                {
                    Close();
                }
                if (GUI.Button(new Rect(WindowWidth - 120, WindowHeight - 50, 100, 30), "Buy"))
                {
                    // Passes the purchase on to the main menu as a "Buy" button click with a null
                    // argument.
                    MainMenuController.InstanceMainMenu.RaiseButtonClicked("Buy", null);
                    Close();
                }
            }
        }
    }
}
