/*
 * Xunit tests that start the game from saved settings, drive it through tap, drag and wait steps,
 * and then check labels, saved values and shown windows. Each test calls Start before it reads any
 * objects, and a test may call Start again to check another case from a fresh setup. The checks
 * cover coin formatting, levels, buying, drag rules, time away, the box spawner, and when the
 * store opens or logs an ad.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void Coin_labels_switch_to_K_M_G_only_past_each_threshold()
    {
        Start();
        UILabel label = Find<UILabel>("CoinText");
        // Each pair is an amount and its expected label. An amount exactly at a threshold keeps
        // the smaller unit: one million shows as "1000.00K", not "1.00M". Both update methods must
        // give the same text, with the second adding its suffix.
        foreach (var shown in new[] { Tuple.Create(1000m, "1000.00"), Tuple.Create(1500m, "1.50K"), Tuple.Create(1000000m, "1000.00K"), Tuple.Create(2500000m, "2.50M"), Tuple.Create(1000000000m, "1000.00M"), Tuple.Create(3000000000m, "3.00G") })
        {
            Game.UpdateText(shown.Item1, label);
            Assert.Equal(shown.Item2, label.text);
            Game.UpdateTextDonTMove(shown.Item1, "/S", label);
            Assert.Equal(shown.Item2 + "/S", label.text);
        }
    }

    [Fact]
    public void Levels_need_more_than_their_threshold_and_each_level_shapes_the_board()
    {
        // Experience 40 still reads level 1 and 41 reads level 2, so a level needs strictly more
        // experience than its threshold.
        Start("experience=40");
        Assert.Equal("1", Text("LevelBar/bg/Label"));
        Start("experience=41");
        Assert.Equal("2", Text("LevelBar/bg/Label"));

        // At level 7 the first three LandingPoints children are Point9, Point8 and Point7, and the
        // open slots skip 7. Level 8 opens 9 before 7. By level 13 every slot up to 13 is open and
        // the grid holds four per line.
        Start("level=7");
        Assert.Equal(new[] { "Point9", "Point8", "Point7" }, new[] { 0, 1, 2 }.Select(i => GameObject.Find("LandingPoints").transform.GetChild(i).name));
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 8 }, Open());
        Start("level=8");
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 8, 9 }, Open());
        Start("level=13");
        Assert.Equal(Enumerable.Range(1, 13), Open());
        Assert.Equal(4, Find<UIGrid>("LandingPoints").maxPerLine);
        Start("level=17");
        Assert.Equal(Enumerable.Range(1, 17), Open());
    }

    [Fact]
    public void Buying_with_too_few_coins_or_no_free_slot_opens_SorryView_and_pays_nothing()
    {
        Start("isHelp=0", "numCoin=999");
        Play("tap StoreBtn", "tap Goods_2/BuyBtn");
        Assert.True(Shown("SorryView"));
        Assert.False(Shown("StoreWindow"));
        Assert.Equal(999m, Game.numCoin);

        // All six slots are set to 0 and enough coins are given, so only the lack of a free slot
        // can block the purchase. The coins and BuyNum_2 must stay unchanged.
        Start("isHelp=0", "numCoin=5000", "Point_1=0", "Point_2=0", "Point_3=0", "Point_4=0", "Point_5=0", "Point_6=0");
        Play("tap StoreBtn", "tap Goods_2/BuyBtn");
        Assert.True(Shown("SorryView"));
        Assert.Equal(5000m, Game.numCoin);
        Assert.Equal(0, PlayerPrefs.GetInt("BuyNum_2"));
    }

    [Fact]
    public void The_price_grows_15_percent_a_purchase_from_the_saved_count()
    {
        Start("isHelp=0", "MaxID=7", "BuyNum_3=2", "numCoin=10000");
        Play("tap StoreBtn");
        // With two earlier purchases the label reads 5.95K. One more purchase multiplies it by
        // 1.15: 5.95K × 1.15 = 6.8425K, shown as "6.84K".
        Assert.Equal("5.95K", Text("Goods_3/price"));
        Play("tap Goods_3/BuyBtn");
        Assert.Equal("6.84K", Text("Goods_3/price"));
        Assert.Equal(3, PlayerPrefs.GetInt("BuyNum_3"));
    }

    [Fact]
    public void A_spinner_dropped_on_a_box_another_level_or_off_the_board_goes_back()
    {
        Start("isHelp=0", "Point_1=1", "Point_2=0", "Point_3=2", "Point_4=1");
        // Four rejected drops are made in a row. Afterwards the spinner is back at zero local
        // position under Point1, and the slot flags read 1, 0, 2 for slots 1 to 3.
        Play("drag Point1 Point2", "drag Point1 Point3", "drag Point1 boxCtrl", "drag Point1", "wait 0.1");
        Assert.Equal("3", Sprite("Point4"));
        Assert.Equal(Vector3.zero.ToString(), GameObject.Find("Point1/Spinner(Clone)").transform.localPosition.ToString());
        Assert.Equal(new[] { 1, 0, 2 }, new[] { Slot(1).isHaveItem, Slot(2).isHaveItem, Slot(3).isHaveItem });
        Assert.Equal("Spinner_2", Sprite("Point3/Spinner(Clone)/icon"));
    }

    [Fact]
    public void Time_away_counts_three_hours_at_most_none_after_the_clock_goes_back_and_brings_no_boxes_during_steps_1_to_4()
    {
        // A leave time one hour in the future means the clock went back, so no GainWindow opens
        // and the coins stay at 5.00K.
        Start("isHelp=0", "Point_1=1", "numCoin=5000", "leaveTime=" + DateTime.Now.AddHours(1));
        Play("wait 0.4");
        Assert.False(Shown("GainWindow"));
        Assert.Equal("5.00K", Text("CoinText"));

        // Five hours away is counted as three. The window offers 2.16K, and doubling it gives
        // 4.32K. With isHelp=3 no box lands in any slot.
        Start("isHelp=3", "Point_1=1", "leaveTime=" + DateTime.Now.AddHours(-5));
        Play("wait 0.4");
        Assert.Equal("2.16K", Text("GainWindow/Label"));
        Assert.Empty(Slots(0));
        Play("tap GainWindow/DoubleBtn");
        Assert.Equal("4.32K", Text("CoinText"));
    }

    [Fact]
    public void The_spawner_is_frozen_in_steps_1_to_4_full_without_a_free_slot_and_gives_a_gift_every_eleventh_box()
    {
        Start("isHelp=4");
        Play("wait 11");
        Assert.Empty(Slots(0));
        Assert.Equal("10", Text("boxCtrl/bg/Label"));

        Start("isHelp=0", "Point_1=0", "Point_2=0", "Point_3=0", "Point_4=0", "Point_5=0", "Point_6=0");
        Play("wait 0.1");
        Assert.Equal("Full", Text("boxCtrl/bg/Label"));

        // Each of ten rounds waits just over the 10 s spawn time, opens the single box, and drags
        // it to Trash so a slot stays free.
        Start("isHelp=0", "MaxID=6");
        for (int i = 0; i < 10; i++)
        {
            Play("wait 10.1");
            string slot = "Point" + Slots(0).Single();
            Play("tap " + slot + "/Box(Clone)", "wait 0.6", "drag " + slot + " Trash");
        }
        // The eleventh box carries the Gift tag and a spinner level of 2.
        Play("wait 10.1");
        Assert.Equal(2, GameObject.FindGameObjectWithTag("Gift").GetComponent<BoxItem>().spinnerLevel);
    }

    [Fact]
    public void At_step_6_the_store_button_moves_the_tutorial_on_past_1000_coins_and_opens_the_store_without_an_ad_otherwise()
    {
        // With 1001 coins, step 6 moves to step 7 and the store stays shut. At exactly 1000 coins
        // the store opens and no store ad is logged.
        Start("isHelp=6", "numCoin=1001");
        Play("tap StoreBtn");
        Assert.Equal(7, Game.isHelp);
        Assert.False(Shown("StoreWindow"));

        Start("isHelp=6", "numCoin=1000");
        Play("tap StoreBtn");
        Assert.True(Shown("StoreWindow"));
        Assert.Equal(0, Logged("TGSDK show ad YOUR_STORE_AD_SCENE_ID"));
    }

    [Fact]
    public void The_store_ad_shows_at_most_once_in_180_seconds()
    {
        Start("isHelp=0");
        // Reopening after 179 s logs no second ad. Two more seconds, 181 s in all, pass the 180 s
        // gap, so the next open logs the second ad.
        Play("tap StoreBtn", "tap StoreWindow/CloseBtn", "wait 179", "tap StoreBtn", "tap StoreWindow/CloseBtn");
        Assert.Equal(1, Logged("TGSDK show ad YOUR_STORE_AD_SCENE_ID"));
        Play("wait 2", "tap StoreBtn");
        Assert.Equal(2, Logged("TGSDK show ad YOUR_STORE_AD_SCENE_ID"));
    }
}
