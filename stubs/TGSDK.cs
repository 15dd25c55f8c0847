// Stand-in for the TGSDK ad SDK (not the SDK itself): no ad network is reached. Once initialised
// and preloaded, an ad is always ready and "shows" by calling the game's callbacks in turn.
using System;
using UnityEngine;

namespace Together
{
    public static class TGSDK
    {
        static bool initialized, preloaded;
        public static Action<string> AdShowSuccessCallback, AdShowFailedCallback, AdCompleteCallback, AdCloseCallback, AdRewardSuccessCallback;
        public static Action<string> PreloadAdSuccessCallback, PreloadAdFailedCallback, VideoAdLoadedCallback;

        public static void SetDebugModel(bool debug)
        {
            Debug.Log("TGSDK debug mode " + debug);
        }

        public static void Initialize(string appId)
        {
            initialized = true;
            Debug.Log("TGSDK initialize " + appId);
        }

        public static void PreloadAd()
        {
            preloaded = initialized;
            Debug.Log("TGSDK preload ad");
        }

        public static bool CouldShowAd(string scene)
        {
            Debug.Log("TGSDK could show ad " + scene);
            return initialized && preloaded;
        }

        public static void ShowAd(string scene)
        {
            Debug.Log("TGSDK show ad " + scene);
            if (initialized && preloaded)
            {
                Call(AdShowSuccessCallback, scene);
                Call(AdCompleteCallback, scene);
                Call(AdRewardSuccessCallback, scene);
                Call(AdCloseCallback, scene);
            }
            else
            {
                Call(AdShowFailedCallback, scene);
            }
        }

        static void Call(Action<string> callback, string scene)
        {
            if (callback != null)
            {
                callback(scene);
            }
        }
    }
}
