/*
 * Builds 39 store entries, numbered 2 to 40, from the GoodsBar prefab. While the store is open, it
 * mirrors the shared coin balance into the store label, and it chooses which entry is offered free
 * with an ad. GameCtrl.Start calls Init, and GameCtrl.OpenStore calls RefreshInterface. ClickFree
 * runs an ad and then hands the id to GameCtrl.FreeGoods. The single free-slot flag is kept on
 * GameCtrl, so only one entry is marked free until FreeGoods's timer clears it.
 */
using UnityEngine;

public class GoodsCtrl : MonoBehaviour {

    public GoodsItem[] goodsItem;
    float timeSize = 1f;//加速流逝时间
	void Awake () {
		
	}
	// Use this for initialization
	void Start () {
        Debug.Log("GoodsCtrl");

    }
    public void Init()
    {
        goodsItem = new GoodsItem[39];
        for (int i = 0; i < goodsItem.Length; i++)
        {
            goodsItem[i] = Instantiate(Resources.Load<GoodsItem>("GoodsBar"), transform.Find("GoodsScrollView"));
            // Numbering from 2 matches GameCtrl's _id - 2 indexing.
            goodsItem[i].Init(i + 2);
        }
        transform.Find("GoodsScrollView").GetComponent<UIGrid>().enabled = true;
    }
    // Update is called once per frame
    void Update () {
        if (GameCtrl._instance.isOpenStore)
        {
            // Uses the same thresholds as GameCtrl.UpdateText, recomputed every frame while the
            // store is open.
            if (GameCtrl._instance.numCoin > 1000000000)
            {
                transform.Find("StoreCoinText").GetComponent<UILabel>().text = (GameCtrl._instance.numCoin / 1000000000).ToString("f2") + "G";
            }
            else if (GameCtrl._instance.numCoin > 1000000)
            {
                transform.Find("StoreCoinText").GetComponent<UILabel>().text = (GameCtrl._instance.numCoin / 1000000).ToString("f2") + "M";
            }
            else if (GameCtrl._instance.numCoin > 1000)
            {
                transform.Find("StoreCoinText").GetComponent<UILabel>().text = (GameCtrl._instance.numCoin / 1000).ToString("f2") + "K";
            }
            else
            {
                transform.Find("StoreCoinText").GetComponent<UILabel>().text = GameCtrl._instance.numCoin.ToString("f2");
            }
        }
	}
    public void ClickFree(int _id)//点击免费商品时调用
    {
        SDK.StoreFreeAD();
        GameCtrl._instance.FreeGoods(_id);
    }
    /// <summary>
    /// 刷新商品
    /// </summary>
    public void RefreshInterface()
    {
        // The offset is random from 4 to 7, but forced to 4 while MaxID is below 9. Below MaxID 6,
        // only entry 0 (id 2) can be made free, and the entries' own RefreshInterface is not
        // called. From MaxID 6, the free index is MaxID − offset − 2; for example, MaxID 10 with
        // offset 5 gives index 3, which is id 5.
        int adOffset = RandomAD();
        if (GameCtrl._instance.MaxID < 9)
        {
            adOffset = 4;
        }
        if (GameCtrl._instance.MaxID < 6 && !GameCtrl._instance.isGoodsFreeBtnHaveOne)
        {
            goodsItem[0].isAD = true;
            GameCtrl._instance.isGoodsFreeBtnHaveOne = true;
        }
        if (GameCtrl._instance.MaxID >= 6)
        {
            for (int i = 0; i < goodsItem.Length; i++)
            {
                if (GameCtrl._instance.MaxID - adOffset - 2 == i && !GameCtrl._instance.isGoodsFreeBtnHaveOne && GameCtrl._instance.MaxID >= 6)
                {
                    Debug.Log("sss" + i);
                    goodsItem[i].isAD = true;
                    GameCtrl._instance.isGoodsFreeBtnHaveOne = true;
                }
                goodsItem[i].RefreshInterface();
            }
        }
    }

    public int RandomAD()
    {
        // Random.Range(0, 100) gives 0 to 99, so the offsets have these odds: 4 at 11%, 5 at 30%,
        // 6 at 30% and 7 at 29%.
        int n = Random.Range(0, 100);
        if (n >= 0 && n <= 10)
        {
            return 4;
        }
        if (n >= 11 && n <= 40)
        {
            return 5;
        }
        if (n >= 41 && n <= 70)
        {
            return 6;
        }
        if (n >= 71 && n <= 100)
        {
            return 7;
        }
        return 0;
    }

}
