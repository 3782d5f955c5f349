/*
 * The system jobs: the exit popup on Back, the analytics session on background and foreground
 * with the events the game sends, the Tapjoy offerwall and the Tapjoy currency turned into gems.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

public class SystemTests : GameTest
{
    /// <summary>
    /// Counts the log lines equal to `line` exactly, so each assert also catches an event sent
    /// twice.
    /// </summary>
    int Logged(string line) { return Player.Log.Count(l => l == line); }

    [Fact]
    public void BackOpensTheExitPopupWhoseRunButtonClosesIt()
    {
        Start();

        // Escape opens the exit popup, whose yes button is labelled run and whose no button is
        // labelled quit.
        Do("key escape");
        Assert.Equal("종료", Text("UI/popUp(Clone)/Title"));
        Assert.Equal("게임을 종료하시겠습니까?", Text("UI/popUp(Clone)/Desc"));
        Assert.Equal("실행", Text("UI/popUp(Clone)/btnYes/BtnYesText"));
        Assert.Equal("종료", Text("UI/popUp(Clone)/btnNo/BtnNoText"));

        // The run button closes the popup and play goes on: a tap is accepted, and Player.Quit
        // stays false.
        Do("click UI/popUp(Clone)/btnYes");
        Assert.Null(Player.Find("UI/popUp(Clone)"));
        Assert.Equal(string.Empty, Do("click UI/TouchArea"));
        Assert.False(Player.Quit);
    }

    [Fact]
    public void ExitPopupQuitButtonQuitsAndStoresTheSaveTime()
    {
        Start();
        Do("key escape");
        // sysString is set a day back first, so a fresh value afterwards can only come from the
        // save that btnNo makes.
        SetPref("sysString", DateTime.Now.AddDays(-1).ToBinary().ToString());

        Do("click UI/popUp(Clone)/btnNo");

        Assert.True(Player.Quit);
        DateTime saved = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("sysString")));
        Assert.True((DateTime.Now - saved).TotalMinutes < 1);
    }

    [Fact]
    public void PauseAndResumeEndAndStartTheAnalyticsSession()
    {
        Start();
        // Start logs the plugin's init and the first-time event once each.
        Assert.Equal(1, Logged("Igaworks: InitPlugin"));
        Assert.Equal(1, Logged("Igaworks: Adbrix firstTimeExperience LoadGame"));

        // Pause ends the session without starting one, and only resume starts it again.
        Do("pause");
        Assert.Equal(1, Logged("Igaworks: endSession"));
        Assert.Equal(0, Logged("Igaworks: startSession"));
        Do("resume");
        Assert.Equal(1, Logged("Igaworks: startSession"));
    }

    [Fact]
    public void TabsCatalogueOfferwallAndMilestoneUpgradesSendAnalyticsEvents()
    {
        // The 400 gold pays for both upgrades of dish 0 below.
        SetPref("strGold", "400");
        Start();

        // Each tab, the catalogue and the offerwall send their retention event exactly once.
        foreach (string tab in new[] { "CharacterTab", "PetTab", "AvatarTab", "ShopTab" }) Do("click UI/Tabs/" + tab);
        Do("click UI/CatalogueButton");
        Do("click UI/Catalogue/CataloguePanel/Close");
        Do("click UI/OfferwallButton");
        foreach (string name in new[] { "MenuCharacter", "MenuPet", "MenuAvatar", "MenuShop", "Catalogue", "Tapjoy" })
        {
            Assert.Equal(1, Logged("Igaworks: Adbrix retention " + name));
        }

        // Upgrading dish 0 is a milestone; dish 1 is not.
        Do("click UI/Tabs/MenuTab");
        // Two upgrades take dish 0 to level 2, yet only one UpgradeFood event is logged, and it
        // names Id=0.
        for (int level = 0; level < 2; level++)
        {
            Do("wait 0.1");
            Do("click UI/UIManager/Menu/Content/#0/On/BtnUpgrade");
            Assert.Equal(string.Empty, Do("click UI/popUp(Clone)/btnYes"));
        }
        Assert.Equal("잡곡밥", Text("UI/Hp"));
        Assert.Equal(1, Player.Log.Count(l => l.StartsWith("Igaworks: Adbrix retention UpgradeFood_Id=")));
        Assert.Equal(1, Logged("Igaworks: Adbrix retention UpgradeFood_Id=0"));
    }

    [Fact]
    public void OfferwallButtonRequestsThenShowsThePlacementOnceTheSceneHandedOver()
    {
        Start();
        Assert.Equal(1, Logged("Tapjoy: scene loaded Main"));
        Assert.Equal(1, Logged("Tapjoy: connected"));

        // The click only requests the placement; showing it is logged after the 0.2 s wait, and
        // its dismissal once.
        Do("click UI/OfferwallButton");
        Assert.Equal(1, Logged("Tapjoy: requesting Offerwall"));
        Do("wait 0.2");
        Assert.Equal(1, Logged("Tapjoy: showing Offerwall"));
        Assert.Equal(1, Logged("Tapjoy: Offerwall dismissed"));
    }

    [Fact]
    public void TapjoyBalanceBecomesGemsOnATabClickAndEvery300Seconds()
    {
        // Half-second frames let the 310 seconds of waits below run in 620 frames instead of
        // 6,200.
        Player.FixedDeltaTime = 0.5f;
        Start();
        try
        {
            // A tab click turns all 7 into gems and leaves the balance at 0. The second tab click
            // then has nothing to spend, so "spent 7" is logged once.
            TapjoyUnity.Tapjoy.balance = 7;
            Do("click UI/Tabs/PetTab");
            Assert.Equal("7", Text("UI/Dia"));
            Assert.Equal(0, TapjoyUnity.Tapjoy.balance);
            Do("click UI/Tabs/MenuTab");
            Assert.Equal("7", Text("UI/Dia"));
            Assert.Equal(1, Logged("Tapjoy: spent 7"));

            // The balance is untouched at 290 s and spent by 310 s, so the 300-second timer fires
            // between them.
            TapjoyUnity.Tapjoy.balance = 5;
            Do("wait 290");
            Assert.Equal(5, TapjoyUnity.Tapjoy.balance);
            Do("wait 20");
            Assert.Equal(0, TapjoyUnity.Tapjoy.balance);
            Assert.Equal(1, Logged("Tapjoy: spent 5"));
        }
        finally
        {
            // The balance is static, so it is reset for the tests that follow.
            TapjoyUnity.Tapjoy.balance = 0;
        }
    }
}
