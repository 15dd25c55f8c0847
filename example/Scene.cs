// The host's part of the engine stand-in: builds in code the main scene and the prefabs that Unity
// would load from the scene file and from Resources (neither can ship here). Sprites are blank: a
// name only.
using System;
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Builds the prefabs and the main scene, wakes the scene as a loaded one wakes, and runs its
    /// first frame.
    /// </summary>
    public static void Load()
    {
        // The prefabs are built first, so they are already registered in Resources under their
        // names before any script in the main scene is woken.
        Prefabs();
        GameObject root = new GameObject("UI Root");
        // The root stays inactive while it is filled, so every object beneath it is inactive in
        // the hierarchy and no script gets Awake while the tree is half-built; the whole tree
        // wakes together when the root is activated at the end.
        root.SetActive(false);
        GameCtrl game = root.AddComponent<GameCtrl>();
        game.AdditionTime = 120f;
        root.AddComponent<UIController>();
        // The grid lays out its active children three to a row, 200 apart. For example, the fifth
        // active child (n = 4) lands in row 1, column 1, at (200, -200).
        Node(root, "LandingPoints").AddComponent<UIGrid>().maxPerLine = 3;

        GameObject boxCtrl = Node(root, "boxCtrl", typeof(UISprite), typeof(BoxCollider2D));
        // The boxCtrl object carries a BoxCollider2D, so Program.Tap reaches this button only
        // while that collider is enabled.
        Button(boxCtrl, boxCtrl.AddComponent<BoxCtrl>().SubTime);
        Node(Node(boxCtrl, "bg", typeof(UISlider)), "Label", typeof(UILabel));
        Node(boxCtrl, "Hand", typeof(UISprite));

        GameObject storeBtn = Node(root, "StoreBtn", typeof(BangMarkCtrl));
        storeBtn.tag = "StoreBtn";
        Button(storeBtn, game.OpenStore);
        Node(storeBtn, "BangMark");
        GameObject store = Hide(Node(root, "StoreWindow", typeof(GoodsCtrl)));
        Node(store, "GoodsScrollView", typeof(UIGrid));
        Node(store, "StoreCoinText", typeof(UILabel));
        Button(Node(store, "CloseBtn"), game.CloseStore);

        // The tween is switched off here so it does not play on the first frame;
        // TweenPosition.Begin turns it on again when a move is wanted.
        Node(root, "HelpHand", typeof(HandCtrl), typeof(UISprite), typeof(TweenPosition)).GetComponent<TweenPosition>().enabled = false;
        GameObject help = Node(root, "HelpView");
        // Only the first help view gets an OK button wired to Help1.
        Button(Node(Node(help, "View_1"), "OkBtn"), help.AddComponent<HelpCtrl>().Help1);
        // This loop makes six more views, View_2 to View_7, each hidden and each without children.
        for (int i = 2; i <= 7; i++)
        {
            Hide(Node(help, "View_" + i));
        }

        GameObject gain = Node(root, "Gain");
        GainCtrl gainCtrl = gain.AddComponent<GainCtrl>();
        GameObject gainWindow = Hide(Node(gain, "GainWindow"));
        Node(gainWindow, "Label", typeof(UILabel), typeof(TweenScale));
        Button(Node(gainWindow, "GetBtn"), gainCtrl.AddGainCoin);
        Button(Node(gainWindow, "DoubleBtn"), gainCtrl.AddGainCoinAddition);
        Button(Node(gainWindow, "CloseBtn"), gainCtrl.CloseGain);

        Node(root, "CoinText", typeof(UILabel), typeof(TweenScale));
        // The label itself stays visible; only its Addition child starts hidden.
        Hide(Node(Node(root, "IncrementLabel", typeof(UILabel)), "Addition"));
        GameObject newtop = Hide(Node(root, "NewtopView"));
        Node(newtop, "icon", typeof(UISprite));
        Node(newtop, "light", typeof(UISprite), typeof(LightItem));
        GameObject close = Node(newtop, "CloseBtn");
        Button(close, close.AddComponent<CloseParent>().Close);
        // The variable close is reused for SorryView's button; each close button gets its own
        // CloseParent.
        close = Node(Hide(Node(root, "SorryView")), "CloseBtn");
        Button(close, close.AddComponent<CloseParent>().Close);

        GameObject levelBar = Node(root, "LevelBar");
        Node(Node(levelBar, "bg", typeof(UISlider)), "Label", typeof(UILabel));
        Node(levelBar, "Star", typeof(UISprite)).tag = "Star";
        GameObject video = Node(root, "VideoBtn", typeof(VideoBtnClick), typeof(TweenScale));
        Button(video, game.Addition);
        Node(Hide(Node(video, "zhezhao")), "Label", typeof(UILabel));
        Node(root, "Trash", typeof(BoxCollider2D)).tag = "Trash";
        Button(Node(root, "Button"), game.TestAddPoints);
        GameObject audio = Node(root, "Audio", typeof(AudioCtrl));
        // There is one child per sound, named after it and carrying its own AudioSource.
        foreach (string sound in new[] { "BuyAudio", "ClickBoxAudio", "CoinAudio", "CollectanAudio", "MergerAudio", "NewTopAudio" })
        {
            Node(audio, sound, typeof(AudioSource));
        }
        Node(root, "SDK", typeof(SDK));
        Node(root, "CubeCtrl", typeof(CubeCtrl));

        // Activating the root wakes the whole tree at once. The single frame that follows runs
        // each live script's Start and then one Update: Math.Round(1/30 × 30) gives 1 frame.
        root.SetActive(true);
        Engine.Run(1f / 30);
    }

    static void Prefabs()
    {
        GameObject point = Prefab("Point", typeof(UISprite), typeof(BoxCollider2D), typeof(PointItem));
        point.tag = "Point";
        point.GetComponent<UISprite>().spriteName = "3";
        Node(point, "light", typeof(UISprite));
        Prefab("Box", typeof(UISprite), typeof(BoxCollider2D), typeof(BoxItem));
        Prefab("GiftBox", typeof(UISprite), typeof(BoxCollider2D), typeof(BoxItem)).tag = "Gift";
        GameObject spinner = Prefab("Spinner", typeof(SpinnerItem), typeof(SphereCollider));
        spinner.tag = "Spinner";
        Node(spinner, "icon", typeof(UISprite));
        GameObject coinUp = Prefab("CoinUp");
        Node(coinUp, "coin", typeof(UISprite));
        Node(coinUp, "Label", typeof(UILabel));

        GameObject goods = Prefab("GoodsBar", typeof(UISprite), typeof(GoodsItem));
        Node(goods, "spinner", typeof(UISprite));
        Node(goods, "price", typeof(UILabel), typeof(TweenScale));
        Node(goods, "free", typeof(FreeBtnClick)).tag = "Free";
        foreach (string part in new[] { "bg", "grybox", "lock" })
        {
            Node(goods, part);
        }
        Node(goods, "BuyBtn", typeof(BuyBtnClick)).tag = "BuyBtn";

        GameObject collectan = Prefab("CollectanView");
        Node(collectan, "icon", typeof(UISprite));
        Node(collectan, "what");
        Hide(Node(collectan, "ligt1"));
        Node(collectan, "ligt2");
        GameObject close = Node(collectan, "CloseBtn");
        // This close button calls Destroy rather than Close, unlike the close buttons built in the
        // scene.
        Button(close, close.AddComponent<CloseParent>().Destroy);

        Prefab("MergeLight", typeof(UISprite));
        Prefab("ExpStar", typeof(UISprite), typeof(TweenPosition)).GetComponent<TweenPosition>().enabled = false;
        Prefab("DoubleGoldView");
        Prefab("Cube", typeof(CubeItem), typeof(Rigidbody));
    }

    /// <summary>
    /// Each prefab is registered in Resources under its own name.
    /// </summary>
    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        Resources.Add(name, go);
        return Add(go, components);
    }

    static GameObject Node(GameObject parent, string name, params Type[] components)
    {
        GameObject go = new GameObject(name);
        // The parent setter keeps the world position. Every object here is still at the origin
        // when it is parented, so the new node ends at local position zero.
        go.transform.parent = parent.transform;
        return Add(go, components);
    }

    static GameObject Add(GameObject go, Type[] components)
    {
        foreach (Type type in components)
        {
            // Components are added in the order they are given.
            go.AddComponent(type);
        }
        return go;
    }

    static GameObject Hide(GameObject go)
    {
        // The object is returned so the call can be nested inside Node calls.
        go.SetActive(false);
        return go;
    }

    static void Button(GameObject go, EventDelegate.Callback click)
    {
        // A tap sends OnClick, and the UIButton then runs its onClick list, calling each callback
        // in the order it was added.
        go.AddComponent<UIButton>().onClick.Add(new EventDelegate(click));
    }
}
