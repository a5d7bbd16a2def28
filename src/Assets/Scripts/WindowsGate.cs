/*
 * Declares static events through which game code notifies an outside host about progress, rating
 * and feedback prompts, purchases and exit requests. Game code calls the Raise methods and
 * subscribers handle them; with no subscriber each Raise does nothing, except that a purchase
 * request then reports failure.
 */
namespace Assets.Scripts
{
    /// <summary>
    /// Argument order is completed levels, total levels, gears, completed achievements, total
    /// achievements.
    /// </summary>
    public delegate void UpdateProgressHandler(int completedLevels, int totalLevels, int gears, int completedAchievements, int totalAchievements);
    public delegate void WindowsNotificationHandler();
    public delegate void WindowsPurchaseHandler(string product);
    public delegate void WindowsPurchaseRequestHandler(int code, out bool success);
    public delegate void WindowsPurchaseResultHandler(int code);

    public static class WindowsGate
    {
		public static event UpdateProgressHandler UpdateProgress;
		public static event WindowsNotificationHandler NotifyRate;
        public static event WindowsNotificationHandler NotifyFeedback;
        public static event WindowsPurchaseHandler NotifyPurchase;
        public static event WindowsPurchaseRequestHandler NotifyPurchaseRequest;
        public static event WindowsPurchaseResultHandler NotifyPurchaseCompleted;
        public static event WindowsNotificationHandler Exit;

		/// <summary>
		/// Fills total levels and total achievements from GameGlobals, so callers pass only the
		/// three progress values.
		/// </summary>
		public static void RaiseUpdateProgress(int completedLevels, int gears, int completedAchievements)
		{
            if (UpdateProgress != null)
			    UpdateProgress(completedLevels, GameGlobals.TotalLevels, gears, completedAchievements, GameGlobals.TotalAchievements);
        }

		public static void RaiseNotifyRate()
        {
            if (NotifyRate != null)
                NotifyRate();
        }

        public static void RaiseNotifyFeedback()
        {
            if (NotifyFeedback != null)
                NotifyFeedback();
        }

        public static void RaiseNotifyPurchase(string product)
        {
            if (NotifyPurchase != null)
                NotifyPurchase(product);
        }

        /// <summary>
        /// With several subscribers, each writes the same out variable, so the last one invoked
        /// decides the result.
        /// </summary>
        public static void RaiseNotifyPurchaseRequest(int code, out bool success)
        {
            if (NotifyPurchaseRequest != null)
                NotifyPurchaseRequest(code, out success);
            else
                success = false;
        }

        public static void RaiseNotifyPurchaseComplete(int code)
        {
            if (NotifyPurchaseCompleted != null)
                NotifyPurchaseCompleted(code);
        }

        public static void RaiseExit()
        {
            if (Exit != null)
                Exit();
        }
    }

}
