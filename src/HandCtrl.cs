/*
 * Moves a tutorial pointer hand according to GameCtrl's help step, isHelp. While the step is
 * non-zero, Update re-runs ShowHand every half second, so the hand follows targets that appear or
 * move, such as boxes, landing points or shop buttons. Several steps also show or hide help panels
 * under GameCtrl's helpCtrl, and step 0 destroys the hand.
 */
using System.Collections.Generic;
using UnityEngine;

public class HandCtrl : MonoBehaviour {
    /// <summary>
    /// Seconds since the last ShowHand call; reset to 0 after each call.
    /// </summary>
    float t = 0;
    // Use this for initialization
    void Start () {
		
	}

    /// <summary>
    /// 销毁自己
    /// </summary>
    public void DestroySelf()
    {
        Destroy(gameObject);
    }

	// Update is called once per frame
	void Update () {
        if (GameCtrl._instance.isHelp != 0)
        {
            t += Time.deltaTime;

            if (t > 0.5f)
            {
                ShowHand();
                t = 0;
            }
        }
	}
    /// <summary>
    /// 刷新手的位置
    /// </summary>
    public void ShowHand()
    {
        switch (GameCtrl._instance.isHelp)
        {
            //销毁
            case 0:
                DestroySelf();
                break;
            //箱子
            case 1:
                transform.position = GameCtrl._instance.transform.Find("boxCtrl").position;
                break;
            //落点
            case 2:
                // The loop does not stop at a match, so the hand ends on the last point whose
                // state is 0, which PointItem uses for a point holding a box. With no such point
                // the hand stays where it was.
                for (int i = 0; i < GameCtrl._instance.pointsCtrl.Count; i++)
                {
                    if ((GameCtrl._instance.pointsCtrl[i].isHaveItem == 0))
                    {
                        GetComponent<UISprite>().enabled = true;
                        transform.position = GameCtrl._instance.pointsCtrl[i].transform.position;
                    }
                }
                break;
            case 3:
                GetComponent<UISprite>().enabled = true;
                // Always the third landing point in GameCtrl's list.
                transform.position = GameCtrl._instance.pointsCtrl[2].transform.position;
                break;
            case 4:
                List<PointItem> points = new List<PointItem>();
                // State 1 marks a point holding a level-1 spinner. With two or more such points,
                // the hand tweens from the second one found to the first, tracing the drag that
                // merges them; with fewer, nothing changes.
                for (int i = 0; i < GameCtrl._instance.pointsCtrl.Count; i++)
                {
                    if (GameCtrl._instance.pointsCtrl[i].isHaveItem == 1)
                    {
                        points.Add(GameCtrl._instance.pointsCtrl[i]);
                    }
                }
                if (points.Count >= 2)
                {
                    TweenPosition tps = GetComponent<TweenPosition>();
                    tps.to = points[0].transform.localPosition;
                    tps.from = points[1].transform.localPosition;
                    GetComponent<UISprite>().enabled = true;
                    tps.enabled = true;
                }
                break;
            case 5:
                GameCtrl._instance.helpCtrl.transform.Find("View_5").gameObject.SetActive(true);
                transform.position = GameCtrl._instance.transform.Find("boxCtrl").position;
                break;
            case 6:
                GameCtrl._instance.helpCtrl.transform.Find("View_5").gameObject.SetActive(false);
                GameCtrl._instance.helpCtrl.transform.Find("View_1").gameObject.SetActive(false);

                // The store hint appears only once the player has more than 1000 coins; until then
                // the check repeats every half second.
                if (GameCtrl._instance.numCoin > 1000)
                {
                    GameCtrl._instance.helpCtrl.transform.Find("View_6").gameObject.SetActive(true);
                    transform.position = GameObject.FindGameObjectWithTag("StoreBtn").transform.position;
                    GetComponent<UISprite>().enabled = true;
                }
                break;
            case 7:
                GameCtrl._instance.helpCtrl.transform.Find("View_7").gameObject.SetActive(true);
                GameObject obj = GameObject.FindGameObjectWithTag("BuyBtn");
                if (obj != null)
                {
                    // Parenting the hand to the tagged buy button keeps it over the button. Depth
                    // 9 draws it above the shop entry, whose root depth GoodsItem sets to 7.
                    transform.parent = obj.transform;
                    GetComponent<UISprite>().enabled = false;
                    GetComponent<UISprite>().enabled = true;
                    GetComponent<UISprite>().depth = 9;
                    transform.position = obj.transform.position;
                }
                break;
            default:
                break;
        }
    }
}
