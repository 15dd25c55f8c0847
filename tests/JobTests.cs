/*
 * Plays each job of the game through the GameTest harness. Every test starts from a freshly
 * deleted save seeded with "key=value" entries and drives the scene with Play commands such as
 * "wait", "tap", "drag", "send", "pause" and "quit". It then reads the outcome back from labels,
 * sprite names, slot states, PlayerPrefs and the lines counted in the redirected standard-error
 * log. Slots(state) lists the active slots whose isHaveItem equals state; the tests treat -1 as
 * empty, 0 as holding a box and 1 as holding a spinner. A test may call Start again part-way
 * through to begin over on a new save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of the game, played as a player plays it.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void Start_builds_six_slots_the_goods_and_the_first_tutorial_page()
    {
        // With no entries the save holds only the fresh leaveTime, so no isHelp is stored and the
        // first tutorial page is expected.
        Start();
        Assert.Equal(new[] { "Point1", "Point2", "Point3", "Point4", "Point5", "Point6" }, Game.pointsCtrl.Select(point => point.name));
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Slots(-1));
        // Enumerable.Range(2, 39) yields 2 through 40, so the goods are expected as Goods_2 to
        // Goods_40 in order.
        Assert.Equal(Enumerable.Range(2, 39).Select(id => "Goods_" + id), Game.goodsCtrl.goodsItem.Select(goods => goods.name));
        Assert.Equal("0.00", Text("CoinText"));
        Assert.True(Shown("View_1"));
    }

    [Fact]
    public void Spawner_counts_down_and_drops_a_box_every_ten_seconds()
    {
        // isHelp=0 is the value the finished tutorial leaves in the save, so help pages stay out
        // of the way.
        Start("isHelp=0");
        // After 5.5 s the ten-second countdown label reads 5; 5 s more pass the ten-second mark
        // and exactly one box lands.
        Play("wait 5.5");
        Assert.Equal("5", Text("boxCtrl/bg/Label"));
        Play("wait 5");
        Assert.Single(Slots(0));
    }

    [Fact]
    public void Tapping_boxCtrl_gains_a_second_and_hides_the_hand_for_three_seconds()
    {
        // Saving isHelp=5 puts the tutorial at the step that a boxCtrl tap is expected to advance
        // to 6.
        Start("isHelp=5");
        // Tapped at 1.5 s, the label is expected at 8 rather than 9 because a tap gains a second;
        // "wait 0.1" lets a frame run first.
        Play("wait 1.5", "tap boxCtrl", "wait 0.1");
        Assert.Equal("8", Text("boxCtrl/bg/Label"));
        Assert.Equal(1, Logged("play ClickBoxAudio"));
        Assert.Equal(6, Game.isHelp);
        Assert.False(Find<UISprite>("boxCtrl/Hand").enabled);
        Play("wait 3");
        Assert.True(Find<UISprite>("boxCtrl/Hand").enabled);
    }

    [Fact]
    public void Tapping_a_box_opens_a_spinner_and_a_gift_box_the_collection_view()
    {
        // Point_1=0 saves a box in slot 1; it is expected to start 600 to 720 units above its slot
        // and to have landed by 0.5 s.
        Start("isHelp=0", "Point_1=0");
        Assert.InRange(GameObject.Find("Point1/Box(Clone)").transform.localPosition.y, 600f, 720f);
        Play("wait 0.5");
        Assert.Equal(0f, GameObject.Find("Point1/Box(Clone)").transform.localPosition.y);
        // Within 0.2 s the tapped box shows an openbox_ sprite; 0.4 s later it is gone and a
        // level-1 spinner sits in the same slot.
        Play("tap Point1/Box(Clone)", "wait 0.2");
        Assert.StartsWith("openbox_", Sprite("Point1/Box(Clone)"));
        Play("wait 0.4");
        Assert.False(Shown("Point1/Box(Clone)"));
        Assert.Equal("Spinner_1", Sprite("Point1/Spinner(Clone)/icon"));

        // CreateGiftBox is called directly with level 3 and slot 2; the collection view first
        // shows a black_ silhouette, then Spinner_3 after 0.6 s more.
        Find<BoxCtrl>("boxCtrl").CreateGiftBox(3, Slot(2));
        Play("tap Point2/GiftBox(Clone)", "wait 0.5");
        Assert.StartsWith("black_", Sprite("CollectanView(Clone)/icon"));
        Play("wait 0.6");
        Assert.Equal("Spinner_3", Sprite("CollectanView(Clone)/icon"));
        Assert.True(Shown("CollectanView(Clone)/ligt1"));
        Play("tap CollectanView(Clone)/CloseBtn", "wait 0.1");
        Assert.False(Shown("CollectanView(Clone)"));
    }

    [Fact]
    public void Spinners_earn_their_output_every_three_seconds()
    {
        // With saved spinners of levels 1 and 3, one 3-second cycle is expected to give 13.20
        // coins, a 1.2 float over the level-1 spinner and one CoinAudio line per spinner.
        Start("isHelp=0", "Point_1=1", "Point_2=3");
        Play("wait 3.1");
        Assert.Equal("13.20", Text("CoinText"));
        Assert.Equal("1.2", Text("Point1/Spinner(Clone)/CoinUp(Clone)/Label"));
        Assert.Equal(2, Logged("play CoinAudio"));
    }

    [Fact]
    public void Dragging_a_spinner_to_an_empty_slot_moves_it_and_saves_both_slots()
    {
        Start("isHelp=0", "Point_1=1", "Point_3=1");
        // OnDragDropStart alone is expected to mark slot 3, which holds a matching level-1
        // spinner, with "3_1"; once the drag ends every slot's sprite is back to "3".
        Play("send Point1/Spinner(Clone) OnDragDropStart");
        Assert.Equal("3_1", Sprite("Point3"));
        Play("drag Point1 Point2");
        Assert.True(Shown("Point2/Spinner(Clone)"));
        Assert.False(Shown("Point1/Spinner(Clone)"));
        Assert.Equal(new[] { "3" }, Game.pointsCtrl.Select(point => point.GetComponent<UISprite>().spriteName).Distinct());
        // The move is written to the save at once: slot 1 becomes -1 and slot 2 becomes 1.
        Assert.Equal(-1, PlayerPrefs.GetInt("Point_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Point_2"));
    }

    [Fact]
    public void Two_spinners_of_a_level_merge_into_the_next()
    {
        // With MaxID=1 saved, the merged level 2 is above it, so NewtopView is expected to show
        // Spinner_2.
        Start("isHelp=0", "MaxID=1", "Point_1=1", "Point_2=1");
        Play("wait 0.4", "drag Point1 Point2");
        Assert.Equal("Spinner_2", Sprite("Point2/Spinner(Clone)/icon"));
        Assert.Equal(new[] { 1, 3, 4, 5, 6 }, Slots(-1));
        Assert.True(Shown("Point2/Spinner(Clone)/MergeLight(Clone)"));
        Assert.True(Shown("Star/ExpStar(Clone)"));
        Assert.Equal(1, Logged("play MergerAudio"));
        Assert.Equal("Spinner_2", Sprite("NewtopView/icon"));
        Play("wait 1.3");
        // After 1.3 s the level bar is expected at 2/40, compared to four decimal places.
        Assert.Equal(2f / 40, Find<UISlider>("LevelBar/bg").value, 4);
        Play("tap NewtopView/CloseBtn");
        Assert.False(Shown("NewtopView"));

        // Starting over with two level-39 spinners checks the top merge, which gives Spinner_40
        // and a new top.
        Start("isHelp=0", "MaxID=39", "Point_1=39", "Point_2=39");
        Play("wait 1", "drag Point1 Point2", "wait 0.1");
        Assert.Equal("Spinner_40", Sprite("Point2/Spinner(Clone)/icon"));
        Assert.Equal("Spinner_40", Sprite("NewtopView/icon"));
    }

    [Fact]
    public void A_spinner_dropped_on_Trash_is_removed()
    {
        Start("isHelp=0", "Point_1=1");
        Play("drag Point1 Trash", "wait 0.1");
        Assert.False(Shown("Point1/Spinner(Clone)"));
        Assert.Equal(-1, PlayerPrefs.GetInt("Point_1"));
    }

    [Fact]
    public void Experience_past_the_threshold_raises_the_level_and_grows_the_board()
    {
        // At level 6 with experience 249, one merge is expected to pass the threshold, reaching
        // level 7 and opening slot 8 while slot 7 stays closed.
        Start("isHelp=0", "level=6", "experience=249", "Point_1=1", "Point_2=1");
        Play("drag Point1 Point2", "wait 1.3");
        Assert.Equal("7", Text("LevelBar/bg/Label"));
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 8 }, Open());
    }

    [Fact]
    public void The_income_label_shows_income_per_second()
    {
        Start("isHelp=0", "Point_1=1");
        // One level-1 spinner earns 1.2 per 3 s, shown as 0.40/S; without doubling, the Addition
        // mark stays hidden.
        Play("wait 0.6");
        Assert.Equal("0.40/S", Text("IncrementLabel"));
        Assert.False(Shown("IncrementLabel/Addition"));
    }

    [Fact]
    public void The_store_shows_coins_and_goods_locked_or_open_after_a_store_ad()
    {
        // 5000 coins show as "5.00K"; with MaxID=6, Goods_2 is open at 1000.00 while Goods_3 shows
        // its lock instead of BuyBtn, and opening the store logs one ad shown and one closed.
        Start("isHelp=0", "MaxID=6", "numCoin=5000");
        Play("tap StoreBtn", "wait 0.1");
        Assert.Equal("5.00K", Text("StoreCoinText"));
        Assert.Equal("1000.00", Text("Goods_2/price"));
        Assert.True(Shown("Goods_3/lock"));
        Assert.False(Shown("Goods_3/BuyBtn"));
        Assert.Equal(1, Logged("---------------------------------------OnAdShowSuccess"));
        Assert.Equal(1, Logged("---------------------------------------OnAdClose"));
        Play("tap StoreWindow/CloseBtn");
        Assert.False(Shown("StoreWindow"));
    }

    [Fact]
    public void Buying_pays_drops_a_box_of_the_goods_level_and_raises_the_price()
    {
        // 1000 coins pay for Goods_2 exactly, leaving 0.00; the box holds level 2, BuyNum_2 counts
        // the purchase and the price rises to 1.15K, so the second tap cannot pay and SorryView
        // shows.
        Start("isHelp=0", "numCoin=1000");
        Play("tap StoreBtn", "tap Goods_2/BuyBtn", "wait 0.1");
        Assert.Equal("0.00", Text("StoreCoinText"));
        Assert.Equal(2, Slot(Slots(0).Single()).GetComponentInChildren<BoxItem>().spinnerLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("BuyNum_2"));
        Assert.Equal("1.15K", Text("Goods_2/price"));
        Play("tap Goods_2/BuyBtn");
        Assert.True(Shown("SorryView"));
        Play("tap SorryView/CloseBtn");
        Assert.False(Shown("SorryView"));
    }

    [Fact]
    public void The_free_goods_give_their_box_and_come_back_180_seconds_later()
    {
        // With MaxID=8 the free offer is on Goods_4; after its ad its box holds level 4, and its
        // button stays hidden until more than 180 s have passed.
        Start("isHelp=0", "MaxID=8");
        Play("tap StoreBtn", "tap Goods_4/free", "wait 0.1");
        Assert.Equal(1, Logged("TGSDK show ad YOUR_STORE_FREE_AD_SCENE_ID"));
        Assert.False(Shown("Goods_4/free"));
        Assert.Equal(4, Slot(Slots(0).Single()).GetComponentInChildren<BoxItem>().spinnerLevel);
        Play("tap StoreWindow/CloseBtn", "wait 181", "tap StoreBtn");
        Assert.True(Shown("Goods_4/free"));
    }

    [Fact]
    public void The_bang_mark_shows_while_some_goods_cost_less_than_the_coins()
    {
        // 990 coins buy nothing at first; one cycle of the level-3 spinner is expected to lift
        // coins past a price and show BangMark.
        Start("isHelp=0", "numCoin=990", "Point_1=3");
        Play("wait 0.1");
        Assert.False(Shown("StoreBtn/BangMark"));
        Play("wait 3.2");
        Assert.True(Shown("StoreBtn/BangMark"));
    }

    [Fact]
    public void Time_away_earns_half_the_income_and_a_box_for_each_ten_seconds()
    {
        // This leaveTime overwrites the one Start writes. Half of 0.40/S over 100 s is 20, with up
        // to 20.4 allowed for time the test itself takes, and ten 10-second boxes more than fill
        // the five free slots.
        Start("isHelp=0", "Point_1=1", "leaveTime=" + DateTime.Now.AddSeconds(-100));
        Play("wait 0.4");
        Assert.InRange(decimal.Parse(Text("GainWindow/Label")), 20m, 20.4m);
        Assert.Equal(new[] { 2, 3, 4, 5, 6 }, Slots(0));
        Play("tap GainWindow/GetBtn");
        Assert.False(Shown("GainWindow"));
        Assert.InRange(decimal.Parse(Text("CoinText")), 20m, 20.4m);
    }

    [Fact]
    public void The_video_button_doubles_income_for_its_time()
    {
        Start("isHelp=0", "Point_1=1");
        // The doubled income is 2.40 after the first 3-second cycle, and the countdown shows 1:59
        // soon after the tap.
        Play("tap VideoBtn", "wait 0.6");
        Assert.Equal(1, Logged("TGSDK show ad YOUR_DOUBLE_ADDITION_AD_SCENE_ID"));
        Assert.True(Shown("DoubleGoldView(Clone)"));
        Assert.Equal("1:59", Text("VideoBtn/zhezhao/Label"));
        Assert.True(Shown("IncrementLabel/Addition"));
        Play("wait 2.7");
        Assert.False(Shown("DoubleGoldView(Clone)"));
        Assert.Equal("2.40", Text("CoinText"));
        // 0.6 + 2.7 + 118 s passes the two minutes the countdown began with, so the mask and the
        // Addition mark are gone.
        Play("wait 118");
        Assert.False(Shown("VideoBtn/zhezhao"));
        Assert.False(Shown("IncrementLabel/Addition"));
    }

    [Fact]
    public void The_tutorial_leads_from_the_first_box_to_the_first_purchase()
    {
        // Each tutorial step waits a second for its next page; HelpHand is expected to sit at slot
        // 2's x position.
        Start();
        Play("tap OkBtn", "wait 1");
        Assert.True(Shown("View_2"));
        Assert.Equal(GameObject.Find("Point2").transform.position.x, GameObject.Find("HelpHand").transform.position.x);
        Play("tap Point2/Box(Clone)", "wait 1");
        Assert.True(Shown("View_3"));
        Play("tap Point3/Box(Clone)", "wait 1");
        Assert.True(Shown("View_4"));
        Play("drag Point2 Point3", "wait 1");
        Assert.True(Shown("View_5"));
        Assert.Equal(5, PlayerPrefs.GetInt("isHelp"));
        Play("tap boxCtrl", "wait 760");
        Assert.True(Shown("View_6"));
        // The first StoreBtn tap only closes View_6; the second opens the store and View_7, with
        // HelpHand placed under BuyBtn.
        Play("tap StoreBtn");
        Assert.False(Shown("View_6"));
        Assert.False(Shown("StoreWindow"));
        Play("tap StoreBtn", "wait 0.6");
        Assert.True(Shown("View_7"));
        Assert.Equal("BuyBtn", GameObject.Find("HelpHand").transform.parent.name);
        // The purchase ends the tutorial: isHelp is saved as 0 and both View_7 and HelpHand go.
        Play("tap Goods_2/BuyBtn", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("isHelp"));
        Assert.False(Shown("View_7"));
        Assert.False(Shown("HelpHand"));
    }

    [Fact]
    public void Pausing_and_quitting_save_what_the_next_start_restores()
    {
        Start("isHelp=0", "Point_1=1", "level=2", "MaxID=3");
        Play("wait 3.2", "drag Point1 Point4", "pause");
        // Unlike Start, Restart keeps the save, so the 1.20 coins, level 2 and the spinner moved
        // to slot 4 are expected back after "pause".
        Restart();
        Assert.Equal("1.20", Text("CoinText"));
        Assert.Equal("2", Text("LevelBar/bg/Label"));
        Assert.True(Shown("Point4/Spinner(Clone)"));
        Play("drag Point4 Point5", "quit");
        Restart();
        Assert.Equal(new[] { 5 }, Slots(1));
        Assert.Equal(3, Game.MaxID);
        // After "quit" and Restart, slot 5 holds the only spinner, MaxID stays 3 and View_1 is not
        // shown again.
        Assert.False(Shown("View_1"));
    }

    [Fact]
    public void Sounds_play_through_AudioCtrl()
    {
        // Each sound is expected to be logged as "play" followed by its name.
        Start("isHelp=0", "numCoin=1000", "Point_1=1", "Point_2=1", "Point_3=0");
        Find<BoxCtrl>("boxCtrl").CreateGiftBox(1, Slot(4));
        Play("tap Point3/Box(Clone)", "tap Point4/GiftBox(Clone)", "drag Point1 Point2", "wait 3.2", "tap StoreBtn", "tap Goods_2/BuyBtn");
        foreach (string sound in new[] { "BuyAudio", "ClickBoxAudio", "CoinAudio", "CollectanAudio", "MergerAudio", "NewTopAudio" })
        {
            Assert.NotEqual(0, Logged("play " + sound));
        }
    }

    [Fact]
    public void The_SDKs_wake_and_ad_callbacks_hide_the_gain_window_and_restart_time()
    {
        // Leaving 60 s ago brings up GainWindow; the four SDK start lines are logged once each as
        // the scene loads.
        Start("isHelp=0", "Point_1=1", "leaveTime=" + DateTime.Now.AddSeconds(-60));
        foreach (string line in new[] { "TGSDK initialize YOUR_TGSDK_APP_ID", "TGSDK preload ad", "FB activate app", "Umeng start YOUR_UMENG_APP_KEY App Store" })
        {
            Assert.Equal(1, Logged(line));
        }
        Play("wait 0.4");
        Assert.True(Shown("GainWindow"));
        // timeScale is set to 0 so the assertion shows the ad callback restoring it to 1.
        Time.timeScale = 0f;
        Play("send SDK ShowVideoAds");
        Assert.Equal(1, Logged("TGSDK show ad YOUR_TRIPLE_AD_SCENE_ID"));
        Assert.False(Shown("GainWindow"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, Logged("---------------------------------------OnAdRewardSuccess"));
    }

    [Fact]
    public void Cubes_fall_every_ten_seconds_and_last_five_or_three_collisions()
    {
        // After 10.2 s a cube sits under UI Root at y 670 with x within -330 to 329 and is gone 5
        // s later; the next one survives two OnCollisionEnter messages and goes on the third.
        Start();
        Play("wait 10.2");
        Vector3 position = GameObject.Find("UI Root/Cube(Clone)").transform.localPosition;
        Assert.Equal(670f, position.y);
        Assert.InRange(position.x, -330f, 329f);
        Play("wait 5");
        Assert.False(Shown("Cube(Clone)"));
        Play("wait 5", "send Cube(Clone) OnCollisionEnter", "send Cube(Clone) OnCollisionEnter", "wait 0.1");
        Assert.True(Shown("Cube(Clone)"));
        Play("send Cube(Clone) OnCollisionEnter", "wait 0.1");
        Assert.False(Shown("Cube(Clone)"));
    }

    [Fact]
    public void The_new_top_light_twinkles()
    {
        Start("isHelp=0", "Point_1=1", "Point_2=1");
        // Polls NewtopView/light eight times at 0.1 s steps and expects to see it both enabled and
        // disabled.
        Play("wait 0.4", "drag Point1 Point2");
        var states = new HashSet<bool>();
        for (int i = 0; i < 8; i++)
        {
            Play("wait 0.1");
            states.Add(Find<UISprite>("NewtopView/light").enabled);
        }
        Assert.Equal(2, states.Count);
    }

    [Fact]
    public void The_debug_button_grows_the_board_a_level_a_tap_and_logs_each_click()
    {
        Start();
        // Seven taps of Button are expected to raise MaxID to 7, open slot 8 and log the click
        // line each time.
        for (int i = 0; i < 7; i++)
        {
            Play("tap Button");
        }
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 8 }, Open());
        Assert.Equal(7, Game.MaxID);
        Assert.Equal(7, Logged("触发按钮点击事件。"));
    }

    [Fact]
    public void Public_calls_that_no_button_makes_do_their_work()
    {
        // Two level-1 spinners earn 0.8 per second; half of that over 60 s is 24, and after the
        // merge "send Gain Init" recomputes the amount to about 40.
        Start("isHelp=5", "Point_1=1", "Point_2=1", "leaveTime=" + DateTime.Now.AddSeconds(-60));
        Play("wait 0.4");
        Assert.InRange(decimal.Parse(Text("GainWindow/Label")), 24m, 24.6m);
        Play("drag Point1 Point2", "send Gain Init");
        Assert.InRange(decimal.Parse(Text("GainWindow/Label")), 40m, 41m);

        // StopTextAnim sent to UI Root is expected to leave the label at scale 1.
        Play("send UI Root StopTextAnim", "wait 0.2");
        Assert.Equal(1f, GameObject.Find("GainWindow/Label").transform.localScale.x);

        // Help1Close on NewtopView's close button closes the view and moves isHelp from 5 to 6.
        Play("send NewtopView/CloseBtn Help1Close");
        Assert.False(Shown("NewtopView"));
        Assert.Equal(6, Game.isHelp);

        // DestroySelf on HelpView removes HelpHand with it.
        Play("send HelpView DestroySelf", "wait 0.1");
        Assert.False(Shown("HelpHand"));
    }
}
