/*
 * Connects the game's WindowsGate events to text output: progress, rate, feedback and exit
 * requests are printed. A purchase request is passed to WindowsStore.Purchase, whose code callback
 * checks the code with RaiseNotifyPurchaseRequest, prints whether it was paid and returns that
 * result; RaiseNotifyPurchaseComplete is passed as the completion callback.
 */
using System.IO;
using Assets.Scripts;
using Store;

namespace Host
{
    /// <summary>
    /// The platform side of WindowsGate: purchases go to the store stand-in, the rest is printed.
    /// </summary>
    public static class Wiring
    {
        public static void Connect(TextWriter output)
        {
            WindowsGate.UpdateProgress += (levels, totalLevels, gears, achievements, totalAchievements) =>
                output.WriteLine("progress: {0}/{1} levels, {2} gears, {3}/{4} achievements", levels, totalLevels, gears, achievements, totalAchievements);
            WindowsGate.NotifyRate += () => output.WriteLine("rate requested");
            WindowsGate.NotifyFeedback += () => output.WriteLine("feedback requested");
            WindowsGate.Exit += () => output.WriteLine("exit requested");
            WindowsGate.NotifyPurchase += product =>
            {
                output.WriteLine("purchase asked: " + product);
                WindowsStore.Purchase(product, code =>
                {
                    bool success;
                    WindowsGate.RaiseNotifyPurchaseRequest(code, out success);
                    output.WriteLine("purchase " + (success ? "paid: " : "not paid: ") + product);
                    return success;
                }, WindowsGate.RaiseNotifyPurchaseComplete);
            };
        }
    }
}
