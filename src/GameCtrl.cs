/*
 * Keeps the player's coins, level, experience and tutorial step, builds the grid of landing
 * points, and turns store purchases into boxes placed on free points. Awake loads saved values
 * from PlayerPrefs and creates six points. It then replays AddPoints for every level above 1, so
 * the grid matches the saved level, and Start initializes the box and goods controllers. Update
 * recomputes income through gainCtrl every half second and shows it. The store, the free-goods
 * button and the double-gold video all change the shared coin balance and the flags kept here, and
 * SaveData runs when the object is disabled and when the app is paused or resumed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GameCtrl : MonoBehaviour
{ 
    /// <summary>
    /// Assigned in Awake; GoodsCtrl and this class reach the shared game state through it.
    /// </summary>
    public static GameCtrl _instance;

    BoxCtrl boxCtrl;
    public GoodsCtrl goodsCtrl;
    public HandCtrl handCtrl;
    public HelpCtrl helpCtrl;
    public GainCtrl gainCtrl;

    /// <summary>
    /// Drives how many landing points exist and the experience needed for the next level; starts at
    /// 1 when nothing is saved.
    /// </summary>
    int level=1;
    int experience;

    public PointItem[] points;
    public decimal numCoin;
    public int numberPoints; //port
    public int MaxID=1;
    /// <summary>
    /// Every landing point in creation order. AddPoints opens points by fixed indices such as 6, 8
    /// and 13, so the order in which points are appended must stay as it is.
    /// </summary>
    public List<PointItem> pointsCtrl=new List<PointItem>();

    /// <summary>
    /// Coin multiplier used by AddCoin: 1 normally, 2 while the double-gold period started by
    /// Addition is running.
    /// </summary>
    public float addition = 1f;
    /// <summary>
    /// Length of the double-gold period in seconds, counted down by ShowAdditionTime.
    /// </summary>
    public float AdditionTime;
    /// <summary>
    /// Shifts every level threshold in AddPoints; with 0, the first new points appear at level 7.
    /// </summary>
    public int tempoffid;

    public UILabel objCoinText,objStoreCoinText;
    public UILabel objIncrementText;
    UILabel tempUIlabel;

    Transform objStore, objCollectan,objNewtop,objSorry;

    public bool isOpenStore;
    public bool isBig;
    public bool isGoodsFreeBtnHaveOne;
    public bool isGoodsAD;
    public bool isPlayingAD;
    public bool isHandClickLowBox = true;
    /// <summary>
    /// Tutorial step: loaded with default 2, OpenStore moves 6 to 7, and BuyGoods moves 7 to 0 and
    /// saves it.
    /// </summary>
    public int isHelp;
    public float rotateSpeed = 1;
    public Texture2D crosshairTexture;
    AudioSource audioSource;
    /// <summary>
    /// Accumulates frame time for Update's half-second tick.
    /// </summary>
    private float t;
    private int OpenCollectView_id;
    void OnGUI()
    {
    }
    private void Awake()
    {
        _instance = this;
        LoadData();
        //生成"端口"
        points = new PointItem[6];
        for (int i = 0; i < points.Length; i++)
        {
            // Each point is created from the Resources prefab "Point" under the scene object found
            // by name "LandingPoints".
            points[i] = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
        }
        // The grid is re-enabled after each batch of new children, as AddPoints does at its end.
        transform.Find("LandingPoints").GetComponent<UIGrid>().enabled = true;
        //给"端口"标号，存到list中
        points = transform.Find("LandingPoints").GetComponentsInChildren<PointItem>();
        for (int i = 0; i < points.Length; i++)
        {
            points[i].Init(i + 1);
            pointsCtrl.Add(points[i]);
        }
        boxCtrl = transform.Find("boxCtrl").GetComponent<BoxCtrl>();
        goodsCtrl = transform.Find("StoreWindow").GetComponent<GoodsCtrl>();
        handCtrl = transform.Find("HelpHand").GetComponent<HandCtrl>();
        helpCtrl = transform.Find("HelpView").GetComponent<HelpCtrl>();
        gainCtrl = transform.Find("Gain").GetComponent<GainCtrl>();
        objCoinText = transform.Find("CoinText").GetComponent<UILabel>();
        objIncrementText= transform.Find("IncrementLabel").GetComponent<UILabel>();
        objStore = transform.Find("StoreWindow");
        objNewtop = transform.Find("NewtopView");
        objSorry = transform.Find("SorryView");
        // Rebuilds the points for a saved level. For example, level 8 calls AddPoints(2) through
        // AddPoints(8), which runs the level 7 and level 8 branches (with tempoffid 0). It relies
        // on pointsCtrl already holding the six base points.
        for (int i = 1; i < level; i++)
        {
            AddPoints(i + 1);
            transform.Find("LandingPoints").GetComponent<UIGrid>().enabled = true;
        }
        UpdateLevelBar();
    }
    // Use this for initialization
    void Start()
    {
        boxCtrl.Init();
        goodsCtrl.Init();

        Debug.Log("ShowHandisHelp"+ isHelp);
        // Any saved tutorial step other than the default 2 hides the first help view.
        if (isHelp != 2)
        {
            helpCtrl.transform.Find("View_1").gameObject.SetActive(false);
        }
        handCtrl.ShowHand();
        UpdateText(numCoin, objCoinText);   
    }

    // Update is called once per frame
    void Update()
    {
        t += Time.deltaTime;
        // Runs about twice per second. Resetting t to 0 drops any overshoot past 0.5.
        if (t > 0.5f)
        {
            t = 0;           
            gainCtrl.CalculateGainCoin();
            // Only the values 1 and 2 refresh the income label; any other multiplier leaves it
            // unchanged. When the multiplier is 2, the label shows half of gainCtrl.increment and
            // turns on the "Addition" marker.
            if (addition==1)
            {
                objIncrementText.transform.Find("Addition").gameObject.SetActive(false) ;
                UpdateTextDonTMove(gainCtrl.increment, "/S", objIncrementText);
            }

            if (addition == 2)
            {
                objIncrementText.transform.Find("Addition").gameObject.SetActive(true);
                UpdateTextDonTMove(gainCtrl.increment*0.5m, "/S", objIncrementText);
            }
        }
    }
    
    /// <summary>
    /// 保存数据
    /// </summary>
    public void SaveData()
    {
        PlayerPrefs.SetInt("isHelp", isHelp);
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetInt("experience", experience);
        PlayerPrefs.SetInt("MaxID", MaxID);
        // PlayerPrefs has no decimal type, so the coin balance is stored as its string form and
        // parsed back in LoadData.
        PlayerPrefs.SetString("numCoin", numCoin.ToString());
    }
    /// <summary>
    /// 读取数据
    /// </summary>
    public void LoadData()
    {
        // Defaults when nothing is saved: tutorial step 2, level 1, experience 0, and MaxID 0 from
        // GetInt's default.
        isHelp = PlayerPrefs.GetInt("isHelp", 2);
        level = PlayerPrefs.GetInt("level", 1);
        experience = PlayerPrefs.GetInt("experience");
        UpdateLevelBar();
        MaxID = PlayerPrefs.GetInt("MaxID");
        // A saved balance is parsed only when the stored string is not empty; otherwise numCoin
        // keeps its current value.
        if (PlayerPrefs.GetString("numCoin") !=string.Empty)
        {
            numCoin = decimal.Parse(PlayerPrefs.GetString("numCoin"));

        }  
    }

    private void OnDisable()
    {
        SaveData();
    }
    /// <summary>
    /// For just over one second of frame time, swaps the icon each frame through "black_1" to
    /// "black_8". It then shows the "Spinner_" sprite for the stored id and switches the lights.
    /// </summary>
    IEnumerator RandomSpinner()
    {
        int i = 1;
        float t = 0f;
       
        while (true)
        {
            t += Time.deltaTime;
            objCollectan.Find("icon").GetComponent<UISprite>().spriteName = "black_" + i;
            i += 1;
            // Wraps the frame counter so the names stay within 1 to 8.
            if (i > 8)
            {
                i = 1;
            }

            if (t > 1f)
            {
                objCollectan.Find("what").gameObject.SetActive(false);
                objCollectan.Find("ligt2").gameObject.SetActive(false);
                objCollectan.Find("ligt1").gameObject.SetActive(true);
                objCollectan.Find("icon").GetComponent<UISprite>().spriteName = "Spinner_" + OpenCollectView_id;
                break;
            }
            yield return null;
        }

    }
    public void OpenCollectView(int _id)
    {
        // RandomSpinner reads this field, so it is set before the coroutine starts. Each call
        // instantiates a new CollectanView.
        OpenCollectView_id = _id;
        objCollectan = Instantiate(Resources.Load<Transform>("CollectanView"), transform);

        objCollectan.gameObject.SetActive(true);
        StartCoroutine("RandomSpinner");
        AudioCtrl._instance.PlayCollectanAudio();
    }
    public void OpenNewtopView()
    {
        AudioCtrl._instance.PlayNewTopAudio(); 
        // Shows the icon for the current MaxID.
        objNewtop.Find("icon").GetComponent<UISprite>().spriteName = "Spinner_"+MaxID;
        objNewtop.gameObject.SetActive(true);

    }
    public void OpenSorryView()
    {
        objSorry.gameObject.SetActive(true);
    }

    public void OpenStore()
    {
        // At tutorial step 6, with more than 1000 coins, this call only advances the tutorial to
        // step 7 and hides the hand and help view 6. The store opens on the next call.
        if (isHelp == 6 && numCoin > 1000)
        {
            isHelp += 1;
            handCtrl.GetComponent<UISprite>().enabled = false;
            _instance.helpCtrl.transform.Find("View_6").gameObject.SetActive(false);
        }
        else
        {
            // Outside that tutorial case, an SDK ad call runs first, then the goods list is
            // refreshed before the window is shown.
            SDK._instance.OpenStoreAD();
            goodsCtrl.RefreshInterface();
            objStore.gameObject.SetActive(true);
            isOpenStore = true;
        }
    }
    public void CloseStore()
    {
        objStore.gameObject.SetActive(false);
        isOpenStore = false;
    }

    public void BuyGoods(int _id)
    {
        // Buying anything at tutorial step 7 ends the tutorial, removes the hand and saves step 0
        // at once.
        if (isHelp == 7)
        {
            isHelp = 0;
            helpCtrl.transform.Find("View_7").gameObject.SetActive(false);
            handCtrl.DestroySelf();
            PlayerPrefs.SetInt("isHelp", 0);
        }


        // Goods ids start at 2 (GoodsCtrl.Init numbers items i + 2), hence index _id - 2. A
        // purchase needs enough coins and at least one free, active point. Otherwise the sorry
        // view replaces the store window.
        if (numCoin >= goodsCtrl.goodsItem[_id - 2].price && GetRandomPoint() != null)
        {
            AudioCtrl._instance.PlayBuyAudio();
            numCoin -= goodsCtrl.goodsItem[_id - 2].price;
            // A second GetRandomPoint call picks a fresh random free point, which may differ from
            // the one tested above.
            BoxCtrl.CreateBox(_id, GetRandomPoint());
            // The purchase count is saved per id under "BuyNum_" + id before the item recalculates
            // its price.
            goodsCtrl.goodsItem[_id - 2].BuyNum += 1;
            PlayerPrefs.SetInt("BuyNum_" + _id, goodsCtrl.goodsItem[_id - 2].BuyNum);
            goodsCtrl.goodsItem[_id - 2].ChangePrice();
        }

        else
        {
            objSorry.gameObject.SetActive(true);
            objStore.gameObject.SetActive(false);
        }
    

        // Saves the balance after every call, whether or not the purchase succeeded.
        PlayerPrefs.SetString("numCoin", numCoin.ToString());
    }

    public void FreeGoods(int _id)
    {
        Debug.Log("isGoodsAD"+isGoodsAD);

        // Free goods skip the coin check but still need a free point.
        if (GetRandomPoint() != null)
        {
            goodsCtrl.goodsItem[_id - 2].isAD = false;
            BoxCtrl.CreateBox(_id, GetRandomPoint());
            GameObject.FindGameObjectWithTag("Free").SetActive(false);
            // After 180 seconds, clears isGoodsFreeBtnHaveOne so GoodsCtrl.RefreshInterface may
            // offer another free item.
            Invoke("OpenGoodsAD", 180);
        }
        else
        {
            objSorry.gameObject.SetActive(true);
            goodsCtrl.gameObject.SetActive(false);
        }         
    }
    void OpenGoodsAD()
    {
        isGoodsFreeBtnHaveOne = false;
    }

    public void AddCoin(decimal n)
    {
        // For example, 50 coins during the double-gold period add 100.
        numCoin += n * (decimal)addition;
        UpdateText(numCoin, objCoinText);
        AudioCtrl._instance.PlayCoinAudio();
    }

    public void UpdateText(decimal _coin,UILabel _uiLabel)
    {      
        // Remembers the label so StopTextAnim can shrink it back. The tween grows it to 1.03 over
        // 0.1 s.
        tempUIlabel = _uiLabel;
        tempUIlabel.transform.GetComponent<TweenScale>().to = Vector3.one * 1.03f;
        tempUIlabel.transform.GetComponent<TweenScale>().duration = 0.1f;
        _uiLabel.transform.GetComponent<TweenScale>().enabled = true;


        // Thresholds are strict, so 1000 shows "1000.00", 1500 shows "1.50K" and 2,500,000 shows
        // "2.50M"; "f2" always gives two decimals.
        if (_coin> 1000000000)
        {
            _uiLabel.text = (_coin / 1000000000).ToString("f2") + "G";
        }
        else if (_coin > 1000000)
        {
            _uiLabel.text = (_coin / 1000000).ToString("f2") + "M";
        }
        else if (_coin > 1000)
        {
            _uiLabel.text = (_coin/1000).ToString("f2") + "K";
        }
        else
        {
            _uiLabel.text = _coin.ToString("f2");
        }

    }
    /// <summary>
    /// Uses the same scaling as UpdateText, without the scale tween, and appends _laterString (for
    /// example "/S").
    /// </summary>
    public void UpdateTextDonTMove(decimal _coin,string _laterString,UILabel _uiLabel)
    {
        if (_coin > 1000000000)
        {
            _uiLabel.text = (_coin / 1000000000).ToString("f2") + "G" + _laterString;
        }
        else if (_coin > 1000000)
        {
            _uiLabel.text = (_coin / 1000000).ToString("f2") + "M" + _laterString;
        }
        else if (_coin > 1000)
        {
            _uiLabel.text = (_coin / 1000).ToString("f2") + "K" + _laterString;
        }
        else
        {
            _uiLabel.text = _coin.ToString("f2") + _laterString;
        }

    }
    public void StopTextAnim()
    {
        // Uses the label remembered by the latest UpdateText call, so UpdateText must have run at
        // least once before this.
        tempUIlabel.transform.GetComponent<TweenScale>().to = Vector3.one;
        tempUIlabel.transform.GetComponent<TweenScale>().enabled = true;
    }
    public void Addition()
    {
        // Sets the multiplier to 2, shows DoubleGoldView for one second, covers the video button
        // with its mask and stops its pulse tween until ShowAdditionTime ends.
        SDK.DoubleAdditionAD();
        addition = 2;
        var obj = Instantiate(Resources.Load("DoubleGoldView"), transform);
        Destroy(obj, 1f);
        transform.Find("VideoBtn").Find("zhezhao").gameObject.SetActive(true);
        transform.Find("VideoBtn").GetComponent<TweenScale>().enabled = false;
        StartCoroutine("ShowAdditionTime");
    }
    IEnumerator ShowAdditionTime()
    {
        float t=0;
        float showT = 0;
        UILabel uil = transform.Find("VideoBtn").Find("zhezhao").Find("Label").GetComponent<UILabel>();
        while (true)
        {
            t += Time.deltaTime;
            showT = AdditionTime - t;
            // Integer minutes and seconds without zero padding; for example, 125.4 s left shows
            // "2:5".
            uil.text = (int)showT / 60 + ":" + (int)showT % 60;
            // When the period ends, the multiplier returns to 1 and the button is restored.
            if (t >= AdditionTime)
            {
                addition = 1;
                transform.Find("VideoBtn").Find("zhezhao").gameObject.SetActive(false);
                transform.Find("VideoBtn").GetComponent<TweenScale>().enabled = true;
                break;
            }
            yield return null;
        }
    }

    int testI = 1;
    /// <summary>
    /// Adds the points for successive ids starting at 1 and sets MaxID to match.
    /// </summary>
    public void TestAddPoints()
    {
        AddPoints( testI);
        transform.Find("LandingPoints").GetComponent<UIGrid>().enabled = true;
        MaxID = testI;
        testI += 1;

    }
    float scF=0.75f;//缩放因子
    /// <summary>
    /// id is a level number, and each branch fires at one level offset by tempoffid. With tempoffid
    /// 0: level 7 shrinks the grid and adds points 7, 8 and 9 at the front, with 8 visible. Levels
    /// 8 and 9 open points 9 and 7. Levels 10 to 12 add one point each. Level 13 adds four points
    /// and sets four per line. Levels 14 to 16 open them. Level 17 adds four more, levels 18 to 20
    /// open them, and levels 21 to 24 add one each.
    /// </summary>
    public void AddPoints(int id)
    {
        PointItem po;
        if (id == 7- tempoffid)
        {
            // Cell height becomes 0.75 and cell width 0.9 of the previous values; these multiply,
            // so running this branch again shrinks the grid further.
            transform.Find("LandingPoints").GetComponent<UIGrid>().cellHeight *= scF;
            transform.Find("LandingPoints").GetComponent<UIGrid>().cellWidth *= scF*1.2f;

            po = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            po.Init(7);
            po.transform.SetSiblingIndex(0);
            // Hidden points are skipped by GetRandomPoint until they are opened.
            po.gameObject.SetActive(false);
            pointsCtrl.Add(po);
            po = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            po.Init(8);
            po.transform.SetSiblingIndex(0);
            pointsCtrl.Add(po);
            po = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            po.Init(9);
            po.transform.SetSiblingIndex(0);
            po.gameObject.SetActive(false);
            pointsCtrl.Add(po);
            for (int i = 0; i < pointsCtrl.Count; i++)
            {
                // Sizes are computed from each PointItem's own width and height fields, not from
                // the sprite's current size, with factor scF * 1.3 = 0.975.
                pointsCtrl[i].transform.GetComponent<UISprite>().width =(int)(pointsCtrl[i].width* scF*1.3f);
                pointsCtrl[i].transform.GetComponent<UISprite>().height = (int)(pointsCtrl[i].height * scF* 1.3f);


            }
        }

        if (id == 8 - tempoffid)
        {
            // After level 7, indices 6, 7 and 8 hold points 7, 8 and 9, so index 8 is point 9.
            pointsCtrl[8].OpenPoint();
        }
        if (id == 9 - tempoffid)
        {
            pointsCtrl[6].OpenPoint();
        }
        if (id >= 10 - tempoffid&& id <= 12 - tempoffid)
        {
            po = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            po.Init(id + tempoffid);
            po.transform.GetComponent<UISprite>().width = (int)(po.width *scF*1.3f);
            po.transform.GetComponent<UISprite>().height = (int)(po.height *scF*1.3f);


            pointsCtrl.Add(po);
        }
        if (id == 13 - tempoffid)
        {
            transform.Find("LandingPoints").GetComponent<UIGrid>().cellHeight *= 0.8f;
            transform.Find("LandingPoints").GetComponent<UIGrid>().cellWidth *= 0.85f;
            // Switches the grid to four points per line; the new points go in at sibling indices
            // 3, 7, 11 and 15.
            transform.Find("LandingPoints").GetComponent<UIGrid>().maxPerLine = 4;
            transform.Find("LandingPoints").GetComponent<UIGrid>().enabled = true;

            po = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            po.Init(id + tempoffid);
            po.transform.SetSiblingIndex(3);
            pointsCtrl.Add(po);
            po = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            po.Init(id + 1 + tempoffid);
            po.transform.SetSiblingIndex(7);
            po.gameObject.SetActive(false);
            pointsCtrl.Add(po);
            po = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            po.Init(id + 2 + tempoffid);
            po.transform.SetSiblingIndex(11);
            po.gameObject.SetActive(false);
            pointsCtrl.Add(po);
            po = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            po.Init(id + 3 + tempoffid);
            po.transform.SetSiblingIndex(15);
            po.gameObject.SetActive(false);
            pointsCtrl.Add(po);
            for (int i = 0; i < pointsCtrl.Count; i++)
            {
                pointsCtrl[i].transform.GetComponent<UISprite>().width = (int)(pointsCtrl[i].width * scF);
                pointsCtrl[i].transform.GetComponent<UISprite>().height = (int)(pointsCtrl[i].height * scF);


            }
        }
        if (id == 14 - tempoffid)
        {
            // Level 13 appended points 13 to 16 at indices 12 to 15, so index 13 is point 14.
            pointsCtrl[13].OpenPoint();
        }
        if (id == 15 - tempoffid)
        {
            pointsCtrl[14].OpenPoint();
        }
        if (id == 16 - tempoffid)
        {
            pointsCtrl[15].OpenPoint();
        }

        if (id == 17 - tempoffid)
        {
            // Only the cell height changes here, to 0.9 of its value; the four new points go at
            // the front, and only the first is visible.
            transform.Find("LandingPoints").GetComponent<UIGrid>().cellHeight *= 0.9f;
            transform.Find("LandingPoints").GetComponent<UIGrid>().enabled = true;

            po = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            po.Init(id + tempoffid);
            po.transform.SetSiblingIndex(0);
            pointsCtrl.Add(po);
            po.transform.GetComponent<UISprite>().width = (int)(po.width * scF);
            po.transform.GetComponent<UISprite>().height = (int)(po.height * scF);


            po = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            po.Init(id + 1 + tempoffid);
            po.transform.SetSiblingIndex(1);
            po.gameObject.SetActive(false);
            pointsCtrl.Add(po);
            po.transform.GetComponent<UISprite>().width = (int)(po.width * scF);
            po.transform.GetComponent<UISprite>().height = (int)(po.height * scF);
            po = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            po.Init(id + 2 + tempoffid);
            po.transform.SetSiblingIndex(2);
            po.gameObject.SetActive(false);
            pointsCtrl.Add(po);
            po.transform.GetComponent<UISprite>().width = (int)(po.width * scF);
            po.transform.GetComponent<UISprite>().height = (int)(po.height * scF);
            po = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            po.Init(id + 3 + tempoffid);
            po.transform.SetSiblingIndex(3);
            po.gameObject.SetActive(false);
            pointsCtrl.Add(po);
            po.transform.GetComponent<UISprite>().width = (int)(po.width * scF);
            po.transform.GetComponent<UISprite>().height = (int)(po.height * scF);

        }

        if (id == 18 - tempoffid)
        {
            // Level 17 appended points 17 to 20 at indices 16 to 19.
            pointsCtrl[17].OpenPoint();
        }
        if (id == 19 - tempoffid)
        {
            pointsCtrl[18].OpenPoint();
        }
        if (id == 20 - tempoffid)
        {
            pointsCtrl[19].OpenPoint();
        }
        if (id >= 21 - tempoffid && id <= 24 - tempoffid)
        {
            po = Instantiate(Resources.Load<PointItem>("Point"), GameObject.Find("LandingPoints").transform);
            po.Init(id + tempoffid);
            po.transform.GetComponent<UISprite>().width = (int)(po.width * scF);
            po.transform.GetComponent<UISprite>().height = (int)(po.height * scF);


            pointsCtrl.Add(po);
        }

        transform.Find("LandingPoints").GetComponent<UIGrid>().enabled = true;

    }

    public void AddExperience(int _e)
    {
        experience += _e;
        // The bar update is delayed 1.2 s, so a level-up happens that long after the experience is
        // gained.
        Invoke("UpdateLevelBar", 1.2f);
    }

    public void UpdateLevelBar()
    {
        // Experience needed: 40 at level 1; otherwise 10 + 15 × level plus (6 + i) × (level − i)
        // for each i while level − i > 1. For example, level 2 needs 40 + 12 = 52, and level 3
        // needs 55 + 18 + 14 = 87.
        float n = 0;

        if (level == 1)
        {
            n = 40;
            transform.Find("LevelBar").Find("bg").GetComponent<UISlider>().value = experience / n;
            
        }
        else
        {
            n= 10 + 15 * level;
            for (int i = 0; level-i > 1; i++)
            {
                n += (5 + i + 1) * (level - i);
            }
            transform.Find("LevelBar").Find("bg").GetComponent<UISlider>().value = experience / n;
        }
        // Levels up only when experience exceeds n; reaching n exactly is not enough. Any surplus
        // is dropped. The recursive call, now with 0 experience, refreshes the bar once and stops.
        if (experience / n > 1f)
        {
            level += 1;
            experience = 0;
            _instance.AddPoints( level);
            UpdateLevelBar();
        }
        transform.Find("LevelBar").Find("bg").Find("Label").GetComponent<UILabel>().text = level.ToString();
    }

   public PointItem GetRandomPoint()
    {
        List<PointItem> tempList = new List<PointItem>(); 
        for (int i = 0; i < pointsCtrl.Count; i++)
        {
            // A point is free when isHaveItem is -1 and the point itself is active; points hidden
            // by AddPoints never count.
            if (pointsCtrl[i].isHaveItem == -1&& pointsCtrl[i].gameObject.activeSelf)
            {
                tempList.Add(pointsCtrl[i]);
            }
        }
        if (tempList.Count == 0)
        {
            return null;
        }
        // Chooses uniformly among the free points (Random.Range with an int upper bound excludes
        // that bound). Returns null when none are free.
        return tempList[Random.Range(0, tempList.Count )];
    }
    private void OnApplicationPause(bool isPause)  // check if unity go to background and switch to other app
    {
        // Called on both pause and resume.
        SaveData();
    }

}
