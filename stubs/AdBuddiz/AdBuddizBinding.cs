// Stand-in for the AdBuddiz ad plug-in (AdBuddizBinding): there is no ad network here, so its calls
// are only recorded.
using System.Collections.Generic;

public static class AdBuddizBinding
{
    /// <summary>
    /// Stand-in only: the calls made, in order.
    /// </summary>
    public static readonly List<string> Calls = new List<string>();

    public static void SetAndroidPublisherKey(string publisherKey)
    {
        Calls.Add("SetAndroidPublisherKey " + publisherKey);
    }

    public static void CacheAds()
    {
        Calls.Add("CacheAds");
    }
}
