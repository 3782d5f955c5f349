/*
 * Eating through the main scene: taps, auto-eat, criticals, dish deaths and their pay, the full
 * and half images, and fever. The avatar is 먹보 (attack 10, critical 5, fever 5 s); a side dish is
 * bought by saving its level, as the menu would.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class EatingTests : GameTest
{
    // Saved as the game saves a dish's HP, with the time of the save.
    static void SaveHp(int dish, int hp)
    {
        PlayerPrefs.SetInt("FoodHp" + dish, hp);
        SetPref("sysString", System.DateTime.Now.ToBinary().ToString());
    }

    static void BuyKimchi(int hp)
    {
        PlayerPrefs.SetInt("FoonIndex1", 1);
        PlayerPrefs.SetInt("FoodSubMenu", 1);
        SaveHp(1, hp);
    }

    static double Bar(string path) { return System.Math.Round(Player.Find(path).GetComponent<Slider>().value, 1); }

    static string Picture(string path) { return Player.Find(path).GetComponent<Image>().material.mainTexture.name; }

    static string[] Floating() { return Player.Find("UI/PopUpEffect").GetComponentsInChildren<Text>().Select(t => t.text).ToArray(); }

    [Fact]
    public void TapEatsMainAndSideDishesAndACriticalUsesThePassiveAndDoubles()
    {
        PlayerPrefs.SetInt("Passive0", 1);
        PlayerPrefs.SetInt("Passive1", 2);
        BuyKimchi(0);
        Start();

        // Seed 16 draws 9, then 51: critical only with the passive's +4 (5 + 4 = 9).
        UnityEngine.Random.InitState(16);
        Do("click UI/TouchArea");
        Assert.Equal(70d, Bar("UI/hpBar"));
        Assert.Equal(30, GameManager.instance.SidemenuHp[0]);
        Assert.Contains("Critical", Floating());

        Do("click UI/TouchArea");
        Assert.Equal(55d, Bar("UI/hpBar"));
        Assert.Equal(15, GameManager.instance.SidemenuHp[0]);
    }

    [Fact]
    public void WithoutTapsTouchBehaviourEatsOnceEveryAutoEatSeconds()
    {
        Start();
        GameManager.instance.CriticalRate = 0;
        Do("click UI/TouchArea");

        Do("wait 0.9");
        Assert.Equal(90d, Bar("UI/hpBar"));
        Do("wait 0.2");
        Assert.Equal(80d, Bar("UI/hpBar"));
        Assert.Equal("AutoEat", Player.Find("UI/PlayerBehaviour/Avatar").GetComponent<Animator>().triggers.Last());
        Do("wait 1.1");
        Assert.Equal(70d, Bar("UI/hpBar"));
    }

    [Fact]
    public void MainDishDeathPaysItsMoneyAndTheSideDishesSavesAndRefills()
    {
        SaveHp(0, 20);
        BuyKimchi(10);
        Start();
        GameManager.instance.CriticalRate = 0;

        // A side dish dies: refilled, its 10 gold waits for the main dish.
        Do("click UI/TouchArea");
        Assert.Equal(60, GameManager.instance.SidemenuHp[0]);
        Assert.Equal("0", Text("UI/Gold"));

        // Seed 11 draws 47, then 4.5: below the dish's 10% gem chance.
        UnityEngine.Random.InitState(11);
        Do("click UI/TouchArea");
        Assert.Equal("60", Text("UI/Gold"));
        Assert.Equal("1", Text("UI/Dia"));
        Assert.Contains("60", Floating());
        Assert.NotNull(Player.Find("UI/PopUpEffect/DiaDrop(Clone)"));
        Assert.Equal("Die", GameManager.instance.dieAnim.triggers.Last());
        Assert.Equal(100d, Bar("UI/hpBar"));

        // Seed 0 draws 72, then 81.7: no gem; the side dish's gold was paid once.
        GameDataManager.Getinstance().SaveFoodHp(0, 10);
        UnityEngine.Random.InitState(0);
        Do("click UI/TouchArea");
        Assert.Equal("110", Text("UI/Gold"));
        Assert.Equal("1", Text("UI/Dia"));
        Assert.Equal(100d, Bar("UI/hpBar"));

        Restart();
        Assert.Equal("110", Text("UI/Gold"));
    }

    [Fact]
    public void DishesShowTheirHalfImageBelowHalfHpAndTheFullOneAfterARefill()
    {
        SaveHp(0, 60);
        BuyKimchi(40);
        Start();
        GameManager.instance.CriticalRate = 0;

        Do("click UI/TouchArea");
        Assert.Equal("Food/Main/main_0", Picture("UI/Food"));
        Assert.Equal("Food/Side/side_1_1", Picture("UI/Sides/Side0"));
        Do("click UI/TouchArea");
        Assert.Equal("Food/Main/main_0_half", Picture("UI/Food"));
        Assert.Equal("Food/Side/side_1_1_half", Picture("UI/Sides/Side0"));

        for (int i = 0; i < 4; i++) Do("click UI/TouchArea");
        Assert.Equal("Food/Main/main_0", Picture("UI/Food"));
        Assert.Equal("Food/Side/side_1_1", Picture("UI/Sides/Side0"));
    }

    [Fact]
    public void FeverStartsAfterMaxFeverCountEatsAndEndsAfterTheFeverTime()
    {
        PlayerPrefs.SetInt("Passive2", 2);
        Start();
        GameManager game = GameManager.instance;
        game.CriticalRate = 0;
        Animator avatar = Player.Find("UI/PlayerBehaviour/Avatar").GetComponent<Animator>();
        AudioSource background = audioController.instance.audioSources[(int)sGameSoundType.background];
        AudioSource foreground = audioController.instance.audioSources[(int)sGameSoundType.foreground];

        for (int i = 1; i < game.MaxFeverCount; i++) Do("click UI/TouchArea");
        Assert.False(game.FeverAnim.GetBool("Fever"));
        Do("click UI/TouchArea");
        Assert.True(game.FeverAnim.GetBool("Fever"));
        Assert.True(avatar.GetBool("Fever"));
        Assert.Equal("Sound/fever_0", foreground.clip.name);
        Assert.True(foreground.isPlaying);
        Assert.Equal(1.2f, background.pitch);

        // Every hit is critical while the gauge drains over 5 + 1 seconds.
        Do("click UI/TouchArea");
        Assert.Equal(80d, Bar("UI/hpBar"));
        Do("wait 5.5");
        Assert.True(game.FeverAnim.GetBool("Fever"));
        Assert.InRange(Bar("UI/FeverGaege"), 1, 20);

        // A tap keeps auto-eat away from the end.
        Do("click UI/TouchArea");
        Do("wait 0.6");
        Assert.False(game.FeverAnim.GetBool("Fever"));
        Assert.False(avatar.GetBool("Fever"));
        Assert.Equal(0, Bar("UI/FeverGaege"));
        Do("click UI/TouchArea");
        Assert.Equal(0.5, Bar("UI/FeverGaege"));
        Do("wait 0.3");
        Assert.Equal(1f, background.pitch);
    }
}
