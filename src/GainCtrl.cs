/*
 * Computes offline earnings. The leave time is saved to PlayerPrefs on disable and on pause.
 * ShowGain, invoked 0.3 s after each enable, measures time away capped at three hours and sums
 * per-second output over occupied points. It shows half of that total in the gain window and drops
 * a level-1 chest for every ten seconds away. AddGainCoin credits the amount once and
 * AddGainCoinAddition doubles it, and each then closes the window.
 */
using System;
using UnityEngine;

public class GainCtrl : MonoBehaviour
{
    public decimal GainCoin; //收益
    public decimal LastCoin; //上次记录的Coin

    public decimal increment; //涨幅

    public UILabel textCoin; //收益Coin

    public TimeSpan timeLong; //失效时长
    public DateTime leaveTime; //失效时间
    private decimal leaveMinute; //失效时间(分钟)
    private double leaveSecond; //失效时间(秒)

    void Awake()
    {
        textCoin = transform.Find("GainWindow").Find("Label").GetComponent<UILabel>();
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    //起始化
    public void Init()
    {
        CalculateGainCoin();

        if (GainCoin != 0)
        {
            // Init only refreshes the label from the current leaveSecond; it does not open the
            // window.
            GameCtrl._instance.UpdateText(GainCoin, textCoin);
        }

    }

    //计算离线收益
    public void CalculateGainCoin()
    {
        increment = 0;

        for (int i = 0; i < GameCtrl._instance.pointsCtrl.Count; i++)
        {
            // Each occupied point adds its spinner's three-second output divided by 3, times
            // addition. Outputs 12 and 30 with addition 1 give 4 + 10 = 14 per second.
            if (GameCtrl._instance.pointsCtrl[i].isHaveItem > 0)
            {
                //每秒涨幅
                increment += GameCtrl._instance.pointsCtrl[i].spinner.threeSecondOutputDecimal / 3 * (decimal)GameCtrl._instance.addition;
            }
        }
        // Continuing the example, 100 s away gives 14 × 100 × 0.5 = 700; the three-hour cap limits
        // it to 75600.
        GainCoin = increment * (decimal)leaveSecond * 0.5M; //涨幅*50%
    }

    //退出时记住的时间
    void OnDisable()
    {
        // Written in the current culture's format and read back by DateTime.Parse in ShowGain, so
        // sub-second precision is lost.
        PlayerPrefs.SetString("leaveTime", DateTime.Now.ToString());
    }

    //展示收益面板并赋对应属性的值
    public void ShowGain()
    {
        if (PlayerPrefs.GetString("leaveTime") != string.Empty)
        {
            // Only a stored, non-empty value replaces leaveTime.
            leaveTime = DateTime.Parse(PlayerPrefs.GetString("leaveTime"));
        }
        timeLong = DateTime.Now.Subtract(leaveTime);
        if (timeLong.TotalSeconds > 10800d)
        {

            // 10800 seconds is three hours.
            leaveSecond = 10800d;
        }
        // A clock set back since the save counts as no time away.
        else if (timeLong.TotalSeconds < 0d)
        {
            leaveSecond = 0d;
        }
        else
        {
            leaveSecond = timeLong.TotalSeconds;
        }

        CalculateGainCoin();

        if (GainCoin != 0)
        {
            transform.Find("GainWindow").gameObject.SetActive(true);
            GameCtrl._instance.transform.Find("StoreWindow").gameObject.SetActive(false);
            GameCtrl._instance.transform.Find("NewtopView").gameObject.SetActive(false);
            GameCtrl._instance.transform.Find("SorryView").gameObject.SetActive(false);
            GameCtrl._instance.UpdateText(GainCoin, textCoin);
        }

        // No chests are placed during tutorial steps 1 to 4.
        if (GameCtrl._instance.isHelp < 1 || GameCtrl._instance.isHelp > 4)
        {
            // One chest per ten seconds away: 95 s gives 9 tries. Once no point is free, the
            // remaining tries place nothing.
            for (int i = (int)(leaveSecond / 10); i > 0; i--)
            {
                if (GameCtrl._instance.GetRandomPoint() != null) {
                    BoxCtrl.CreateBox(1, GameCtrl._instance.GetRandomPoint());
                }
            }
        }

    }

    void OnEnable()
    {
        Invoke("ShowGain", 0.3f);
    }

    //方法在应用程序被暂停或恢复的时候被调用。
    void OnApplicationFocus(bool isFocus)
    {
    }

    //当暂停和程序离开状态时, PlayerPrefs应该被存储。
    void OnApplicationPause(bool isPause)
    {
        if (isPause)
        {
            PlayerPrefs.SetString("leaveTime", DateTime.Now.ToString());
        }
    }

    //关闭收益面板
    public void CloseGain()
    {
        transform.Find("GainWindow").gameObject.SetActive(false);
    }

    //领取收益
    public void AddGainCoin()
    {
        GameCtrl._instance.AddCoin(GainCoin);
        CloseGain();
    }

    //看广告领取双倍收益
    public void AddGainCoinAddition()
    {
        SDK.LoginAD();
        // Credits twice the computed amount once SDK.LoginAD has been called.
        GameCtrl._instance.AddCoin(GainCoin * 2);
        CloseGain();
    }

    public void RefreshInterface()
    {
    }
}
