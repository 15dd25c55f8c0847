// Stand-in for the Umeng analytics SDK (not the SDK itself): nothing is sent; starting only logs.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId)
        {
            Debug.Log("Umeng start " + appKey + " " + channelId);
        }
    }
}
