/*
 * Represents a dropped chest. Init records its point, sets its level and tweens it down from 720
 * units above into place. A click plays a ten-frame opening animation, spawns a Spinner of the
 * same level on the same point, opens the collection view for gift-tagged chests and advances
 * tutorial steps 2 and 3. The chest then destroys itself after 0.5 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//普通宝箱、金色宝箱
public class BoxItem : MonoBehaviour
{
    public PointItem point;
    public int spinnerLevel = 1;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OpenBox;
    }

    //起始化
    public void Init(PointItem _point)
    {
        // The level is MaxID minus 12, floored at 1: MaxID 15 gives 3, and MaxID 10 gives 1.
        spinnerLevel = GameCtrl._instance.MaxID - 12;
        if (spinnerLevel < 1)
        {
            spinnerLevel = 1;
        }
        transform.localPosition = new Vector3(0, 720, 0);
        TweenPosition.Begin(gameObject, 0.5f, Vector3.zero);
        point = _point;
        _point.SetPointState(0);
    }

    //指定ID起始化
    public void Init(int _spinnerLevel, PointItem _point)
    {
        spinnerLevel = _spinnerLevel;
        transform.localPosition = new Vector3(0, 720, 0);
        TweenPosition.Begin(gameObject, 0.5f, Vector3.zero);
        point = _point;
        _point.SetPointState(0);
    }

    //点击宝箱
    void OpenBox(GameObject go)
    {
        StartCoroutine(OpenBoxAnim());
        // The 0.5 s delay matches the animation: ten sprites at 0.05 s each.
        Destroy(gameObject, 0.5f);
        AudioCtrl._instance.PlayClickBoxAudio();
        if (this.tag == "Gift")
        {
            GameCtrl._instance.OpenCollectView(spinnerLevel);
        }
        // Created under the chest's parent, the point's transform, so it appears in the same slot.
        SpinnerItem go1 = GameObject.Instantiate(Resources.Load<SpinnerItem>("Spinner"), transform.parent);
        go1.Init(spinnerLevel, point);

        if (GameCtrl._instance.isHelp == 2)
        {
            GameCtrl._instance.isHelp++;
            // In tutorial step 2, a level-1 chest is placed at the point with index 2 for the next
            // step.
            BoxCtrl.CreateBox(1, GameCtrl._instance.pointsCtrl[2]);
            GameCtrl._instance.helpCtrl.transform.Find("View_2").gameObject.SetActive(false);
            GameCtrl._instance.helpCtrl.transform.Find("View_3").gameObject.SetActive(true);
            GameCtrl._instance.handCtrl.GetComponent<UISprite>().enabled = false;
        }
        else if (GameCtrl._instance.isHelp == 3)
        {
            GameCtrl._instance.isHelp++;
            GameCtrl._instance.handCtrl.GetComponent<UISprite>().enabled = false;
            GameCtrl._instance.helpCtrl.transform.Find("View_3").gameObject.SetActive(false);
            GameCtrl._instance.helpCtrl.transform.Find("View_4").gameObject.SetActive(true);
        }

    }

    //打开宝箱的动画效果
    IEnumerator OpenBoxAnim()
    {
        UISprite uis = GetComponent<UISprite>();
        // Disabling the collider first keeps a second click from opening the same chest again.
        GetComponent<BoxCollider2D>().enabled = false;
        float t = 0;
        int i = 1;
        while (true)
        {
            t += Time.deltaTime;
            if (t > 0.05f)
            {
                // Subtracting keeps the leftover time so frame pacing does not drift, but at most
                // one sprite advances per game frame.
                t -= 0.05f;
                uis.spriteName = "openbox_" + i;
                uis.MakePixelPerfect();
                i++;

                // After openbox_10 is shown, i becomes 11 and the animation ends.
                if(i>10)
                {
                    break;
                }
            }
            
            yield return null;
        }
    }

}
