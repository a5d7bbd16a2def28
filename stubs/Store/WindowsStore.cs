// Stand-in for the platform store behind WindowsGate, which the host program asks to take a
// purchase. No payment can be made here: every purchase comes back unpaid, unless a test's own call
// answers paid.
using System;
using UnityEngine;

namespace Store
{
    public static class WindowsStore
    {
        /// <summary>
        /// The code a purchase answers with when it is paid; any other is a failure.
        /// </summary>
        private const int Paid = 0;
        private const int Unpaid = 1;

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
        /// Takes a purchase and answers half a second later, as a store dialog would: the request
        /// is answered with its code, and a request that succeeds is then completed.
        /// </summary>
        public static void Purchase(string product, Func<int, bool> answerRequest, Action<int> complete)
        {
            Engine.Later(() =>
            {
                if (answerRequest(_pays ? Paid : Unpaid))
                    complete(_pays && _completes ? Paid : Unpaid);
            }, 0.5f);
        }

        internal static void Reset()
        {
            _pays = false;
            _completes = false;
        }
    }
}
