/*
 * Controls one draggable spinner of a given level that sits on a PointItem. Every frame it spins
 * its icon at GameCtrl's shared rotateSpeed and moves that speed back and forth between 0 and 10.
 * Every three seconds it pays coins and shows a floating coin label. Drops are handled through
 * NGUI's UIDragDropItem hooks: a drop moves it to an empty point, merges it with an equal-level
 * spinner, trashes it, or sends it back. A merge can raise GameCtrl's MaxID, experience and
 * tutorial step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpinnerItem : UIDragDropItem
{
    public int ID;
    UISprite icon;
    SphereCollider col;
    float timeCoin;
    public PointItem point;
    Transform objCoinUp;

    bool isAddSpeed;
    public decimal threeSecondOutputDecimal;

    protected override void Awake()
    {
        icon = transform.Find("icon").GetComponent<UISprite>();
        // One coin popup per spinner is created here and reused by every AddCoin.
        objCoinUp = Instantiate(Resources.Load<Transform>("CoinUp"), transform);
        objCoinUp.gameObject.SetActive(false);

        base.Awake();
    }

    public void Init(int _id, PointItem _point)
    {
        // SetSpinner must run first, because SetPoint stores this.ID as the point's state.
        SetSpinner(_id);
        SetPoint(_point);
    }

    public void SetSpinner(int _id)
    {
        ID = _id;
        threeSecondOutputDecimal = ConfigurationFile.threeSecondOutputDecimal[ID - 1];
        icon.spriteName = "Spinner_" + ID;
        icon.MakePixelPerfect();
    }

    private void SetPoint(PointItem _point)
    {
        // The old point is freed before the new one is claimed, so a move never leaves two points
        // recording this spinner.
        if (point != null)
        {
            point.SetPointState(-1);
        }
        point = _point;
        point.SetPointState(this.ID, this);
    }

    // Update is called once per frame
    protected override void Update()
    {
        // rotateSpeed is shared, and every spinner's Update changes it by 2 per second. With three
        // spinners it therefore moves at about 6 per second while bouncing between 0 and 10.
        icon.transform.Rotate(Vector3.forward * Time.deltaTime * 360 * GameCtrl._instance.rotateSpeed);

        if (isAddSpeed)
        {
            GameCtrl._instance.rotateSpeed += Time.deltaTime * 2;
        }
        else
        {
            GameCtrl._instance.rotateSpeed -= Time.deltaTime * 2;
        }

        if (GameCtrl._instance.rotateSpeed < 0)
        {
            isAddSpeed = true;
        }
        if (GameCtrl._instance.rotateSpeed > 10)
        {
            isAddSpeed = false;
        }

        // The check comes before the increment, so coins pay on the first frame after more than 3
        // s has built up.
        if (timeCoin > 3)
        {
            AddCoin();
            timeCoin = 0;
        }
        timeCoin += Time.deltaTime;
        base.Update();
    }

    void AddCoin()
    {
        // GameCtrl receives the table value for this level, while the label shows that value times
        // GameCtrl.addition.
        GameCtrl._instance.AddCoin(ConfigurationFile.threeSecondOutputDecimal[ID - 1]);

        objCoinUp.gameObject.SetActive(true);
        objCoinUp.localPosition = Vector3.up * 40;
        objCoinUp.GetComponentInChildren<UILabel>().text = ((float)threeSecondOutputDecimal * GameCtrl._instance.addition) + "";
        objCoinUp.GetComponentInChildren<UISprite>().color = new Color(1f, 1f, 1f, 1f);
        objCoinUp.GetComponentInChildren<UILabel>().color = new Color(1f, 1f, 1f, 1f);
        // The popup rises from 40 to 70 units over 1 s while both children fade to 0 over 0.5 s.
        TweenPosition.Begin(objCoinUp.gameObject, 1f, Vector3.up * 70);
        TweenAlpha.Begin(objCoinUp.GetChild(0).gameObject, 0.5f, 0f, 0.2f);
        TweenAlpha.Begin(objCoinUp.GetChild(1).gameObject, 0.5f, 0f, 0.2f);
    }

    private void OnDisable()
    {
    }

    protected override void OnDragDropStart()
    {
        for (int i = 0; i < GameCtrl._instance.pointsCtrl.Count; i++)
        {
            // Highlights every other point holding the same level, the possible merge targets.
            // While the drag starts, the parent is still the source point.
            if ((GameCtrl._instance.pointsCtrl[i].isHaveItem == ID) && (GameCtrl._instance.pointsCtrl[i].ID != transform.parent.GetComponent<PointItem>().ID))
            {
                GameCtrl._instance.pointsCtrl[i].GetComponent<UISprite>().spriteName = "3_1";
            }
        }
        base.OnDragDropStart();

    }

    protected override void OnDragDropRelease(GameObject surface)
    {
        if (surface == null)
        {
            Recover();
        }
        else if (surface.tag.Equals("Point"))
        {
            // Only an empty point (-1) accepts the drop; a point holding a box or a spinner sends
            // this one back.
            if (surface.GetComponent<PointItem>().isHaveItem == -1)
            {
                transform.parent = surface.transform;
                transform.localPosition = Vector3.zero;

                SetPoint(surface.GetComponent<PointItem>());
            }
            else
            {
                Recover();
            }
        }
        else if (surface.tag.Equals("Spinner"))
        {
            DragToSpinner(surface.GetComponent<SpinnerItem>());
        }
        else if (surface.tag.Equals("Trash"))
        {
            Debug.Log("Trash");
            point.SetPointState(-1);
            Destroy(gameObject);
        }
        else
        {
            Recover();
        }
        // Every release resets all points to the normal sprite, undoing the highlight from
        // OnDragDropStart.
        for (int i = 0; i < GameCtrl._instance.pointsCtrl.Count; i++)
        {
            GameCtrl._instance.pointsCtrl[i].GetComponent<UISprite>().spriteName = "3";
        }

        base.OnDragDropRelease(surface);
    }
    protected override void OnDragDropEnd()
    {
        base.OnDragDropEnd();
        // Runs after the base end, so the spinner finishes under its current point, which SetPoint
        // may have just changed.
        transform.parent = point.transform;
    }

    /// <summary>
    /// 合并动画
    /// </summary>
    IEnumerator MergeAnimation()
    {
        // Disabling this component stops its Update, so the spinner neither rotates nor pays coins
        // while frames hecheng_1 to hecheng_6 play 0.1 s apart.
        GetComponent<SpinnerItem>().enabled = false;
        UISprite uis = transform.Find("icon").GetComponent<UISprite>();
        Debug.Log("uis----" + uis.spriteName);
        int i = 1;
        float t = 0f;
        while (true)
        {
            t += Time.deltaTime;
            if (t > 0.1f)
            {
                t = 0;
                uis.spriteName = "hecheng_" + i;
                uis.MakePixelPerfect();
                uis.depth = 1;
                i++;
                if (i > 6)
                {
                    break;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// 拖到其他Spinner上时
    /// </summary>
    /// <param name="_Spinner"></param>
    void DragToSpinner(SpinnerItem _Spinner)
    {
        if (ID == _Spinner.ID)
        {
            //两个滚珠ID相同时合成一个滚珠
            _Spinner.SetSpinner(++ID);
            // ++ID also raises this spinner's own ID, so from here on ID is the new level.
            // Example: two level-3 spinners give a level-4 target, and ID is 4 below. Both point
            // states are assigned directly and saved later by PointItem's OnDisable or pause
            // handler.
            _Spinner.point.isHaveItem = ID;
            point.isHaveItem = -1;
            transform.position = _Spinner.transform.position;
            UISprite go = Instantiate(Resources.Load<UISprite>("MergeLight"), _Spinner.transform);
            go.depth = 1;
            Destroy(go.gameObject, 0.8f);
            // Destroy takes effect at the end of the frame, so the rest of this method still runs.
            Destroy(gameObject);
            AudioCtrl._instance.PlayMergerAudio();

            if (ID > GameCtrl._instance.MaxID)
            {
                GameCtrl._instance.transform.Find("LandingPoints").GetComponent<UIGrid>().enabled = true;
                GameCtrl._instance.MaxID = ID;
                GameCtrl._instance.OpenNewtopView();
            }
            GameCtrl._instance.AddExperience(ID);
            GameObject starPos = GameObject.FindGameObjectWithTag("Star");

            TweenPosition tpStar = Instantiate(Resources.Load<TweenPosition>("ExpStar"), starPos.transform);
            // The star starts at the target point's position, measured relative to the Star object
            // it is parented under.
            tpStar.from = _Spinner.transform.parent.localPosition - starPos.transform.localPosition;
            tpStar.enabled = true;
            Destroy(tpStar.gameObject, 1.5f);

            // A merge during help step 4 advances the tutorial to step 5 and saves it.
            if (GameCtrl._instance.isHelp == 4)
            {
                GameCtrl._instance.isHelp = 5;
                PlayerPrefs.SetInt("isHelp", 5);
                GameCtrl._instance.handCtrl.GetComponent<UISprite>().enabled = false;
                GameCtrl._instance.handCtrl.GetComponent<TweenPosition>().enabled = false;
                GameCtrl._instance.helpCtrl.transform.Find("View_4").gameObject.SetActive(false);
            }

        }
        else
        {
            Recover();
        }
    }

    private void Recover()
    {
        transform.parent = point.transform;
        transform.localPosition = Vector3.zero;
    }
}
