// Stand-in for the Tapjoy analytics plug-in (TapjoyUnity.Tapjoy): there is no service here, so the
// events tracked are only recorded.
using System.Collections.Generic;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        /// <summary>
        /// Stand-in only: the events tracked, in order.
        /// </summary>
        public static readonly List<string> Calls = new List<string>();

        public static void TrackEvent(string category, string name, long value)
        {
            Calls.Add(category + " " + name + " " + value);
        }
    }
}
