/*
 * Avatars: the avatar list, buying and changing the equipped avatar (saved, with its abilities)
 * and the chat bubble, played through the main scene.
 */
using UnityEngine;
using UnityStandIn;
using Xunit;

public class AvatarTests : GameTest
{
    const string Rows = "UI/UIManager/Avatar/Content/";

    // What show prints for the equipped avatar's body under PlayerBehaviour.
    string Body() { return Do("show UI/PlayerBehaviour").Split('\n')[1]; }

    [Fact]
    public void ListShowsChangeForOwnedAvatarsAndCoveredBuyForUnaffordable()
    {
        PlayerPrefs.SetInt("Dia", 30);
        Start();
        Do("click UI/Tabs/AvatarTab");

        Assert.Equal("먹보", Text(Rows + "#0/On/Name"));
        Assert.Equal("탭당 섭취량 10, 크리티컬 5%, 각성 5초", Text(Rows + "#0/On/Desc"));
        Assert.False(Shown(Rows + "#0/On/Btnbuy"));
        Assert.Equal("사용중", Text(Rows + "#0/On/BtnChange/Change"));

        // 30 gems reach the cost of 30 but not of 100.
        Assert.Equal("30", Text(Rows + "#1/On/Btnbuy/BuyCost"));
        Assert.False(Shown(Rows + "#1/On/btnDisabled") || Shown(Rows + "#1/On/BtnChange"));
        Assert.Equal("100", Text(Rows + "#2/On/Btnbuy/BuyCost"));
        Assert.Equal("refused: " + Rows + "#2/On/Btnbuy is covered by btnDisabled\n", Do("click " + Rows + "#2/On/Btnbuy"));
    }

    [Fact]
    public void BuyingSpendsTheGemsAndEquipsTheAvatarWithItsAbilities()
    {
        PlayerPrefs.SetInt("Dia", 30);
        Start();
        Do("click UI/Tabs/AvatarTab");

        Do("click " + Rows + "#1/On/Btnbuy");
        Assert.Equal("영입 신청서", Text("UI/popUp(Clone)/Title"));
        Assert.Equal("대식가", Text("UI/popUp(Clone)/Name"));
        Do("click UI/popUp(Clone)/btnYes");
        Assert.Equal("0", Text("UI/Dia"));
        Assert.Equal(1, Player.Find("UI/PlayerBehaviour").transform.childCount);
        Assert.EndsWith("Image Icon/Avatar/avatar_1", Body());
        Assert.Equal("사용중", Text(Rows + "#1/On/BtnChange/Change"));
        Assert.Equal("교체", Text(Rows + "#0/On/BtnChange/Change"));

        // Spending the last gems is saved too.
        Restart();
        Assert.Equal("0", Text("UI/Dia"));
        Assert.EndsWith("Image Icon/Avatar/avatar_1", Body());

        // Attack 15 a tap (no critical), critical 7%, and at fever its sound for 6 seconds.
        UnityEngine.Random.InitState(3);
        Do("click UI/TouchArea");
        Assert.Equal(85f, GameManager.instance.hpBar.value);
        Assert.Equal(7, GameManager.instance.CriticalRate);
        GameManager.instance.MaxFeverCount = 2; // the tap above was the first
        Do("click UI/TouchArea");
        Assert.Equal("Sound/fever_1", audioController.instance.audioSources[(int)sGameSoundType.foreground].clip.name);
        Do("wait 5.8");
        Assert.True(GameManager.instance.isFever);
        Do("wait 0.4");
        Assert.False(GameManager.instance.isFever);
    }

    [Fact]
    public void ChangingEquipsAnOwnedAvatarWithoutSpending()
    {
        PlayerPrefs.SetInt("Avatar2", 1);
        PlayerPrefs.SetInt("Dia", 5);
        Start();
        Do("click UI/Tabs/AvatarTab");
        Assert.False(Shown(Rows + "#2/On/Btnbuy"));
        Assert.Equal("교체", Text(Rows + "#2/On/BtnChange/Change"));

        Do("click " + Rows + "#2/On/BtnChange");
        Assert.Equal("5", Text("UI/Dia"));
        Assert.EndsWith("Image Icon/Avatar/avatar_2", Body());
        Assert.Equal(20, GameManager.instance.BasicDamage);
        Assert.Equal("사용중", Text(Rows + "#2/On/BtnChange/Change"));
        Assert.Equal("교체", Text(Rows + "#0/On/BtnChange/Change"));

        Restart();
        Assert.EndsWith("Image Icon/Avatar/avatar_2", Body());
    }

    [Fact]
    public void ChatBubbleShowsALineOfTheEquippedAvatarOrStaysHidden()
    {
        PlayerPrefs.SetInt("Avatar1", 1);
        PlayerPrefs.SetInt("SelectAvatar", 1);
        Start();

        // A tap just before the bubble's turn keeps the auto tap from drawing a number in between.
        Do("wait 7.5");
        Do("click UI/TouchArea");
        Assert.False(Shown("UI/Chat"));
        UnityEngine.Random.InitState(5); // picks line 3
        Do("wait 0.6");
        Assert.Equal("배가 안 불러\n더 먹자", Text("UI/Chat/ChatText"));
        Assert.True(Shown("UI/Chat"));
        Do("wait 2");
        Assert.False(Shown("UI/Chat"));

        Do("wait 7.5");
        Do("click UI/TouchArea");
        UnityEngine.Random.InitState(0); // picks line 6, which avatar 1 hasn't
        Do("wait 0.6");
        Assert.False(Shown("UI/Chat"));
    }
}
