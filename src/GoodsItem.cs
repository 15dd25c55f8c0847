/*
 * Drives one shop entry for a spinner level. Init derives the entry's price from a base table and
 * the saved purchase count. RefreshInterface then sets the lock state from GameCtrl's highest
 * merged level and shows or hides the named child objects to match. ChangePrice raises the shown
 * price after a purchase and redraws it through GameCtrl.UpdateText. Init must run before
 * RefreshInterface, because the refresh reads ID, nameGoods and price.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoodsItem : MonoBehaviour
{
    public UISprite icon;

    public string nameGoods;
    public decimal price;
    public decimal priceBasic;

    public bool isLock = true;
    public int ID;
    public int BuyNum;

    public bool isAD;

    public UILabel pText;

    // Use this for initialization
    void Start()
    {

    }

    public void TestDebug()
    {
    }

    public void Init(int _id)
    {
        ID = _id;
        nameGoods = "Goods_" + ID;
        BuyNum = PlayerPrefs.GetInt("BuyNum_" + ID);
        // ID is 1-based, so entry 1 reads index 0 of the table. Example: a table value of 2 and a
        // saved BuyNum of 2 give priceBasic 2000 and price 2000 × 1.15² = about 2645. With no
        // saved key, GetInt returns 0 and price equals priceBasic.
        priceBasic = ConfigurationFile.priceBasicDecimal[ID - 1] * 1000;
        price = priceBasic * (decimal)Mathf.Pow(1.15f, BuyNum);

        RefreshInterface();
    }

    public void RefreshInterface()
    {
        gameObject.name = nameGoods;
        // Entries unlock four levels behind the best merge: with MaxID 6, entries 1 and 2 unlock.
        // Entry 2 also unlocks while GameCtrl's isGoodsFreeBtnHaveOne is false.
        if (GameCtrl._instance.MaxID >= ID + 4)
        {
            isLock = false;
        }
        else if (ID == 2 && (!GameCtrl._instance.isGoodsFreeBtnHaveOne))
        {
            isLock = false;
        }
        else
        {
            isLock = true;
        }

        icon = transform.Find("spinner").GetComponent<UISprite>();
        icon.spriteName = "Spinner_" + ID;
        icon.MakePixelPerfect();
        pText = transform.Find("price").GetComponent<UILabel>();

        if (isAD)
        {
            transform.Find("free").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("free").gameObject.SetActive(false);
        }
        // The locked branch leaves bg and the root sprite depth as they are, so they keep the
        // values from any earlier unlocked refresh.
        if (!isLock)
        {
            icon.gameObject.SetActive(true);
            GameCtrl._instance.UpdateText(price, pText);
            pText.gameObject.SetActive(true);
            transform.Find("bg").gameObject.SetActive(true);
            transform.Find("grybox").gameObject.SetActive(false);
            transform.Find("lock").gameObject.SetActive(false);
            transform.GetComponent<UISprite>().depth = 7;
            transform.Find("BuyBtn").gameObject.SetActive(true);
        }
        else
        {
            icon.gameObject.SetActive(false);
            pText.gameObject.SetActive(false);
            transform.Find("grybox").gameObject.SetActive(true);
            transform.Find("lock").gameObject.SetActive(true);
            transform.Find("BuyBtn").gameObject.SetActive(false);
        }
    }

    public void ChangePrice( )
    {
        // Every price grows by 15%, as Init computes it from BuyNum.
        if (price == 1000 )
        {
            // 1000 × 1.15 is 1150, so this branch gives the same value as the multiplication
            // below.
            price = 1150;
        }
        else
        {
            price *= 1.15M;
        }
        GameCtrl._instance.UpdateText(price, pText);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
