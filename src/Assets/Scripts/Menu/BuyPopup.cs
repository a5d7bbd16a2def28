/*
 * Runs a gear purchase as a four-state dialog: 0 asks for confirmation, 1 waits, 2 reports success
 * and 3 reports failure. Clicking Buy subscribes to WindowsGate's request event and raises the
 * purchase. The request handler credits the gears and subscribes to the completion event, and the
 * completion handler either confirms the purchase or takes the gears back. Both handlers
 * unsubscribe themselves, and DrawUI only reads the _state they set.
 */
using Assets.Scripts;
using UnityEngine;

namespace Assets.Scripts.Menu
{
    public class BuyPopup : BasePopup
    {
        public int Gears;
        public string Price;

        protected int _state = 0;
        protected bool _updated;

        protected override void DrawUI()
        {
            switch (_state)
            {
                case 0:
                    var fontSize = GUI.skin.label.fontSize;
                    GUI.skin.label.fontSize = 30;
                    GUI.Label(new Rect(20, 20, WindowWidth - 40, 100), "Buy " + Gears + " gears for " + Price + "?");
                    GUI.skin.label.fontSize = fontSize;

                    if (GUI.Button(new Rect(20, WindowHeight - 50, 100, 30), "Cancel"))
                    {
                        Close();
                    }

                    if (GUI.Button(new Rect(WindowWidth - 120, WindowHeight - 50, 100, 30), "Buy"))
                    {
                        // Removing the handler before adding it keeps at most one subscription,
                        // even if an earlier request was never answered.
                        WindowsGate.NotifyPurchaseRequest -= WindowsGateOnNotifyPurchaseRequest;
                        WindowsGate.NotifyPurchaseRequest += WindowsGateOnNotifyPurchaseRequest;
                        WindowsGate.RaiseNotifyPurchase(Gears.ToString());
                        _state = 1;
                    }
                    break;
                case 1:
                    var fontSize2 = GUI.skin.label.fontSize;
                    GUI.skin.label.fontSize = 30;
                    // State 1 has no button; only a handler setting _state moves the dialog on
                    // from here.
                    GUI.Label(new Rect(20, 20, WindowWidth - 40, 100), "Please wait...");
                    GUI.skin.label.fontSize = fontSize2;
                    break;
                case 2:
                    // DrawUI runs on every OnGUI event, several times per frame, so this flag
                    // limits the gears refresh to one call per successful purchase.
                    if (!_updated)
                    {
                        MainMenuController.InstanceMainMenu.UpdateGearsInfo();
                        _updated = true;
                    }

                    var fontSize3 = GUI.skin.label.fontSize;
                    GUI.skin.label.fontSize = 30;
                    GUI.Label(new Rect(20, 20, WindowWidth - 40, 100), "Purchase successful. Have fun!");
                    GUI.skin.label.fontSize = fontSize3;

                    if (GUI.Button(new Rect((WindowWidth - 100) / 2f, WindowHeight - 50, 100, 30), "Close"))
                    {
                        Close();
                    }
                    break;
                case 3:
                    var fontSize4 = GUI.skin.label.fontSize;
                    GUI.skin.label.fontSize = 30;
                    GUI.Label(new Rect(20, 20, WindowWidth - 40, 100), "Purchase failed. No funds were transfered.");
                    GUI.skin.label.fontSize = fontSize4;

                    if (GUI.Button(new Rect((WindowWidth - 100) / 2f, WindowHeight - 50, 100, 30), "Close"))
                    {
                        Close();
                    }
                    break;
            }
        }

        /// <summary>
        /// On a zero code the gears are credited before completion is reported. success must be
        /// assigned on every path because it is an out parameter.
        /// </summary>
        private void WindowsGateOnNotifyPurchaseRequest(int code, out bool success)
        {
            WindowsGate.NotifyPurchaseRequest -= WindowsGateOnNotifyPurchaseRequest;
            if (code == 0)
            {
                try
                {
                    SaveData.AddGears(Gears);
                    WindowsGate.NotifyPurchaseCompleted -= WindowsGateOnNotifyPurchaseCompleted;
                    WindowsGate.NotifyPurchaseCompleted += WindowsGateOnNotifyPurchaseCompleted;
                    success = true;
                }
                catch
                {
                    _state = 3;
                    success = false;
                }
            }
            else
            {
                _state = 3;
                success = false;
            }
        }

        private void WindowsGateOnNotifyPurchaseCompleted(int code)
        {
            WindowsGate.NotifyPurchaseCompleted -= WindowsGateOnNotifyPurchaseCompleted;
            if (code == 0)
            {
                _state = 2;
                // Sends the updated level, gear and achievement totals through WindowsGate once
                // the purchase is confirmed.
                WindowsGate.RaiseUpdateProgress(SaveData.CompletedLevels, SaveData.GetCurrentGears(), SaveData.CompletedAchievements);
            }
            else
            {
                // A non-zero completion code removes the gears that the request handler credited.
                SaveData.RemoveGears(Gears);
                _state = 3;
            }
        }

        public override void Show()
        {
            base.Show();

            // Each Show restarts at the confirmation screen and re-enables the one-time refresh.
            _state = 0;
            _updated = false;
        }
    }
}
