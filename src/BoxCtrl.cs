/*
 * Drives the chest timer. A coroutine started by Init fills an energy slider over timeSize seconds
 * while a free point exists, and each full bar drops a chest on a random point. Once MaxID exceeds
 * 5, every eleventh full bar drops a gift chest instead. SubTime lets a tap skip one second and
 * hides the hint hand, which Update shows again after three idle seconds in certain tutorial
 * steps. The static CreateBox overload with a level is also called by BoxItem and GainCtrl.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//宝箱创建
public class BoxCtrl : MonoBehaviour
{
    private UISlider slider; //能量条
    private UILabel num; //数字
    /// <summary>
    /// CreateNumber must exceed this, so the eleventh full bar after a reset takes the special
    /// path.
    /// </summary>
    private int LuckyNumber = 10; //幸运数字
    private int CreateNumber; //创建数量
    private UISprite hand; //手
    /// <summary>
    /// Seconds since the last tap or hint reveal; Update compares it with 3.
    /// </summary>
    private float t;
    private float timeSize = 10f;

    void Awake()
    {
        slider = transform.Find("bg").GetComponent<UISlider>();
        num = transform.Find("bg").Find("Label").GetComponent<UILabel>();
        hand = transform.Find("Hand").GetComponent<UISprite>();
    }

    //起始化
    public void Init()
    {
        // Calling Init again would start a second loop advancing the same slider, doubling the
        // fill rate.
        StartCoroutine(CreateBoxCtrl());
    }

    //创建宝箱
    IEnumerator CreateBoxCtrl()
    {
        slider.value = 0f;
        while (true)
        {
            if (GameCtrl._instance.GetRandomPoint() != null) {
                if (slider.value < 1)
                {
                    //引导时不加速
                    if (GameCtrl._instance.isHelp == 1 || GameCtrl._instance.isHelp == 2 || GameCtrl._instance.isHelp == 3 || GameCtrl._instance.isHelp == 4)
                    {

                    }
                    else
                    {
                        // Scaled by frame time: with timeSize 10, the bar goes from 0 to 1 in
                        // about ten seconds.
                        slider.value += Time.deltaTime / timeSize;
                    }

                }
                else
                {
                    // Any overshoot past 1 is dropped, and each full bar produces one chest.
                    slider.value = 0;

                    CreateNumber += 1;

                    if(CreateNumber > LuckyNumber)
                    {
                        CreateNumber = 0;
                        if(GameCtrl._instance.MaxID > 5)
                        {
                            if(GameCtrl._instance.MaxID > 10)
                            {
                                float randomNumber = Random.Range(0f, 1f);
                                if(randomNumber > 0.9f)
                                {
                                    CreateGiftBox(GameCtrl._instance.MaxID - 4, GameCtrl._instance.GetRandomPoint());
                                }
                                else
                                {
                                    // Integer Random.Range(1, 5) yields 1 to 4. With MaxID 12 this
                                    // requests levels 7 down to 4, while the 10% branch above
                                    // requests 8.
                                    CreateGiftBox(GameCtrl._instance.MaxID - Random.Range(1, 5) - 4, GameCtrl._instance.GetRandomPoint());
                                }
                            }
                            else
                            {
                                // For MaxID 6 to 10 the level runs from 2 up to MaxID-5. With
                                // MaxID 6 both bounds are 2, and Random.Range returns 2.
                                CreateGiftBox(Random.Range(2, GameCtrl._instance.MaxID - 4), GameCtrl._instance.GetRandomPoint());
                            }
                            
                        }
                        else
                        {
                            CreateBox(1, GameCtrl._instance.GetRandomPoint());
                        }
                    }
                    else
                    {
                        CreateBox(1, GameCtrl._instance.GetRandomPoint());
                    }
                }
                // Countdown text: a value of 0.35 gives (int)3.5 = 3, so the label shows 7; a
                // fresh bar shows 10.
                num.text = (timeSize - (int)(slider.value * timeSize)).ToString();
            }
            else
            {
                // With no free point the bar is neither advanced nor reset, so it resumes where it
                // stopped.
                num.text = "Full";
            }   

            // Yields once per frame; the loop runs until the object is deactivated or destroyed.
            yield return null;
        }
    }

    //减少创建时间
    public void SubTime()
    {
        // Each tap adds one second's worth of the bar, 1/10 with timeSize 10.
        slider.value += 1 / timeSize;
        AudioCtrl._instance.PlayClickBoxAudio();
        hand.enabled = false;
        t = 0;
        if (GameCtrl._instance.isHelp == 5)
        {
            GameCtrl._instance.isHelp++;
        }
    }
    private void Update()
    {
        t += Time.deltaTime;
        // During tutorial steps 1 to 4 the hand is not re-shown, even though t keeps growing.
        if (GameCtrl._instance.isHelp == 0 || GameCtrl._instance.isHelp == 5 || GameCtrl._instance.isHelp == 6 || GameCtrl._instance.isHelp == 7)
        {
            if (t > 3f)
            {
                t = 0;
                hand.enabled = true;
            }
        }
    }

    //创建宝箱
    private static void CreateBox(PointItem _point)
    {
        // The level is picked by BoxItem.Init from MaxID.
        BoxItem go = GameObject.Instantiate(Resources.Load<BoxItem>("Box"), _point.transform);
        go.Init(_point);
    }

    //创建宝箱指定ID
    public static void CreateBox(int _spinnerLevel, PointItem _point)
    {
        BoxItem go = GameObject.Instantiate(Resources.Load<BoxItem>("Box"), _point.transform);
        go.Init(_spinnerLevel, _point);
    }

    //创建礼物宝箱
    public void CreateGiftBox(int _spinnerLevel, PointItem _point)
    {
        // Floors the level at MaxID-9 and then at 1. With MaxID 15, a request for 4 becomes 6;
        // with MaxID 5, a request for -1 becomes 1.
        if (_spinnerLevel < GameCtrl._instance.MaxID - 9)
        {
            _spinnerLevel = GameCtrl._instance.MaxID - 9;
        }
        if(_spinnerLevel < 1)
        {
            _spinnerLevel = 1;
        }
        BoxItem go = GameObject.Instantiate(Resources.Load<BoxItem>("GiftBox"), _point.transform);
        go.Init(_spinnerLevel, _point);
    }
}
