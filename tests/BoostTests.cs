/*
 * Boosts through the main scene: the boost tab's rows, watching an ad (Unity Ads stand-in),
 * spending gems instead, the buffs, the cooldown across a restart, and the reset row.
 */
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class BoostTests : GameTest
{
    const string Rows = "UI/UIManager/Advertising/Content/#";

    /// <summary>
    /// The slider clamps its value to 0..maxValue, so a tap that would go past zero measures less
    /// than its full damage.
    /// </summary>
    static float Hp { get { return Player.Find("UI/hpBar").GetComponent<Slider>().value; } }

    /// <summary>
    /// The random state is reseeded with 3 before every tap, so two calls draw the same damage and
    /// critical rolls. The two results then differ only by a buff.
    /// </summary>
    float TapDamage()
    {
        float before = Hp;
        UnityEngine.Random.InitState(3);
        Do("click UI/TouchArea");
        return before - Hp;
    }

    /// <summary>
    /// Row 2's cooldown is read back from this key as DateTime.ToBinary text. For example, an end
    /// 90 minutes ahead shows 01:29 once a moment has passed.
    /// </summary>
    static void CoolUntil(DateTime end) { SetPref("CoolTimeData2", end.ToBinary().ToString()); }

    void OpenTab()
    {
        Start();
        Do("click UI/Tabs/ShopTab");
    }

    [Fact]
    public void BoostTabShowsLevelsAdButtonGemCoversAndCooldownTime()
    {
        // Nine gems are one short of row 0's cost of 10, so its gem button stays covered.
        PlayerPrefs.SetInt("Dia", 9);
        CoolUntil(DateTime.Now.AddMinutes(90));
        OpenTab();
        Assert.Equal("Icon/ad_icon/ad_1", Player.Find(Rows + "0/On/Img").GetComponent<Image>().sprite.name);
        Assert.Equal("데미지 2배", Text(Rows + "0/On/Name"));
        Assert.Equal("LV 1", Text(Rows + "0/On/LVtext"));
        Assert.True(Shown(Rows + "0/On/View/ViewButton/ViewText"));
        Assert.Equal("10", Text(Rows + "0/On/Dia/DiaButton/DiaText"));
        Assert.True(Shown(Rows + "0/On/Dia/DiabtnDisabled"));

        Assert.Equal("01:29", Text(Rows + "2/On/View/ViewButton/ViewCoolTime"));
        Assert.False(Shown(Rows + "2/On/View/ViewButton/ViewText"));
        Assert.StartsWith("refused", Do("click " + Rows + "2/On/Dia/DiaButton"));
        Assert.False(Shown(Rows + "3/On/Dia"));
        Assert.Equal("LV MAX", Text(Rows + "4/On/LVtext"));
    }

    [Fact]
    public void WatchedAdGivesGoldOrGemsThenLevelsUpAndCoolsDown()
    {
        OpenTab();
        Do("click " + Rows + "2/On/View/ViewButton");
        Assert.Equal("1,000", Text("UI/Gold"));
        Assert.Equal("광고 보상 : 1,000 골드 획득", Text("UI/AdsRewardMessage"));
        Do("click " + Rows + "3/On/View/ViewButton");
        Assert.Equal("10", Text("UI/Dia"));
        Assert.Equal("광고 보상 : 10 보석 획득", Text("UI/AdsRewardMessage"));

        // The level and cooldown texts are checked only after more than a second of game time has
        // passed, not right after the click.
        Do("wait 1.1");
        Assert.Equal("LV 2", Text(Rows + "2/On/LVtext"));
        Assert.Equal("00:04", Text(Rows + "2/On/View/ViewButton/ViewCoolTime"));
        Assert.StartsWith("refused", Do("click " + Rows + "2/On/View/ViewButton"));
        Assert.Equal("00:09", Text(Rows + "3/On/View/ViewButton/ViewCoolTime"));
    }

    [Fact]
    public void DamageBuffDoublesTapsUntilItsTimeRunsOutAtMaxLevel()
    {
        PlayerPrefs.SetInt("Advertistings0", 1003);
        OpenTab();
        float plain = TapDamage();
        Do("click " + Rows + "0/On/View/ViewButton");
        Assert.True(Shown("UI/Buffs/DamageBuff"));
        // Both taps use the same seed, so the doubled damage is exact and not just larger.
        Assert.Equal(plain * 2, TapDamage());
        Do("wait 1.1");
        Assert.Equal("LV MAX", Text(Rows + "0/On/LVtext"));
        Assert.Equal("00:09", Text(Rows + "0/On/View/ViewButton/ViewCoolTime"));
        // Together with the 1.1 seconds above, the buff is still shown after about 179 seconds and
        // is gone by about 191.
        Do("wait 178");
        Assert.True(Shown("UI/Buffs/DamageBuff"));
        Do("wait 12");
        Assert.False(Shown("UI/Buffs/DamageBuff"));
    }

    [Fact]
    public void AutoBuffEatsTenTimesASecondForItsRewardSeconds()
    {
        OpenTab();
        var triggers = Player.Find("UI/PlayerBehaviour/Avatar").GetComponent<Animator>().triggers;
        Do("click " + Rows + "1/On/View/ViewButton");
        Do("wait 9");
        Assert.True(Shown("UI/Buffs/AutoBuff"));
        Do("wait 2");
        Assert.False(Shown("UI/Buffs/AutoBuff"));
        // The trigger list is taken before the click and counted afterwards. 100 Eat triggers is
        // ten a second over the buff's ten seconds.
        Assert.Equal(100, triggers.Count(t => t == "Eat"));
    }

    [Fact]
    public void FailedAdOnlyHidesTheLoadingCover()
    {
        OpenTab();
        var ready = typeof(Advertisement).GetProperty("isInitialized");
        ready.SetValue(null, false);
        try
        {
            Do("click " + Rows + "2/On/View/ViewButton");
            Do("wait 1.1");
        }
        finally
        {
            ready.SetValue(null, true);
        }
        Assert.False(Shown("UI/loading"));
        Assert.Equal("0", Text("UI/Gold"));
        Assert.Equal("LV 1", Text(Rows + "2/On/LVtext"));
        Assert.True(Shown(Rows + "2/On/View/ViewButton/ViewText"));
    }

    [Fact]
    public void GemButtonSpendsTheCostForTheSameReward()
    {
        // Six gems refuse row 0's cost of 10 but pay row 2's. The 1 left over implies a cost of 5.
        PlayerPrefs.SetInt("Dia", 6);
        OpenTab();
        Assert.StartsWith("refused", Do("click " + Rows + "0/On/Dia/DiaButton"));
        Do("click " + Rows + "2/On/Dia/DiaButton");
        Assert.Equal("1", Text("UI/Dia"));
        Assert.Equal("1,000", Text("UI/Gold"));
        Do("wait 1.1");
        Assert.Equal("LV 2", Text(Rows + "2/On/LVtext"));
        Assert.Equal("00:04", Text(Rows + "2/On/View/ViewButton/ViewCoolTime"));
    }

    [Fact]
    public void CooldownCarriesOverARestartAndFreesTheRowWhenItEnds()
    {
        OpenTab();
        Do("click " + Rows + "2/On/View/ViewButton");
        Restart();
        Do("click UI/Tabs/ShopTab");
        Assert.Equal("00:04", Text(Rows + "2/On/View/ViewButton/ViewCoolTime"));
        Assert.True(Shown(Rows + "2/On/View/btnDisabled"));

        // The end is measured against DateTime.Now, the wall clock, which a game-time wait does
        // not move.
        CoolUntil(DateTime.Now.AddSeconds(2));
        Restart();
        Do("click UI/Tabs/ShopTab");
        Assert.True(Shown(Rows + "2/On/View/btnDisabled"));
        // Real sleep of 2.1 seconds passes the 2-second end. The following wait then lets the row
        // refresh its cover.
        Thread.Sleep(2100);
        Do("wait 1.1");
        Assert.False(Shown(Rows + "2/On/View/btnDisabled"));
        Do("click " + Rows + "2/On/View/ViewButton");
        Assert.Equal("3,000", Text("UI/Gold"));
    }

    [Fact]
    public void ResetRowClearsProgressAndQuitsForAFirstStart()
    {
        // The owned pet is set up front so the reset can be seen to clear it along with gold and
        // levels.
        PlayerPrefs.SetInt("HavePet0", 1);
        OpenTab();
        Do("click " + Rows + "2/On/View/ViewButton");
        Do("click " + Rows + "4/On/View/ViewButton");
        Assert.True(Player.Quit);

        Restart();
        Do("click UI/Tabs/ShopTab");
        Assert.Equal("0", Text("UI/Gold"));
        Assert.False(Shown("UI/Pets/Pet1"));
        Assert.Equal("LV 1", Text(Rows + "2/On/LVtext"));
        Assert.False(Shown(Rows + "2/On/View/btnDisabled"));
    }
}
