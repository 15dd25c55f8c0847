// Stand-in for the Facebook SDK (not the SDK itself): Facebook is not reached; Init only marks it
// initialised and calls back, ActivateApp only logs.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(Action onInitComplete, Action<bool> onHideUnity)
        {
            IsInitialized = true;
            Debug.Log("FB init");
            onInitComplete();
        }

        public static void ActivateApp()
        {
            Debug.Log("FB activate app");
        }
    }
}
