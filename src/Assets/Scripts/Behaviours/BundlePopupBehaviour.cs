/*
 * Drives the popup for unlocking one world, either with in-game gears or by a real-money purchase,
 * switching between presentation, confirmation, pending and result panels while CurrentStage
 * records the step. Init fills the presentation panel and decides whether the player has enough
 * gears. The unlock and buy buttons lead to a confirmation, and OnConfirmationContinue either
 * spends the gears at once or starts a purchase through WindowsGate. The purchase callback only
 * sets flags, and Update turns them into the result panel on a later frame. Escape backs out of
 * the gear-based stages.
 */
using Assets.Scripts.Menu;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Behaviours
{
    public class BundlePopupBehaviour : MonoBehaviour
    {
        public enum Stage
        {
            None,
            ConfirmPurchaseBundleUsingGears,
            PurchaseBundleUsingGearsFailure,
            ConfirmPurchaseBundleUsingCurrency,
            PurchaseBundleUsingCurrencyPending,
            PurchaseBundleUsingCurrencySuccess,
            PurchaseBundleUsingCurrencyFailure,
        }

        protected bool _isLocked;
        protected int _cost;
        protected float _priceReal;

        protected bool _showPurchaseError;
        protected bool _showPurchaseSuccess;

        public event PopupClosing HandlePopupClosing;
        public World World { get; set; }
        public BundlePopupBehaviour.Stage CurrentStage { get; set; }

        public GameObject PresentationPopup;
        public GameObject ConfirmationPopup;
        public GameObject ResultPopup;
        public GameObject PendingPopup;

        private void Start()
        {

        }

        private void Update()
        {
            // Escape acts only in the None, ConfirmPurchaseBundleUsingGears and
            // PurchaseBundleUsingGearsFailure stages; in the currency stages it is ignored.
            if (Input.GetKeyDown("escape"))
            {
                if (CurrentStage == Stage.None)
                {
                    Close();
                }
                else if (CurrentStage == Stage.ConfirmPurchaseBundleUsingGears)
                {
                    OnConfirmationCancel();
                }
                else if (CurrentStage == Stage.PurchaseBundleUsingGearsFailure)
                {
                    OnResultDialogClose();
                }
            }

            // Each flag is consumed once and cleared, so the result panel is set up a single time
            // per purchase response.
            if (_showPurchaseError)
            {
                CurrentStage = BundlePopupBehaviour.Stage.PurchaseBundleUsingCurrencyFailure;
                PendingPopup.SetActive(false);
                ConfirmationPopup.SetActive(false);
                ResultPopup.SetActive(true);
                ResultPopup.transform.FindChild("Description").GetComponent<Text>().text = "Purchase failed. No funds were transfered.";
                _showPurchaseError = false;
            }

            if (_showPurchaseSuccess)
            {
                CurrentStage = BundlePopupBehaviour.Stage.PurchaseBundleUsingCurrencySuccess;
                PendingPopup.SetActive(false);
                ResultPopup.SetActive(true);
                ResultPopup.transform.FindChild("Description").GetComponent<Text>().text = "Purchase successful. Have fun!";
                _showPurchaseSuccess = false;
            }
        }

        public void Init(World world, Sprite bundleImage) {
            World = world;
            PresentationPopup.SetActive(true);
            ConfirmationPopup.SetActive(false);
            ResultPopup.SetActive(false);
            CurrentStage = Stage.None;

            _cost = GameGlobals.GetWorldCost(World);
            // _isLocked means the player cannot afford the world, not that the world is locked:
            // with 120 gears and a cost of 150 it is true.
            _isLocked = SaveData.GetCurrentGears() < _cost;

            _priceReal = GameGlobals.GetWorldPriceReal(World);

            // A cost of 150 displays as "150x" and a real price of 0.99 as "0.99$".
            PresentationPopup.transform.FindChild("lblPriceGears").GetComponent<Text>().text = _cost + "x";
            PresentationPopup.transform.FindChild("lbPriceReal").GetComponent<Text>().text = _priceReal + "$";

            PresentationPopup.transform.FindChild("imgBundle").GetComponent<Image>().sprite = bundleImage;
            PresentationPopup.transform.FindChild("lbCaption").GetComponent<Text>().text = GameGlobals.GetWorldTitle(World);
            PresentationPopup.transform.FindChild("Description").GetComponent<Text>().text = GameGlobals.GetWorldDescription(World);
            
            // The buy button and real price are hidden when the price is below 0.1, such as 0, or
            // on Android, leaving only the gear unlock.
            if (_priceReal < 0.1f || UnityEngine.Application.platform == RuntimePlatform.Android)
            {
                PresentationPopup.transform.FindChild("BuyButton").gameObject.SetActive(false);
                PresentationPopup.transform.FindChild("lbPriceReal").gameObject.SetActive(false);
            }
            else
            {
                PresentationPopup.transform.FindChild("BuyButton").gameObject.SetActive(true);
                PresentationPopup.transform.FindChild("lbPriceReal").gameObject.SetActive(true);
            }
        }

        public void Close()
        {
            gameObject.SetActive(false);
            // The popup is deactivated before listeners are told, and they receive its GameObject.
            if (HandlePopupClosing != null)
                HandlePopupClosing(gameObject);
        }

        public void OnUnlockButtonClick()
        {
            // Enough gears leads to a confirmation. Otherwise the result panel explains the
            // shortfall, and the gear-failure stage lets escape or close return to the
            // presentation.
            if (!_isLocked)
            {
                PresentationPopup.SetActive(false);
                ConfirmationPopup.SetActive(true);

                // The cost shown here is read again from GameGlobals rather than taken from _cost.
                ConfirmationPopup.transform.FindChild("Description").GetComponent<Text>().text = string.Format("Use {0} gears to unlock {1}?", GameGlobals.GetWorldCost(World), GameGlobals.GetWorldTitle(World));

                CurrentStage = Stage.ConfirmPurchaseBundleUsingGears;
            }
            else
            {
                PresentationPopup.SetActive(false);
                ResultPopup.SetActive(true);
                CurrentStage = BundlePopupBehaviour.Stage.PurchaseBundleUsingGearsFailure;

                ResultPopup.transform.FindChild("Description").GetComponent<Text>().text = "You do not have enough gears. You can get more gears by playing the game.";
            }
        }

        public void OnBuyButtonClick()
        {
            PresentationPopup.SetActive(false);
            ConfirmationPopup.SetActive(true);
            ConfirmationPopup.transform.FindChild("Description").GetComponent<Text>().text = string.Format("Unlock {0} for {1}$?", GameGlobals.GetWorldTitle(World), _priceReal);
            CurrentStage = BundlePopupBehaviour.Stage.ConfirmPurchaseBundleUsingCurrency;
        }

        public void OnConfirmationCancel()
        {
            PresentationPopup.SetActive(true);
            ConfirmationPopup.SetActive(false);
            CurrentStage = Stage.None;
        }

        public void OnConfirmationContinue()
        {
            // Only the two confirmation stages do anything here; a call in any other stage has no
            // effect.
            if (CurrentStage == Stage.ConfirmPurchaseBundleUsingGears)
            {
                // Gears are removed before the world is unlocked, then the menu's gear count is
                // refreshed and the popup closed.
                SaveData.RemoveGears(_cost);
                SaveData.UnlockWorld(World);
                MainMenuController.InstanceMainMenu.UpdateGearsInfo();
                Close();

                // The unlock is reported to Tapjoy only on Android.
                if (Application.platform == RuntimePlatform.Android)
                    Tapjoy.TrackEvent("Unlocked", World.ToString(), 1);
            }
            else if (CurrentStage == Stage.ConfirmPurchaseBundleUsingCurrency)
            {
                // Removing the handler before adding it keeps it registered once even if continue
                // is pressed again.
                WindowsGate.NotifyPurchaseRequest -= WindowsGateOnNotifyPurchaseRequest;
                WindowsGate.NotifyPurchaseRequest += WindowsGateOnNotifyPurchaseRequest;
                // The world's enum name identifies the purchase; the response arrives through
                // WindowsGateOnNotifyPurchaseRequest.
                WindowsGate.RaiseNotifyPurchase(World.ToString());
                CurrentStage = BundlePopupBehaviour.Stage.PurchaseBundleUsingCurrencyPending;
                PendingPopup.SetActive(true);
                ConfirmationPopup.SetActive(false);
            }
        }

        private void WindowsGateOnNotifyPurchaseRequest(int code, out bool success)
        {
            // The handler detaches itself first, so it handles exactly one response per request.
            WindowsGate.NotifyPurchaseRequest -= WindowsGateOnNotifyPurchaseRequest;
            // Code 0 means the purchase went through. The out value tells the caller whether the
            // unlock was saved, and an exception from UnlockWorld becomes a failure.
            if (code == 0)
            {
                try
                {
                    SaveData.UnlockWorld(World);
                    success = true;
                    _showPurchaseSuccess = true;
                }
                catch
                {
                    success = false;
                    ShowPurchaseError();
                }
            }
            else
            {
                success = false;
                ShowPurchaseError();
            }
        }

        private void ShowPurchaseError()
        {
            _showPurchaseError = true;
        }

        public void OnResultDialogClose()
        {
            // Failures return to the presentation panel, a currency success closes the popup, and
            // other stages are left as they are.
            if (CurrentStage == Stage.PurchaseBundleUsingGearsFailure || CurrentStage == Stage.PurchaseBundleUsingCurrencyFailure)
            {
                CurrentStage = Stage.None;
                PresentationPopup.SetActive(true);
                ResultPopup.SetActive(false);

            }
            else if (CurrentStage == Stage.PurchaseBundleUsingCurrencySuccess)
            {
                Close();
            }
        }
    }
}
