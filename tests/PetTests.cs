/*
 * Pets through the main scene: the pet tab's locked, unlocked and adopted rows, adopting through
 * the popup, the gold each adopted pet earns, and the absence reward on a later start.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class PetTests : GameTest
{
    /// <summary>
    /// Both paths end in a slash, so row and popup parts are named by appending.
    /// </summary>
    const string Rows = "UI/UIManager/Pet/Content/";
    const string Popup = "UI/popUp(Clone)/";

    /// <summary>
    /// Writes sysString as a time that lies `away` in the past, in the ToBinary form the game
    /// saves, so the next start counts that time as spent away.
    /// </summary>
    static void AwayFor(TimeSpan away) { SetPref("sysString", DateTime.Now.Subtract(away).ToBinary().ToString()); }

    [Fact]
    public void PetTabUnlocksEachPetByItsTableTypeCondition()
    {
        // Passive0 at 1 is below row #1's condition, so every row is still covered here.
        PlayerPrefs.SetInt("Passive0", 1);
        Start();
        Do("click UI/Tabs/PetTab");
        Assert.False(Player.Find(Rows + "#1/On").activeSelf);
        Assert.Equal(new[] { "밥 LV 1 달성 시 입양 가능", "근육 강화 LV 2 달성 시 입양 가능", "대식가 영입 시 입양 가능", "무료 골드 LV 2 달성 시 입양 가능" },
            Enumerable.Range(0, 4).Select(i => Text(Rows + "#" + i + "/Off/Name")));

        // Each of the four values meets one row's condition. After the restart every Off cover is
        // gone, and all four rows offer adoption.
        PlayerPrefs.SetInt("FoonIndex0", 1);
        PlayerPrefs.SetInt("Passive0", 2);
        PlayerPrefs.SetInt("Avatar1", 1);
        PlayerPrefs.SetInt("Advertistings2", 3002);
        Restart();
        Do("click UI/Tabs/PetTab");
        for (int i = 0; i < 4; i++)
        {
            Assert.False(Player.Find(Rows + "#" + i + "/Off").activeSelf);
            Assert.Equal("입양", Text(Rows + "#" + i + "/On/Btnbuy/Buy"));
        }
        Assert.Equal("햄스터", Text(Rows + "#3/On/Name"));
        Assert.Equal("5초마다 골드 100을 벌어와요", Text(Rows + "#3/On/Desc"));
        Assert.Equal("100", Text(Rows + "#3/On/AddMoney"));
    }

    [Fact]
    public void APetMissingFromTheTableLeavesItsSlotLockedAndTheRestListed()
    {
        PlayerPrefs.SetInt("FoonIndex0", 1);
        Start();
        // Removing pet id 2 from the global table checks that row #1 stays locked while the rest
        // still build. The finally reloads the table, because Global data outlives this test.
        Global.m_PetDataManager.PetInfos.Remove(2);
        try
        {
            Do("click UI/Tabs/PetTab");
            Do("wait 0.1");
            // Four rows remain, so the missing entry keeps its slot instead of shifting the later
            // rows up.
            Assert.Equal(4, Player.Find("UI/UIManager/Pet/Content").transform.childCount);
            Assert.True(Shown(Rows + "#1/Off"));
            Assert.Equal("입양", Text(Rows + "#0/On/Btnbuy/Buy"));
            Assert.Equal("대식가 영입 시 입양 가능", Text(Rows + "#2/Off/Name"));
        }
        finally
        {
            Global.m_PetDataManager.LoadDataFile();
        }
    }

    [Fact]
    public void AdoptingThroughThePopupShowsThePetAndIsSaved()
    {
        PlayerPrefs.SetInt("FoonIndex0", 1);
        Start();
        Do("click UI/Tabs/PetTab");
        Do("click " + Rows + "#0/On/Btnbuy");
        Assert.Equal("펫 입양 신청서", Text(Popup + "Title"));
        // btnNo closes the popup without adopting, so Pet1 stays hidden.
        Do("click " + Popup + "btnNo");
        Assert.False(Player.Find("UI/Pets/Pet1").activeSelf);

        Do("click " + Rows + "#0/On/Btnbuy");
        // An empty result means the click ran and was not refused.
        Assert.Equal("", Do("click " + Popup + "btnYes"));
        Assert.True(Player.Find("UI/Pets/Pet1").activeSelf);
        Assert.Equal("입양완료", Text(Rows + "#0/On/Btnbuy/Buy"));

        Restart();
        Do("click UI/Tabs/PetTab");
        Assert.True(Player.Find("UI/Pets/Pet1").activeSelf);
        Assert.Equal("입양완료", Text(Rows + "#0/On/Btnbuy/Buy"));
    }

    [Fact]
    public void EachAdoptedPetAddsItsMoneyEveryCooltimeWithAFloatingText()
    {
        PlayerPrefs.SetInt("HavePet0", 1);
        PlayerPrefs.SetInt("HavePet2", 1);
        Start();
        // HavePet indexes count from 0, and the scene's pet objects from 1: HavePet2 shows Pet3,
        // while Pet2 stays hidden.
        Assert.True(Player.Find("UI/Pets/Pet3").activeSelf);
        Assert.False(Player.Find("UI/Pets/Pet2").activeSelf);

        // Each pet pays 100 every 5 s: nothing at 4.8 s, then 200 from the two pets by 5.1 s, each
        // with its own floating "100".
        Do("wait 4.8");
        Assert.Equal("0", Text("UI/Gold"));
        Do("wait 0.3");
        Assert.Equal("200", Text("UI/Gold"));
        Assert.Equal(2, Player.Find("UI/PopUpEffect").GetComponentsInChildren<Text>().Count(t => t.text == "100"));
    }

    [Fact]
    public void AbsenceRewardPaysPlainlyOrThreeTimesForTenGems()
    {
        PlayerPrefs.SetInt("HavePet0", 1);
        Start();
        // The away time is written after Start, so the restart reads it as the last save.
        AwayFor(TimeSpan.FromMinutes(10));
        Restart();
        Assert.Equal("자리비움 보상", Text(Popup + "Title"));
        // Ten minutes away with one pet pays 600, one gold per second; the six-hour case below
        // pays 21,600 the same way.
        Assert.Equal("600", Text(Popup + "BuyAbility/BuyAbilityText"));
        // With no gems, the gem button is refused.
        Assert.StartsWith("refused", Do("click " + Popup + "btnDia"));
        Do("click " + Popup + "btnYes");
        Assert.Equal("600", Text("UI/Gold"));
        Assert.Equal("600 골드 획득 하였습니다.", Text("UI/AdsRewardMessage"));

        // With 12 gems, the gem option costs 10 (12 - 10 = 2) and pays three times: 1,800, on top
        // of the earlier 600, gives 2,400, and the popup closes.
        PlayerPrefs.SetInt("Dia", 12);
        AwayFor(TimeSpan.FromMinutes(10));
        Restart();
        Assert.False(Player.Find(Popup + "btnDiasbled").activeSelf);
        Do("click " + Popup + "btnDia");
        Assert.Equal("2,400", Text("UI/Gold"));
        Assert.Equal("2", Text("UI/Dia"));
        Assert.Equal("1,800 골드 획득 하였습니다.", Text("UI/AdsRewardMessage"));
        Assert.Null(Player.Find(Popup + "Title"));
    }

    [Fact]
    public void AbsenceRewardNeedsAMinuteAwayAndStopsAtSixHours()
    {
        PlayerPrefs.SetInt("HavePet0", 1);
        Start();
        // Fifty seconds is under a minute away, so no popup appears.
        AwayFor(TimeSpan.FromSeconds(50));
        Restart();
        Assert.Null(Player.Find(Popup + "Title"));

        // Nine hours away is capped at six: 6 × 3,600 s at one gold per second gives 21,600.
        AwayFor(TimeSpan.FromHours(9));
        Restart();
        Assert.Equal("21,600", Text(Popup + "BuyAbility/BuyAbilityText"));
    }
}
