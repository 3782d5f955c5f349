/*
 * The start: the main scene it builds shows the first screen filled from the tables, a restart
 * brings back the saved progress, and the Global and SideMenu tables load by their keys.
 */
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstStartShowsNoMoneyTheFullMainDishAndTheMenuRows()
    {
        // With no saved prefs, the first start has zero gold and gems, and dish 0 at level 0 with
        // a full bar and the full image.
        Start();

        Assert.Equal("0", Text("UI/Gold"));
        Assert.Equal("0", Text("UI/Dia"));
        Assert.Equal("흰쌀밥", Text("UI/Hp"));
        Assert.Equal(100f, Player.Find("UI/hpBar").GetComponent<Slider>().value);
        Assert.Equal("Food/Main/main_0", Player.Find("UI/Food").GetComponent<Image>().material.mainTexture.name);

        // All ten dish rows are built, and the first, second and last take their names from the
        // table.
        Assert.Equal(10, Player.Find("UI/UIManager/Menu/Content").transform.childCount);
        Assert.Equal("흰쌀밥", Text("UI/UIManager/Menu/Content/#0/On/Name"));
        Assert.Equal("LV 0 > 1", Text("UI/UIManager/Menu/Content/#0/On/BtnUpgrade/Upgrade"));
        Assert.Equal("김치", Text("UI/UIManager/Menu/Content/#1/On/Name"));
        Assert.Equal("생선구이", Text("UI/UIManager/Menu/Content/#9/On/Name"));
    }

    [Fact]
    public void RestartRestoresTheSavedGoldAndDishLevel()
    {
        // No gems: spending gold must be saved all the same.
        SetPref("strGold", "150");
        Start();
        // An empty result from each click means neither was refused. The upgrade leaves 150 - 100
        // = 50 gold and dish 0 at level 1 with its new name.
        Assert.Equal(string.Empty, Do("click UI/UIManager/Menu/Content/#0/On/BtnUpgrade"));
        Assert.Equal(string.Empty, Do("click UI/popUp(Clone)/btnYes"));
        Assert.Equal("50", Text("UI/Gold"));
        Assert.Equal("현미밥", Text("UI/Hp"));

        Restart();

        // After the restart, the 50 gold, the level and its dish name all come back from
        // PlayerPrefs.
        Assert.Equal("50", Text("UI/Gold"));
        Assert.Equal("0", Text("UI/Dia"));
        Assert.Equal("현미밥", Text("UI/Hp"));
        Assert.Equal("LV 1 > 2", Text("UI/UIManager/Menu/Content/#0/On/BtnUpgrade/Upgrade"));
    }

    [Fact]
    public void GlobalsTableGivesTheFourConstantsKeysAndZeroForAnUnknownOne()
    {
        // The manager is made and loaded on its own, without Start, so the table is read outside
        // any scene.
        GlobalsDataManager globals = new GlobalsDataManager();
        globals.LoadDataFile();

        Assert.Equal(10f, globals.GetGlobalsInfo(Constants.Global_Basic_Damage));
        Assert.Equal(5f, globals.GetGlobalsInfo(Constants.Global_Fever_Time));
        Assert.Equal(200f, globals.GetGlobalsInfo(Constants.Global_Fever_Count));
        Assert.Equal(5f, globals.GetGlobalsInfo(Constants.Global_Basic_Critical_Pro));
        // A key that is not in the table gives 0 rather than throwing.
        Assert.Equal(0f, globals.GetGlobalsInfo("Basic_Unknown"));
    }

    [Fact]
    public void SideMenuTableGivesARowByIdAndNullForAnUnknownId()
    {
        SideDataManager sides = new SideDataManager();
        sides.LoadDataFile();

        SideInfo egg = sides.GetSideinfo(2);
        Assert.Equal("계란말이", egg.name);
        Assert.Equal(100, egg.cost);
        Assert.Equal("Food/Icon/side_2_1", egg.path);
        // Side ids start at 1: id 0 gives null, while the table holds 3 rows.
        Assert.Null(sides.GetSideinfo(0));
        Assert.Equal(3, sides.GetSideInfoSize());
    }
}
