// Stand-in for the platform store behind WindowsGate, which the host program asks to take a
// purchase. No payment can be made here: every purchase comes back unpaid, unless a test's own call
// answers paid.
namespace Store
{
    public static class WindowsStore
    {
        /// <summary>
        /// The code a purchase answers with when it is paid; any other is a failure.
        /// </summary>
        public const int Paid = 0;
        public const int Unpaid = 1;

        private static bool _pays;
        private static bool _completes;

        /// <summary>
        /// Stand-in only: later purchases are paid, and completed unless told otherwise.
        /// </summary>
        public static void AnswerPaid(bool completes = true)
        {
            _pays = true;
            _completes = completes;
        }

        /// <summary>
        /// Answers the purchase request for a product.
        /// </summary>
        public static int RequestPurchase(string product)
        {
            return _pays ? Paid : Unpaid;
        }

        /// <summary>
        /// Answers whether the paid purchase went through to the end.
        /// </summary>
        public static int CompletePurchase(string product)
        {
            return _pays && _completes ? Paid : Unpaid;
        }

        internal static void Reset()
        {
            _pays = false;
            _completes = false;
        }
    }
}
