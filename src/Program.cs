/*
 * The start: builds the main scene as Unity would load it (its objects, the project's components,
 * the fields the scripts use and the listeners its buttons hold), then hands over to the player,
 * which reads a person's commands from standard input (see stubs/Player.cs).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TapjoyUnity.Internal;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandIn;

public static class Program
{
    /// <summary>
    /// LoadScene has to run first: it builds the scene, wakes its objects and runs two frames, and
    /// only then does Run start reading commands, blocking until quit or the end of the input.
    /// </summary>
    public static void Main(string[] args)
    {
        // The button labels are Korean text, and show prints them, so the console output has to be
        // UTF-8 to keep them intact.
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Player.LoadScene("Main", BuildMainScene);
        Player.Run(Console.In, Console.Out);
    }

    static GameObject Obj(string name, Transform parent, bool active = true)
    {
        // Every object gets a RectTransform, as a UI element does; a null parent makes it a scene
        // root, which Player paths start from.
        GameObject obj = new GameObject(name, typeof(RectTransform));
        obj.transform.SetParent(parent, false);
        obj.SetActive(active);
        return obj;
    }

    static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        // The name given is the new object's name, which is what Player.Find matches in a path.
        return Obj(name, parent, active).AddComponent<T>();
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    // A raycast target only where it covers what is drawn before it.
    static Image Picture(string name, Transform parent, string sprite, bool cover = false, bool active = true)
    {
        Image image = Add<Image>(name, parent, active);
        image.sprite = Resources.Load<Sprite>(sprite);
        image.raycastTarget = cover;
        return image;
    }

    static Button Tap(string name, Transform parent, string label, UnityAction onClick)
    {
        // The caption is a child named Label, so a button's text is at its path plus /Label.
        Button button = Add<Button>(name, parent);
        Label("Label", button.transform, label);
        button.onClick.AddListener(onClick);
        return button;
    }

    // A tab button with its On image, lit by the tab's owner.
    static Button Tab(string name, Transform parent, string label, UnityAction onClick)
    {
        Button button = Tap(name, parent, label, onClick);
        // The On image has no sprite and no raycast target, and it comes after Label, so it is the
        // button's second child.
        Picture("On", button.transform, null);
        return button;
    }

    static Slider Gauge(string name, Transform parent)
    {
        Slider slider = Add<Slider>(name, parent);
        // The minimum stays at the Slider default of 0, which gives a 0 to 100 range.
        slider.maxValue = 100f;
        return slider;
    }

    static Sprite[] Sprites(IEnumerable<string> paths)
    {
        return paths.Select(p => Resources.Load<Sprite>(p)).ToArray();
    }

    static T List<T>(string name, Transform parent, IEnumerable<string> icons) where T : MonoBehaviour
    {
        // The list is made inactive, so it stays hidden until its tab shows it; the Content child
        // is created active under it.
        T list = Add<T>(name, parent, false);
        RectTransform content = (RectTransform)Obj("Content", list.transform).transform;
        // Reflection sets the fields by name: T must have a public instance field named content
        // (and images, when icons are given), or GetField returns null and SetValue throws.
        typeof(T).GetField("content").SetValue(list, content);
        // The catalogue passes null here, so its images field is left as it is.
        if (icons != null) typeof(T).GetField("images").SetValue(list, Sprites(icons));
        return list;
    }

    /// <summary>
    /// Child order is part of the behaviour: Player.Click refuses a button when a later active
    /// sibling, of it or of any of its ancestors, is an Image with raycastTarget on. This is why
    /// the loading cover is added near the end of UI.
    /// </summary>
    public static void BuildMainScene()
    {
        // The food table is read once and used both for the menu icons and for the catalogue
        // lines.
        FoodData[] foods = Resources.Load<Food>("Table/Food").dataArray;
        GameManager game = Add<GameManager>("GameManager", null);
        Add<GameDataManager>("GameDataManager", null);
        audioController audio = Add<audioController>("audioController", null);
        // Only the background source plays on awake, so the music starts when the scene wakes,
        // while the other two channels wait for a play call.
        for (int i = 0; i < audio.audioSources.Length; i++)
        {
            audio.audioSources[i] = audio.gameObject.AddComponent<AudioSource>();
            audio.audioSources[i].playOnAwake = i == (int)sGameSoundType.background;
        }
        audio.audioSources[(int)sGameSoundType.background].clip = Resources.Load<AudioClip>("Sound/BGM");
        audio.audioSources[(int)sGameSoundType.background].loop = true;
        Add<UnityAdsManager>("UnityAdsManager", null);
        Add<TapjoyUnityInit>("Tapjoy", null).gameObject.AddComponent<TapjoyManager>();
        Add<IgaworksManager>("IgaworksManager", null);

        Transform ui = Obj("UI", null).transform;
        TouchBehaviour touch = Add<TouchBehaviour>("TouchArea", ui);
        // TouchArea is UI's first child, so a later active cover, such as loading, keeps its taps
        // from reaching TouchScreen.
        touch.gameObject.AddComponent<Button>().onClick.AddListener(touch.TouchScreen);
        game.FoodImg = Picture("Food", ui, null);
        Transform sides = Obj("Sides", ui).transform;
        game.SideImg = Enumerable.Range(0, Constants.MaxSideFoodCount).Select(i => Picture("Side" + i, sides, null)).ToArray();
        game.Hp = Label("Hp", ui);
        game.hpBar = Gauge("hpBar", ui);
        game.Gold = Label("Gold", ui);
        game.Dia = Label("Dia", ui);
        game.FeverGaege = Gauge("FeverGaege", ui);
        game.FeverAnim = Add<Animator>("FeverAnim", ui);
        game.dieAnim = Add<Animator>("dieAnim", ui);
        game.PlayerBehaviour = Obj("PlayerBehaviour", ui);
        game.CriticalPoint = Obj("CriticalPoint", ui);
        Transform pets = Obj("Pets", ui).transform;
        PetData[] petRows = Resources.Load<Pet>("Table/Pet").dataArray;
        // Pets are named from 1 (Pet1, Pet2, …) and start inactive. With 3 table rows and a
        // MaxPetCount of 5, Pet4 and Pet5 get a null sprite path. game.Pets must already hold at
        // least MaxPetCount entries.
        for (int i = 0; i < Constants.MaxPetCount; i++)
        {
            Image pet = Picture("Pet" + (i + 1), pets, i < petRows.Length ? petRows[i].Res : null, false, false);
            game.Pets[i] = pet.gameObject.AddComponent<Animator>();
        }
        Transform buffs = Obj("Buffs", ui).transform;
        // Index 0 is damage and index 1 is auto, the same order as Dmg and Auto in
        // e_AdsRewardType.
        game.Buffs = new[] { Picture("DamageBuff", buffs, "UI_Img/buff/damage", false, false), Picture("AutoBuff", buffs, "UI_Img/buff/auto", false, false) };
        game.Chat = Obj("Chat", ui, false);
        game.ChatText = Label("ChatText", game.Chat.transform);
        game.AdsRewardMessage = Label("AdsRewardMessage", ui);
        game.AdsRewardMessage.gameObject.SetActive(false);

        UIManager manager = Add<UIManager>("UIManager", ui);
        Transform tabs = Obj("Tabs", ui).transform;
        // Each tab passes its own position in TabButton, from 0 to 4, and plays the click sound
        // after the tab has changed.
        manager.TabButton = new[]
        {
            Tab("MenuTab", tabs, "메뉴", () => { manager.MenuTabClick(0); manager.SoundPlay(); }),
            Tab("CharacterTab", tabs, "캐릭터", () => { manager.CharacterTabOnClick(1); manager.SoundPlay(); }),
            Tab("PetTab", tabs, "펫", () => { manager.PetTabOnClick(2); manager.SoundPlay(); }),
            Tab("AvatarTab", tabs, "아바타", () => { manager.AvatarTapClick(3); manager.SoundPlay(); }),
            Tab("ShopTab", tabs, "상점", () => { manager.AdvertisingTapClick(4); manager.SoundPlay(); }),
        };
        // There is one icon per distinct food Type, taken from that type's first row. GroupBy
        // keeps the order of first appearance, so rows of types 0, 0, 1 give the type 0 icon and
        // then the type 1 icon.
        SidemenuScrollView menuList = List<SidemenuScrollView>("Menu", manager.transform, foods.GroupBy(f => f.Type).Select(g => g.First().CatalogueIcon));
        manager.Menu = menuList.gameObject.AddComponent<MenuBehaviour>();
        manager.Menu.SideMenu = menuList;
        manager.CharacterTab = Add<CharacterTabBehaviour>("Character", manager.transform, false);
        manager.CharacterTab.CharacterButton = new CharacterButtonLink[Constants.MaxPassiveCount];
        for (int i = 0; i < Constants.MaxPassiveCount; i++)
        {
            // The loop variable is copied because each lambda would otherwise capture the same i
            // and, when clicked, see MaxPassiveCount.
            int row = i;
            CharacterButtonLink link = Add<CharacterButtonLink>("Row" + i, manager.CharacterTab.transform);
            link.strName = Label("Name", link.transform);
            link.strDesc = Label("Desc", link.transform);
            link.lv = Label("Lv", link.transform);
            link.Ability = Label("Ability", link.transform);
            link.btn = Tap("Btn", link.transform, "강화", () => game.UpgradeCharacter(row));
            // The cost label is a child of the button, so the price shows on the button itself.
            link.cost = Label("Cost", link.btn.transform);
            // This cover comes after Btn and has raycastTarget on, so whenever it is active, Click
            // refuses that row's upgrade button.
            link.btnDisabiled = Picture("btnDisabled", link.transform, null, true).gameObject;
            manager.CharacterTab.CharacterButton[i] = link;
        }
        PetScrollView petList = List<PetScrollView>("Pet", manager.transform, petRows.Select(p => p.IconRes));
        manager.Pet = petList.gameObject.AddComponent<PetBehaviour>();
        manager.Pet.Pet = petList;
        AvatarScrollView avatarList = List<AvatarScrollView>("Avatar", manager.transform, Resources.Load<Avatar>("Table/Avatar").dataArray.Select(a => a.Iconpath));
        manager.Avatar = avatarList.gameObject.AddComponent<AvatarBehaviour>();
        manager.Avatar.AvatarMenu = avatarList;
        // There is one ad icon per distinct Type, in order of first appearance, loaded from
        // Icon/ad_icon/ad_ followed by the type.
        AdvertisingScrollView adList = List<AdvertisingScrollView>("Advertising", manager.transform,
            Resources.Load<Advertising>("Table/Advertising").dataArray.Select(a => a.Type).Distinct().Select(t => "Icon/ad_icon/ad_" + t));
        manager.Advertising = adList.gameObject.AddComponent<AdvertisingBehaviour>();
        manager.Advertising.AdvertisingMenu = adList;

        Tap("OfferwallButton", ui, "무료 보석", game.CallTapjoy);
        // The variable is declared before the button so the lambda captures it; it is assigned on
        // the next lines, before any click can run.
        Catalogue catalogue = null;
        Tap("CatalogueButton", ui, "도감", () => catalogue.UIVisible(true));
        catalogue = Add<Catalogue>("Catalogue", ui);
        catalogue.CatalogueUI = Picture("CataloguePanel", catalogue.transform, null, true, false).gameObject;
        Transform catalogueTabs = Obj("Tabs", catalogue.CatalogueUI.transform).transform;
        // There is one tab per food type: tab 0 is labelled for the main dish, and tabs 1 and up
        // are numbered side dishes. Each lambda captures its own Select index.
        catalogue.TabButton = Enumerable.Range(0, Constants.MaxFoodCount)
            .Select(i => Tab("Tab" + i, catalogueTabs, i == 0 ? "밥" : "반찬 " + i, () => catalogue.CatalogueFoodChange(i))).ToArray();
        CatalogueScrollView pages = List<CatalogueScrollView>("ScrollView", catalogue.CatalogueUI.transform, null);
        pages.Reward = Resources.Load<Sprite>("UI_Img/catalogue/reward");
        pages.unknown = Resources.Load<Sprite>("UI_Img/catalogue/unknown");
        // lines[t] holds the icons of type t foods, ordered by UpgradeLevel. Food takes type 0 and
        // Side0 to Side8 take types 1 to 9, so MaxFoodCount below 10 makes lines[9] throw.
        Sprite[][] lines = Enumerable.Range(0, Constants.MaxFoodCount)
            .Select(t => Sprites(foods.Where(f => f.Type == t).OrderBy(f => f.UpgradeLevel).Select(f => f.CatalogueIcon))).ToArray();
        pages.Food = lines[0];
        pages.Side0 = lines[1];
        pages.Side1 = lines[2];
        pages.Side2 = lines[3];
        pages.Side3 = lines[4];
        pages.Side4 = lines[5];
        pages.Side5 = lines[6];
        pages.Side6 = lines[7];
        pages.Side7 = lines[8];
        pages.Side8 = lines[9];
        // List created the scroll view inactive; it is switched back on here, and the inactive
        // panel above it still keeps it hidden.
        pages.gameObject.SetActive(true);
        catalogue.CatalogScrollView = pages;
        // Close is added after ScrollView, so it is the panel's last child.
        Tap("Close", catalogue.CatalogueUI.transform, "닫기", () => catalogue.UIVisible(false));

        // The loading cover is inactive at first. Once active, its raycast target blocks clicks on
        // every button in the earlier children of UI.
        game.loading = Picture("loading", ui, null, true, false).gameObject;
        game.loadingimg = Add<RawImage>("loadingimg", game.loading.transform);
        game.loadingimg.texture = Resources.Load<Texture>("UI_Img/loading");
        Obj("PopUpEffect", ui);
    }
}
