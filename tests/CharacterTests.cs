/*
 * The character tab through the main scene: its three passives (next cost, ability, cover, MAX),
 * upgrading one through the popup, and the refresh when gold is earned. The avatar is 먹보
 * (attack 10, critical 5, fever 5 s); costs to reach levels 1-3: attack 100/300/800, critical
 * 150/450/1000, fever 200/500/1200.
 */
using UnityEngine;
using UnityStandIn;
using Xunit;

public class CharacterTests : GameTest
{
    const string Tab = "UI/UIManager/Character/";

    [Fact]
    public void CharacterTabShowsEachPassiveWithItsNextCostAbilityAndCover()
    {
        // With 200 gold, row 1's next cost of 450 is out of reach, so it is covered. Row 2's cost
        // of 200 is reachable, so it is not. Row 0, at level 3, is MAX and shows neither button
        // nor cover.
        SetPref("strGold", "200");
        PlayerPrefs.SetInt("Passive0", 3);
        PlayerPrefs.SetInt("Passive1", 1);
        Start();
        Do("click UI/Tabs/CharacterTab");

        Assert.Equal("근육 강화", Text(Tab + "Row0/Name"));
        Assert.Equal("MAX", Text(Tab + "Row0/Lv"));
        Assert.Equal("30", Text(Tab + "Row0/Ability"));
        Assert.False(Shown(Tab + "Row0/Btn"));
        Assert.False(Shown(Tab + "Row0/btnDisabled"));

        Assert.Equal("크리티컬 확률 증가", Text(Tab + "Row1/Desc"));
        Assert.Equal("LV1", Text(Tab + "Row1/Lv"));
        Assert.Equal("450", Text(Tab + "Row1/Btn/Cost"));
        Assert.Equal("7%", Text(Tab + "Row1/Ability"));
        // A click on a covered button is refused, and the message names the cover.
        Assert.Contains("covered by btnDisabled", Do("click " + Tab + "Row1/Btn"));

        Assert.Equal("LV0", Text(Tab + "Row2/Lv"));
        Assert.Equal("200", Text(Tab + "Row2/Btn/Cost"));
        Assert.Equal("5초", Text(Tab + "Row2/Ability"));
        Assert.False(Shown(Tab + "Row2/btnDisabled"));
    }

    [Fact]
    public void UpgradeOpensThePopupAndYesSpendsRaisesSavesAndTakesEffect()
    {
        // 400 gold pays attack's 100 (leaving 300), then fever's 200 (leaving 100). The critical
        // popup's btnNo in between spends nothing.
        SetPref("strGold", "400");
        Start();
        Do("click UI/Tabs/CharacterTab");

        Do("click " + Tab + "Row0/Btn");
        Assert.Equal("캐릭터 강화", Text("UI/popUp(Clone)/Title"));
        Assert.Equal("10", Text("UI/popUp(Clone)/UpgradeAbility/UpgradeBeforeText"));
        Assert.Equal("15", Text("UI/popUp(Clone)/UpgradeAbility/UpgradeAfterText"));
        Do("click UI/popUp(Clone)/btnYes");
        Assert.Null(Player.Find("UI/popUp(Clone)"));
        Assert.Equal("300", Text("UI/Gold"));
        Assert.Equal("LV1", Text(Tab + "Row0/Lv"));
        Assert.Equal("300", Text(Tab + "Row0/Btn/Cost"));
        Assert.Equal("15", Text(Tab + "Row0/Ability"));
        Assert.Equal(1, PlayerPrefs.GetInt("Passive0"));
        // With attack 15 and no critical, one tap takes the bar from 100 to 85.
        UnityEngine.Random.InitState(1); // draws 25, 11: no critical
        Do("click UI/TouchArea");
        Assert.Equal(85f, GameManager.instance.hpBar.value, 3);

        // The other rows open their own popups; btnNo spends nothing.
        Do("click " + Tab + "Row1/Btn");
        Assert.Equal("5%", Text("UI/popUp(Clone)/UpgradeAbility/UpgradeBeforeText"));
        Assert.Equal("7%", Text("UI/popUp(Clone)/UpgradeAbility/UpgradeAfterText"));
        Do("click UI/popUp(Clone)/btnNo");
        Assert.Equal("300", Text("UI/Gold"));
        Do("click " + Tab + "Row2/Btn");
        Assert.Equal("5초", Text("UI/popUp(Clone)/UpgradeAbility/UpgradeBeforeText"));
        Assert.Equal("5.5초", Text("UI/popUp(Clone)/UpgradeAbility/UpgradeAfterText"));
        Do("click UI/popUp(Clone)/btnYes");
        Assert.Equal("100", Text("UI/Gold"));
        Assert.Equal("5.5초", Text(Tab + "Row2/Ability"));

        Restart();
        Do("click UI/Tabs/CharacterTab");
        Assert.Equal("100", Text("UI/Gold"));
        Assert.Equal("LV1", Text(Tab + "Row0/Lv"));
        Do("click UI/TouchArea");
        Assert.Equal(70f, GameManager.instance.hpBar.value, 3);
    }

    [Fact]
    public void GoldEarnedRefreshesCostsAndCoversWhileTheCharacterTabIsLastClicked()
    {
        // 90 gold is 10 short of attack's first cost of 100, so row 0 starts covered.
        SetPref("strGold", "90");
        PlayerPrefs.SetInt("FoodHp0", 10);
        SetPref("sysString", System.DateTime.Now.ToBinary().ToString());
        Start();
        Do("click UI/Tabs/CharacterTab");
        Assert.True(Shown(Tab + "Row0/btnDisabled"));

        Do("click UI/TouchArea");
        // The tap brings gold from 90 to 140. That is enough for row 0's 100 but not for row 1's
        // 150, so only row 1 stays covered.
        Assert.Equal("140", Text("UI/Gold"));
        Assert.False(Shown(Tab + "Row0/btnDisabled"));
        Assert.True(Shown(Tab + "Row1/btnDisabled"));
        // An empty reply means the click was accepted rather than refused.
        Assert.Equal("", Do("click " + Tab + "Row0/Btn"));
        Assert.NotNull(Player.Find("UI/popUp(Clone)"));
    }
}
