/*
 * The food menu: the dish list with its covers, buying and upgrading dishes (saved), and the
 * food catalogue, played through the main scene.
 */
using UnityEngine;
using UnityStandIn;
using Xunit;

/// <summary>
/// Each test seeds PlayerPrefs before Start, so the rows, gold and table are built from saved
/// values. FoonIndexN is set as dish N's level, which its row then shows: no value reads LV 0 &gt;
/// 1, and level 1 reads LV 1 &gt; 2.
/// </summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Both paths are prefixes that the asserts extend: a row is addressed as Rows + "#index/...",
    /// and the popup's parts as Pop + "/name".
    /// </summary>
    const string Rows = "UI/UIManager/Menu/Content/", Pop = "UI/popUp(Clone)";

    // The first line that show prints: the object's name and what a person sees of it.
    string Seen(string path) { return Do("show " + path).Split('\n')[0]; }

    /// <summary>
    /// With 100 gold and dish 1 at level 2, the rows differ. Dish 0 shows MAX, dish 1's 400 upgrade
    /// is covered, dish 2's 100 buy is open, and dish 3 is locked.
    /// </summary>
    [Fact]
    public void ListShowsEachDishWithItsCoversAndMax()
    {
        SetPref("strGold", "100");
        // Level 4 is where dish 0's upgrade button reads MAX, as asserted below.
        PlayerPrefs.SetInt("FoonIndex0", 4);
        // Dish 1 at level 2 both shows its upgrade row and meets row #2's unlock condition.
        PlayerPrefs.SetInt("FoonIndex1", 2);
        PlayerPrefs.SetInt("FoodSubMenu", 1);
        Start();

        Assert.Equal(10, Player.Find("UI/UIManager/Menu/Content").transform.childCount);
        Assert.Equal("MAX", Text(Rows + "#0/On/BtnUpgrade/Upgrade"));

        Assert.Equal("맛있는 김치", Text(Rows + "#1/On/Name"));
        Assert.Equal("사망 시 골드 20", Text(Rows + "#1/On/Desc"));
        Assert.Equal("20", Text(Rows + "#1/On/AddMoney"));
        Assert.Equal("400", Text(Rows + "#1/On/BtnUpgrade/UpgradeCost"));
        // The click is refused, not run, because btnDisabled sits over the button: 400 is more
        // than the 100 gold.
        Assert.Equal("refused: " + Rows + "#1/On/BtnUpgrade is covered by btnDisabled\n", Do("click " + Rows + "#1/On/BtnUpgrade"));

        // Unlocked by 김치 LV 2 and paid for by the 100 gold: nothing covers its buy button.
        Assert.Equal("100", Text(Rows + "#2/On/Btnbuy/BuyCost"));
        // Three separate covers are checked, since any one of them over the row would block the
        // buy.
        Assert.False(Shown(Rows + "#2/On/btnDisabled") || Shown(Rows + "#2/ListDisabled") || Shown(Rows + "#2/Unlock"));

        // Row #3 waits on dish 2's level, and dish 2 is not bought, so its whole row stays
        // covered.
        Assert.True(Shown(Rows + "#3/ListDisabled"));
        Assert.Equal("계란말이 LV 2 달성 시 해금", Text(Rows + "#3/Unlock"));
    }

    /// <summary>
    /// With 50 gold and dish 0 at level 1, dish 1's buy popup is first cancelled, then accepted.
    /// The gold falling to 0 shows the buy costs exactly 50.
    /// </summary>
    [Fact]
    public void BuyingASideDishSpendsAllTheGoldPutsItOnTheTableAndIsSaved()
    {
        SetPref("strGold", "50");
        PlayerPrefs.SetInt("FoonIndex0", 1);
        Start();

        Do("click " + Rows + "#1/On/Btnbuy");
        Assert.Equal("Title  Text \"음식 구매\"", Seen(Pop + "/Title"));
        Assert.Equal("Img  Image Food/Side/side_1_1", Seen(Pop + "/Img"));
        Assert.Equal("김치 10", Text(Pop + "/Name") + " " + Text(Pop + "/BuyAbility/BuyAbilityText"));
        // btnNo must close the popup and leave the gold and the table untouched.
        Do("click " + Pop + "/btnNo");
        Assert.Null(Player.Find(Pop));
        Assert.Equal("50", Text("UI/Gold"));
        Assert.False(Shown("UI/Sides/Side0"));

        Do("click " + Rows + "#1/On/Btnbuy");
        Do("click " + Pop + "/btnYes");
        Assert.Equal("0", Text("UI/Gold"));
        // After paying, the side dish appears in slot Side0 with 60 HP, and its row turns from a
        // buy button into an upgrade at level 1.
        Assert.Equal("Side0  Image Food/Side/side_1_1", Seen("UI/Sides/Side0"));
        Assert.Equal(60, GameManager.instance.SidemenuHp[0]);
        Assert.Equal("LV 1 > 2", Text(Rows + "#1/On/BtnUpgrade/Upgrade"));

        // Spending the last gold (with no gems) is saved too.
        Restart();
        // The restart shows that Side0 and the upgrade button came back from PlayerPrefs along
        // with the gold.
        Assert.Equal("0", Text("UI/Gold"));
        Assert.True(Shown("UI/Sides/Side0"));
        Assert.True(Shown(Rows + "#1/On/BtnUpgrade"));
    }

    [Fact]
    public void APopupGivenByItsTextsBuysTheDishOfItsIndex()
    {
        SetPref("strGold", "50");
        PlayerPrefs.SetInt("FoonIndex0", 1);
        Start();

        // The popup is built straight from its texts, image path and index 1, with no menu click.
        // btnYes still buys dish 1, so the purchase follows the index passed here.
        PopUpController.CreatingPopup("음식 구매", "", "김치", "", "Food/Side/side_1_1", 1, PopUpController.PopUpType.Menu_buy);
        Do("click " + Pop + "/btnYes");
        Assert.Equal("0", Text("UI/Gold"));
        Assert.True(Shown("UI/Sides/Side0"));
    }

    [Fact]
    public void UpgradingRaisesTheLevelLoadsTheDishAndPaysTheReward()
    {
        PlayerPrefs.SetInt("FoonIndex1", 1);
        PlayerPrefs.SetInt("FoodSubMenu", 1);
        Start();
        Assert.True(Shown(Rows + "#0/On/btnDisabled"));
        // The loop taps until the gold reaches 100. It stops at 40 taps, so a game that never pays
        // fails the asserts below instead of hanging.
        for (int i = 0; i < 40 && GameDataManager.Getinstance().GetGold() < 100; i++) Do("click UI/TouchArea");
        Do("click UI/TouchArea");
        Assert.False(Shown(Rows + "#0/On/btnDisabled"));
        // The exact gold depends on the taps, so it is read here and the upgrade must take exactly
        // 100 from it.
        ulong gold = GameDataManager.Getinstance().GetGold();

        Do("click " + Rows + "#0/On/BtnUpgrade");
        Assert.Equal("음식 Up", Text(Pop + "/Title"));
        Assert.Equal("50", Text(Pop + "/UpgradeAbility/UpgradeBeforeText"));
        Assert.Equal("80", Text(Pop + "/UpgradeAbility/UpgradeAfterText"));
        Do("click " + Pop + "/btnYes");
        Assert.Equal(gold - 100, GameDataManager.Getinstance().GetGold());
        // The upgrade replaces the main dish: a new name, a full HP bar at 100 and the main_1
        // image.
        Assert.Equal("현미밥", Text("UI/Hp"));
        Assert.Equal("hpBar  Slider 100", Seen("UI/hpBar"));
        Assert.Equal("Food  Image Food/Main/main_1", Seen("UI/Food"));
        Assert.Equal("LV 1 > 2", Text(Rows + "#0/On/BtnUpgrade/Upgrade"));
        // Dish 0's upgrade shows no reward message, unlike dish 1's below.
        Assert.False(Shown("UI/AdsRewardMessage"));

        // The gold is added to the data directly, so SetMoney and UIUpdate are called before the
        // click that needs it.
        GameDataManager.Getinstance().AddMoney(GameDataManager.e_MoneyType.Gold, 150);
        GameManager.instance.SetMoney();
        UIManager.instance.UIUpdate();
        // The gems are read first, so the +3 reward is checked whatever the count was.
        int dia = GameDataManager.Getinstance().GetDia();
        Do("wait 0.1");
        Do("click " + Rows + "#1/On/BtnUpgrade");
        Do("click " + Pop + "/btnYes");
        // Upgrading dish 1 to level 2 swaps Side0 to the side_1_2 image and pays 3 gems with a
        // message.
        Assert.StartsWith("Side0  Image Food/Side/side_1_2", Seen("UI/Sides/Side0"));
        Assert.Equal(dia + 3, GameDataManager.Getinstance().GetDia());
        Assert.Equal("도감 보상 : 다이아 3개 획득", Text("UI/AdsRewardMessage"));
    }

    [Fact]
    public void CatalogueShowsOwnedDishesPerTabAndEmptiesOnClose()
    {
        // Row is the first row of the catalogue's list; its slots are named Slot0, Slot1 and so
        // on.
        const string Panel = "UI/Catalogue/CataloguePanel/", Row = Panel + "ScrollView/Content/#0/";
        PlayerPrefs.SetInt("FoonIndex0", 1);
        PlayerPrefs.SetInt("FoonIndex1", 1);
        PlayerPrefs.SetInt("FoodSubMenu", 1);
        Start();

        Do("click UI/CatalogueButton");
        Assert.True(Shown(Panel + "Tabs/Tab0/On"));
        // On the main tab, slot 1 shows the owned main_1 icon, slot 2 is still unknown, and slot 4
        // holds the reward image.
        Assert.Equal("Img  Image Food/Icon/main_1", Seen(Row + "Slot1/Img"));
        Assert.Equal("Img  Image UI_Img/catalogue/unknown", Seen(Row + "Slot2/Img"));
        Assert.Equal("Img  Image UI_Img/catalogue/reward", Seen(Row + "Slot4/Img"));
        // An unknown slot opens no popup.
        Do("click " + Row + "Slot2");
        Assert.Null(Player.Find(Pop));

        Do("click " + Panel + "Tabs/Tab1");
        Assert.False(Shown(Panel + "Tabs/Tab0/On"));
        Assert.True(Shown(Panel + "Tabs/Tab1/On"));
        Assert.Equal("Img  Image Food/Icon/side_1_1", Seen(Row + "Slot0/Img"));

        // An owned slot opens a popup with only an exit button, no yes or no.
        Do("click " + Row + "Slot0");
        Assert.Equal("도감", Text(Pop + "/Title"));
        Assert.True(Shown(Pop + "/btnExit"));
        Assert.False(Shown(Pop + "/btnYes") || Shown(Pop + "/btnNo"));
        Do("click " + Pop + "/btnExit");
        Assert.Null(Player.Find(Pop));

        // Closing hides the panel and also removes its rows, leaving Content with no children.
        Do("click " + Panel + "Close");
        Assert.False(Shown("UI/Catalogue/CataloguePanel"));
        Assert.Equal(0, Player.Find(Panel + "ScrollView/Content").transform.childCount);
    }
}
