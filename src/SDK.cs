/*
 * Wraps the advertising, analytics and Facebook SDKs behind one scene object reached through
 * _instance. Awake initializes TGSDK, preloads ads, and then starts or activates Facebook; Start
 * starts Umeng Analytics. Each ad method checks that its scene can play, shows the ad and calls
 * CloseAllView. The TGSDK callbacks wired in OnEnable close views again, and the close callback
 * restores the time scale.
 */
using System.Collections;
using System.Collections.Generic;
using Together;
using UnityEngine;
using Umeng;
using Facebook.Unity;
public class SDK : MonoBehaviour
{
    /// <summary>
    /// Cooldown gate for the store ad: cleared when that ad is shown, and set again by StoreADTimer
    /// after 180 s.
    /// </summary>
    bool isOpenStoreAD = true;

    public static SDK _instance;

    private void Awake()
    {
        _instance = this;
        TGSDK.SetDebugModel(false);
        TGSDK.Initialize("YOUR_TGSDK_APP_ID");
        TGSDK.PreloadAd();

        if (!FB.IsInitialized)
        {
            // Initialize the Facebook SDK
            FB.Init(InitCallback, OnHideUnity);
        }
        else
        {
            // Already initialized, signal an app activation App Event
            FB.ActivateApp();
        }
    }
    void InitCallback()
    {
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// Facebook calls this when its UI covers or uncovers the game. A time scale of 0 makes
    /// Time.deltaTime 0, freezing timers such as the spinners' coin clock.
    /// </summary>
    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }
    // Use this for initialization
    void Start()
    {
        Analytics.StartWithAppKeyAndChannelId("YOUR_UMENG_APP_KEY", "App Store");
    }

    private void OnEnable()
    {
        // These assignments replace any handlers already on the TGSDK fields, while OnDisable
        // removes only these methods with -=.
        TGSDK.AdShowSuccessCallback = OnAdShowSuccess;
        TGSDK.AdShowFailedCallback = OnAdShowFailed;
        TGSDK.AdCompleteCallback = OnAdComplete;
        TGSDK.AdCloseCallback = OnAdClose;
        TGSDK.AdRewardSuccessCallback = OnAdRewardSuccess;

        TGSDK.PreloadAdSuccessCallback = OnPreloadAdSuccess;
        TGSDK.PreloadAdFailedCallback = OnPreloadAdFailed;
        TGSDK.VideoAdLoadedCallback = OnVideoAdLoaded;
    }

    private void OnDisable()
    {
        TGSDK.AdShowSuccessCallback -= OnAdShowSuccess;
        TGSDK.AdShowFailedCallback -= OnAdShowFailed;
        TGSDK.AdCompleteCallback -= OnAdComplete;
        TGSDK.AdCloseCallback -= OnAdClose;
        TGSDK.AdRewardSuccessCallback -= OnAdRewardSuccess;

        TGSDK.PreloadAdSuccessCallback -= OnPreloadAdSuccess;
        TGSDK.PreloadAdFailedCallback -= OnPreloadAdFailed;
        TGSDK.VideoAdLoadedCallback -= OnVideoAdLoaded;
    }

    /// <summary>
    /// 三倍广告
    /// </summary>
    public void ShowVideoAds()
    {
        TGSDK.ShowAd("YOUR_TRIPLE_AD_SCENE_ID");
    }

    /// <summary>
    /// 商店广告
    /// </summary>
    public void OpenStoreAD()
    {
        // The store ad is skipped during help step 6, when the tutorial hand points at the store
        // button.
        if (TGSDK.CouldShowAd("YOUR_STORE_AD_SCENE_ID") && isOpenStoreAD && GameCtrl._instance.isHelp != 6)
        {
            isOpenStoreAD = false;
            StartCoroutine("StoreADTimer");
            TGSDK.ShowAd("YOUR_STORE_AD_SCENE_ID");
            CloseAllView();
        }
    }

    IEnumerator StoreADTimer()
    {
        float t = 0;
        while (true)
        {
            t += Time.deltaTime;
            // Time.deltaTime is scaled, so the 180 s cooldown does not advance while the time
            // scale is 0.
            if (t > 180f)
            {
                isOpenStoreAD = true;
                break;
            }
            Debug.Log(t + "   " + isOpenStoreAD);
            yield return null;
        }
    }

    /// <summary>
    /// 双倍加成广告
    /// </summary>
    public static void DoubleAdditionAD()
    {
        // Static helpers such as this one need a live GameCtrl, since CloseAllView reaches it
        // through its singleton.
        if (TGSDK.CouldShowAd("YOUR_DOUBLE_ADDITION_AD_SCENE_ID"))
        {
            TGSDK.ShowAd("YOUR_DOUBLE_ADDITION_AD_SCENE_ID");
            CloseAllView();
        }
    }

    /// <summary>
    /// 商店免费广告
    /// </summary>
    public static void StoreFreeAD()
    {
        if (TGSDK.CouldShowAd("YOUR_STORE_FREE_AD_SCENE_ID"))
        {
            TGSDK.ShowAd("YOUR_STORE_FREE_AD_SCENE_ID");
            CloseAllView();
        }
    }

    /// <summary>
    /// 登录广告
    /// </summary>
    public static void LoginAD()
    {
        if (TGSDK.CouldShowAd("YOUR_LOGIN_AD_SCENE_ID"))
        {
            TGSDK.ShowAd("YOUR_LOGIN_AD_SCENE_ID");
            CloseAllView();
        }
    }

    void onRewardedVideoShownEvent()
    {
        Time.timeScale = 0;
    }
    void onRewardedVideoClosedEvent()
    {
    }
    public void OnAdShowSuccess(string ret)
    {
        CloseAllView();
        Debug.Log("---------------------------------------OnAdShowSuccess");
    }

    public void OnAdShowFailed(string error)
    {
        CloseAllView();
        Debug.Log("---------------------------------------OnAdShowFailed");
    }

    public void OnAdComplete(string ret)
    {
        CloseAllView();
        Debug.Log("---------------------------------------OnAdComplete");
    }

    public void OnAdClose(string ret)
    {
        // Restores the time scale that OnHideUnity or onRewardedVideoShownEvent may have set to 0.
        Time.timeScale = 1;
        Debug.Log("---------------------------------------OnAdClose");
        CloseAllView();

    }

    public void OnAdRewardSuccess(string ret)
    {
        Debug.Log("---------------------------------------OnAdRewardSuccess");
    }

    public void OnPreloadAdSuccess(string ret)
    {
        Debug.Log("---------------------------------------OnPreloadAdSuccess");
    }

    public void OnPreloadAdFailed(string error)
    {
        Debug.Log("---------------------------------------OnPreloadAdFailed");
    }

    public void OnVideoAdLoaded(string ret)
    {
        Debug.Log("---------------------------------------OnVideoAdLoaded");
    }

    /// <summary>
    /// 关闭所有界面
    /// </summary>
    public static void CloseAllView()
    {
        // Runs when an ad is requested and again in the show, fail, complete and close callbacks.
        // Each call sets the same flag and hides the same window, so repeated calls have the same
        // effect as one.
        GameCtrl._instance.isPlayingAD = true;
        GameCtrl._instance.transform.Find("Gain").Find("GainWindow").gameObject.SetActive(false);
    }
}
