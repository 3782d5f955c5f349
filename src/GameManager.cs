/*
 * Runs the core loop of an idle eating game as one scene-wide instance: taps call Eat, which
 * damages the main food and every side dish, fills a fever meter and pays gold when the main food
 * is emptied. Start copies saved progress from GameDataManager into local tables (food, passive
 * skills, pets, avatar) in a fixed order, because later steps read FoodsData and
 * GoldEarnedSecForPet. Update drives the timers for fever, pet income, chat bubbles, the loading
 * spinner and a periodic currency poll. Purchases and upgrades work in pairs: one method plays a
 * sound and opens a confirmation popup, and a Complete method spends currency, saves the change
 * and refreshes tables and UI. Ad rewards and diamond-bought skills share one switch that grants
 * gold, diamonds or timed buffs run by self-restarting coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System;
using TapjoyUnity;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before this object wakes and after it
    /// is destroyed.
    /// </summary>
    public static GameManager instance = null;
    public GameObject PlayerBehaviour;
    public Animator FeverAnim;
    public Animator dieAnim;
    public Text Gold;
    public Text Dia;
    public Text Hp;
    public Slider hpBar;
    /// <summary>
    /// Gold cost of the next main food level, filled by NextFoodCostSet and set to 0 by
    /// ScrollUpdate once it becomes affordable, so the menu refresh fires only once per cost.
    /// </summary>
    private ulong NextMoney;
    public Image FoodImg;
    public Image[] SideImg;
    public Slider FeverGaege;
    /// <summary>
    /// Taps counted toward fever while not in fever; reaching MaxFeverCount starts fever, and
    /// Update resets it to 0 when fever ends.
    /// </summary>
    int CurFeverCount;
    public bool isFever;
    public bool isSkill;
    public int isSkill_Index;
    public GameObject Chat;
    public Text ChatText;
    private bool isChatActive;
    /// <summary>
    /// Seconds since the chat bubble last changed state; Update reuses it for both the shown and
    /// the hidden phase.
    /// </summary>
    private float ChatTime;
    /// <summary>
    /// Seconds elapsed in the current fever, compared in Update against BasicFeverTime plus the
    /// fever skill bonus.
    /// </summary>
    private float FeverTime;
    /// <summary>
    /// Gold owed by emptied side dishes; it is held here and credited to the saved balance,
    /// together with the main food's money, only in die, then reset to 0.
    /// </summary>
    private ulong Getgold;
    /// <summary>
    /// Sum over owned pets of money / cooltime in integer division, set by SetPetInfo; pets paying
    /// 50 every 5 s and 60 every 3 s give 10 + 20 = 30. Only the absence reward reads it.
    /// </summary>
    private int GoldEarnedSecForPet;
    public Image[] Buffs;
    public Text AdsRewardMessage;
    public bool isloading { get; set; }
    public RawImage loadingimg;
    public GameObject loading;
    /// <summary>
    /// Seconds the loading overlay has been visible; Update hides it after 5 s.
    /// </summary>
    private float loadingTime;

    public GameObject CriticalPoint;

    /// <summary>
    /// Seconds since the last currency balance request; Update polls every 300 s.
    /// </summary>
    private float TapjoyRewardTime;

    private bool isDamageBuff;    
    /// <summary>
    /// Remaining buff ticks; DamageBuff subtracts 1 about once per second.
    /// </summary>
    private float DamageBuffLifeTime;
    /// <summary>
    /// Multiplier applied to the final damage in Eat while isDamageBuff is set, taken from the
    /// advertising entry's reward value.
    /// </summary>
    private float DamageBuffRate;

    private bool isAutoEat;
    /// <summary>
    /// Remaining AutoEat batches; each batch is 10 eats and uses up 1.
    /// </summary>
    private float AutoEatLifeTime;

    /// <summary>
    /// Current HP of each side slot, saved to GameDataManager food slot i + 1 on every SideMenuEat;
    /// slots with no side dish are decremented and saved too.
    /// </summary>
    public int[] SidemenuHp = new int[Constants.MaxSideFoodCount];
    /// <summary>
    /// Cost of the next purchase or level for each side slot; 0 means nothing to offer (top level
    /// reached, or not yet priced) and ScrollUpdate skips it.
    /// </summary>
    private ulong[] SidemenuNextMoney = new ulong[Constants.MaxSideFoodCount];

    /// <summary>
    /// Element 0 is the main food's full image and element 1 the image shown below half HP.
    /// </summary>
    private Texture[] FoodTexture = new Texture[2];
    /// <summary>
    /// Two textures per side slot: index 2i for full and 2i + 1 for under half HP, so side slot 1
    /// uses 2 and 3.
    /// </summary>
    private Texture[] SideTexture = new Texture[Constants.MaxSideFoodCount * 2];
    /// <summary>
    /// Advertising entry id of the ad last started by AdvertisingView, read back in
    /// AdsViewFinished.
    /// </summary>
    private int CurViewIndex;

    /// <summary>
    /// Gold owed for time away, computed in AbsenscrRewardChack and set to 0 once paid.
    /// </summary>
    private int AbsensceReward;

#region    // Character Data

    /// <summary>
    /// Defaults only; SetAvatar overwrites damage, fever time and critical rate with the selected
    /// avatar's values during Start.
    /// </summary>
    public int BasicDamage = 30;
    public float BasicFeverTime = 5f;
    public int MaxFeverCount = 200;
    public int CriticalRate = 5;

#endregion

#region    // Food Data
    /// <summary>
    /// Slot 0 is the main food and slots 1 to MaxSideFoodCount are side dishes; a null entry is an
    /// unowned side slot. Ids follow slot * 1000 + level, so id % 1000 is the level.
    /// </summary>
    private FoodInfo[] FoodsData = new FoodInfo[Constants.MaxFoodCount];
#endregion

#region
    /// <summary>
    /// Indexed by e_SkillType; each entry's id is (slot + 1) * 1000 + level.
    /// </summary>
    private SkillInfo[] SkillData = new SkillInfo[Constants.MaxPassiveCount];
#endregion

    /// <summary>
    /// Slot k holds pet id k + 1 when owned and stays null otherwise.
    /// </summary>
    private PetInfo[] PetData = new PetInfo[Constants.MaxPetCount];
    /// <summary>
    /// Seconds since each pet's last payout; kept at 0 for empty slots so a newly bought pet starts
    /// its timer from zero.
    /// </summary>
    private float[] PetCoolTime = new float[Constants.MaxPetCount];

    public Animator[] Pets = new Animator[Constants.MaxPetCount];

    /// <summary>
    /// Element 0 is the avatar's attack sound path and element 1 its fever sound path, both filled
    /// in SetAvatar.
    /// </summary>
    string[] CharacterSound = new string[2];

    bool issoundplay;

    private void Awake()
    {
        // Assigned in Awake so the reference exists before any Start method in the scene runs.
        instance = this;

        // Keeps the display on while the game is left idle.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.SetResolution(720, 1280, true);
        // Set screen resolution.
    }
    

    private void OnDestroy()
    {
        instance = null;
    }

    //게임 처음 시작할때 모니터 정보를 불러온다(이미지,사운드,지불정보 등등)
    private void Start()
    {
        // Reports the analytics event LoadGame before any setup runs.
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("LoadGame");

#region Init
        // Must run first, because every Set method below reads Global's data managers.
        Global.Create();        
        FloatingTextController.Initialize();
        FloatingMoneyController.Initialize();
        PopUpController.Initialize();
        DieEffectController.Initialize();
#endregion

        // Order matters: SetFoodInfo fills FoodsData before the HP bar, cost and side HP steps
        // read it, and SetPetInfo fills GoldEarnedSecForPet before AbsenscrRewardChack uses it.
        SetMoney();
        SetCharacterInfo();
        SetFoodInfo();
        SetPetInfo();
        SetAvatar();
        SetFoodHpBar();
        NextFoodCostSet();
        SetSideHp();
        FoodCondition();
        // With CurFeverCount still 0 this only empties the gauge.
        SetFeverGaege();

        AbsenscrRewardChack();
    }

#region

    //자리 비울때 보상을 계산한다
    public void AbsenscrRewardChack()
    {
        // Parses the quit time that OnApplicationQuit stored as a DateTime.ToBinary value.
        long temp = Convert.ToInt64(PlayerPrefs.GetString("sysString"));
        //Convert string to DateTime.
        DateTime oldDate = DateTime.FromBinary(temp);
        // use the Current system time.
        DateTime newDate = DateTime.Now;
            // find the difference between two dates.
        TimeSpan difference = newDate.Subtract(oldDate);

        // Away time in seconds: 21600 once more than 6 whole hours have passed, otherwise whole
        // hours plus the minutes component with seconds dropped, so 2 h 30 min gives 9000.
        int LimitedTime = 0;
        if((int)difference.TotalHours > 6)
        {
            LimitedTime = 21600;
        }
        else
        {
            LimitedTime = (int)difference.TotalHours * 3600 + difference.Minutes * 60;
        }


        // Pays the pet rate divided by 20 per second away, in integer division: a rate of 30 gives
        // 1 per second, so 9000 s yield 9000 gold, while a rate under 20 yields 0 and no popup.
        AbsensceReward = GoldEarnedSecForPet / 20 * LimitedTime;
        if(AbsensceReward > 0)
        {
            PopUpController.CreatingPopup(0, PopUpController.PopUpType.Absensce, (GoldEarnedSecForPet / 20) * LimitedTime, 0);
        }
    }

    IEnumerator GetTime()
    {
        yield return null;

        string Url = "http://www.naver.com";
        UnityWebRequest webRequest = new UnityWebRequest(Url);
        yield return webRequest.Send();

        //convert
        DateTime serverTime = Convert.ToDateTime(webRequest.GetResponseHeader("Date"));
        Debug.Log("TIME:" + serverTime.ToString());

        long lastTicks = long.Parse(PlayerPrefs.GetString("lastTicks", "0"));

        Debug.Log("Time : " + lastTicks.ToString());

        double tt = (serverTime - new DateTime(lastTicks)).TotalSeconds;
        Debug.Log("ABCD : " + tt);
    }

    //게임 닫을때 게임 종료 시간 계산
    void OnApplicationQuit()
    {
        // Saved as the DateTime.ToBinary value that AbsenscrRewardChack parses on the next start.
        PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
        print("Saving this date to prefs: " + System.DateTime.Now);
    }

#endregion

#region Set

    //현재 화폐정보를 업데이트
    public void SetMoney()
    {
        // Both balances are shown with digit grouping, e.g. 1234567 becomes 1,234,567 where the
        // culture groups with commas.
        Gold.text = string.Format("{0:#,##0}", GameDataManager.Getinstance().GetGold());
        Dia.text = string.Format("{0:#,##0}", GameDataManager.Getinstance().GetDia());
    }

    //저장된 캐릭터 정보로 캐릭터 생성
    private void SetAvatar()
    {
        // The search includes inactive children, so any earlier avatar named Avatar is destroyed,
        // skipping this manager's own transform, before the new model is built.
        Transform[] childObjects = PlayerBehaviour.GetComponentsInChildren<Transform>(true);

        if (childObjects != null)
        {
            for (int i = 0; i < childObjects.Length; i++)
            {
                if (childObjects[i] != transform) // own object
                {
                    if (childObjects[i].name == "Avatar")
                    {
                        Destroy(childObjects[i].gameObject);
                    }
                }
            }
        }

        int AvatarIndex = GameDataManager.Getinstance().GetSelectAvatar();

        AvatarInfo info = Global.m_AvatarDataManager.GetAvatarinfo(AvatarIndex);
        //LoadAvatar new gameObject
        GameObject Avatar = Resources.Load(info.resource) as GameObject;
        GameObject obj = Instantiate(Avatar);

        obj.name = "Avatar";
        // Passing false keeps the prefab's local position, rotation and scale under the player
        // object.
        obj.transform.SetParent(PlayerBehaviour.transform, false);
         
        // Avatar stats replace the character defaults; Eat and Update add the passive skill
        // bonuses on top of them.
        this.BasicDamage = info.attack;
        this.BasicFeverTime = info.fevertime;
        this.CriticalRate = (int)info.critical;
        
        this.CharacterSound[0] = info.attacksoundPath;
        this.CharacterSound[1] = info.FeversoundPath;
    }

#region //펫 셋팅
    //저장된 펫정보를 불러옴
    private void SetPetInfo()
    {
        // One entry per pet id, where 1 or more means owned; entry i - 1 belongs to pet id i.
        int[] AvatarCode = GameDataManager.Getinstance().GetHavePetList();
        
        // Reset before summing so calling this again after a purchase does not double count.
        GoldEarnedSecForPet = 0;

        int curindex = 0;

        for(int i = 1; i <= Constants.MaxPetCount; i++)
        {
            if(AvatarCode[i - 1] >= 1)
            {
                this.PetData[curindex] = Global.m_PetDataManager.GetPetinfo(i);
                Pets[curindex].gameObject.SetActive(true);
                
                // Whole gold per second for this pet, e.g. 50 gold every 5 s gives 10; a pet whose
                // money is below its cooltime adds 0.
                int value = this.PetData[curindex].money / this.PetData[curindex].cooltime;

                GoldEarnedSecForPet += value;
            }
            
            // Advances for every id, owned or not, so slot curindex always matches pet id i - 1.
            curindex++;
        }
    }

#endregion

#region //캐릭터 성장도 셋팅
    //저장된 캐릭터 성장도 정보를 불러옴
    private void SetCharacterInfo()
    {
        int[] Pasive = GameDataManager.Getinstance().GetPassiveIndex();

        for(int i = 0; i < Constants.MaxPassiveCount; i++)
        {
            // Builds the skill id from slot and saved level, e.g. slot 0 at level 3 gives 1003.
            int index = (i + 1) * 1000 + Pasive[i];

            SkillData[i] = Global.m_SkillDataManager.GetSkillinfo(index);       
        }
    }
#endregion

#region //식사메뉴 셋팅
    //저장된 정보로 식사메뉴를 셋팅
    private void SetFoodInfo()
    {
        int[] FoodMenu = GameDataManager.Getinstance().GetFoodIndex();

        for(int i=0; i<Constants.MaxFoodCount; i++)
        {
            // Set Character Menu Data
            int index = (i * 1000) + FoodMenu[i];
            // Looks up id slot * 1000 + saved level, e.g. side slot 2 at level 7 gives 2007; a
            // null result leaves that side slot treated as unowned by later code.
            FoodsData[i] = Global.m_FoodDataManager.GetFoodinfo(index);

            if (i == 0)
            {
                // Set Texture
                FoodTexture[0] = Resources.Load(FoodsData[0].res) as Texture;
                FoodTexture[1] = Resources.Load(FoodsData[0].halfres) as Texture;
            }
            else
            {
                // Side slot i is side index i - 1, so its textures go to 2(i - 1) and 2(i - 1) +
                // 1.
                int SidemenuIndex = i - 1;
                if (FoodsData[i] != null)
                {
                    int SidemenuTexFoodnum = SidemenuIndex * 2;
                    int SidemenuTexHalfnum = SidemenuTexFoodnum + 1;
                    
                    SideTexture[SidemenuTexFoodnum] = Resources.Load(FoodsData[i].res) as Texture;
                    SideTexture[SidemenuTexHalfnum] = Resources.Load(FoodsData[i].halfres) as Texture;
                }

            }
        }
    }

    public void SetFoodHpBar()
    {
        int curMainFoodHp = GameDataManager.Getinstance().GetFoodHpforIndex(0);
        int MainFoodMaxHp = FoodsData[0].maxhp;
        // A stored HP at or below 0 is replaced by max HP and saved back; Eat and
        // CompleteUpgradeFood rely on this reset to refill the main food.
        if (curMainFoodHp <= 0)
        {
            curMainFoodHp = MainFoodMaxHp; // Set Floor 1 of MaxHp
            GameDataManager.Getinstance().SaveFoodHp(0, MainFoodMaxHp);
        }
        Hp.text = FoodsData[0].name;
        // The bar runs 0 to 100, e.g. 300 of 1200 HP gives 25, which FoodCondition then reads to
        // pick the half image.
        hpBar.value = ((float)curMainFoodHp / (float)MainFoodMaxHp) * 100;

        FoodCondition();
    }

    //밥을 구입하기 위한 비용를 셋팅
    public void NextFoodCostSet()
    {
        // The next level's cost comes from id + 1; when that entry is missing NextMoney keeps its
        // previous value.
        FoodInfo nextMainFood = Global.m_FoodDataManager.GetFoodinfo(FoodsData[0].id + 1);
        if (nextMainFood != null)
        {
            NextMoney = nextMainFood.upgradecost;
        }

        // Only slots 0 through the saved side-menu count are priced; a count of 1 prices slots 0
        // and 1 and returns at i = 2, leaving later entries unchanged.
        int curindex = GameDataManager.Getinstance().GetFoodSubmenu();

        for (int i = 0; i < Constants.MaxSideFoodCount; i++)
        {
            if (curindex < i)
            {
                return;
            }
            if(FoodsData[i + 1] == null)
            {
                // An unowned slot is priced at its level-1 entry, (i + 1) * 1000 + 1.
                int index = (i + 1) * 1000 + 1;
                FoodInfo info = Global.m_FoodDataManager.GetFoodinfo(index);
                if(info != null)
                {
                    SidemenuNextMoney[i] = info.upgradecost;
                }
            }
            else
            {
                int nextFood = FoodsData[i + 1].id + 1;
                FoodInfo sideMenuNextFood = Global.m_FoodDataManager.GetFoodinfo(nextFood);
                if(sideMenuNextFood != null)
                {
                    SidemenuNextMoney[i] = sideMenuNextFood.upgradecost;
                }
                else
                {
                    // 0 marks a side dish at its top level, which ScrollUpdate skips.
                    SidemenuNextMoney[i] = 0;
                }
            }
        }
    }

    // Side Menu Food HP바 업데이트
    public void SetSideHp()
    {
        for (int i = 0; i < Constants.MaxSideFoodCount; i++)
        {
            // Unowned slots are skipped, so their SidemenuHp values stay as they are.
            if (FoodsData[i + 1] == null)
            {
                continue;
            }

            int curSidemenuHp = GameDataManager.Getinstance().GetFoodHpforIndex(i + 1);
            int SidemenuMaxHp = FoodsData[i + 1].maxhp;
            if (curSidemenuHp <= 0)
            {
                curSidemenuHp = SidemenuMaxHp;  // Set Floor 1 of MaxHp
                GameDataManager.Getinstance().SaveFoodHp(i + 1, SidemenuMaxHp);
            }

            SidemenuHp[i] = curSidemenuHp;
        }

        // Runs after the HP values are set, since SideCondition reads SidemenuHp to choose
        // textures.
        SideCondition();
    }

    public void SetFeverGaege()
    {
        // Fills from 0 to 100 as taps accumulate, e.g. 150 of 200 gives 75.
        FeverGaege.value = ((float)CurFeverCount / (float)MaxFeverCount) * 100f;
        // Starts fever once the count reaches the maximum; Update then drains the gauge and ends
        // fever.
        if(CurFeverCount >= MaxFeverCount)
        {
            isFever = true;
            FeverAnim.SetBool("Fever", true);
            // Mirrors the flag into TouchBehaviour's own field; Update clears both together.
            TouchBehaviour.instance.isFever = true;
            Animator char_anim = PlayerBehaviour.GetComponentInChildren<Animator>();
            if (char_anim != null)
            {
                char_anim.SetBool("Fever", true);
            }
               
            // Plays the avatar's fever sound on the foreground channel and raises the background
            // pitch; Update calls the pitch fade-out and foreground unpause when fever ends.
            audioController.instance.playAudio(CharacterSound[1], true, 1f, "foreground");

            audioController.instance.backgroundAudioPitch(1.2f);

        }
    }
#endregion
    #endregion

#region Food
    //밥 
    public void Eat()
    {
        // Taps during fever do not add to the count, so the gauge drains without refilling.
        if (!isFever)
        {
            CurFeverCount++;
            SetFeverGaege();
        }        
        
        int curFoodHP = GameDataManager.Getinstance().GetFoodHpforIndex(0);

        // Critical chance in percent and base damage each add the matching passive skill's
        // addDamage to the avatar value.
        int Criticalvalue = CriticalRate + (int)SkillData[(int)e_SkillType.critical].addDamage;
        int Damagevalue = BasicDamage + (int)SkillData[(int)e_SkillType.attack].addDamage;

        bool iscritical = false;

        // The int overload of Random.Range excludes its upper bound, so the roll is 1 to 99;
        // during fever every hit is critical and doubles damage.
        if(UnityEngine.Random.Range(1, 100) <= Criticalvalue || isFever)
        {
            Damagevalue = Damagevalue * 2;
            iscritical = true;
            FloatingTextController.CreatingFloatingPetText("Critical", CriticalPoint.gameObject.transform, true);
        }

        // The buff multiplies after the critical doubling and truncates to int: 40 base, critical
        // 80, rate 5 gives 400.
        if (isDamageBuff)
        {
            float Damage = (float)Damagevalue * DamageBuffRate;
            Damagevalue = (int)Damage;
        }

        curFoodHP -= Damagevalue;

        audioController.instance.EffectSoundPlay("eat", 0.8f, 1f, false);
        audioController.instance.EffectSoundPlay("eat_2", 1f, 1f, false);

        // The possibly negative HP is saved first; SetFoodHpBar then finds it at or below 0 and
        // refills it to max before die runs.
        GameDataManager.Getinstance().SaveFoodHp(0, curFoodHP);
        this.SetFoodHpBar();
        // Side dishes take the same final damage as the main food.
        this.SideMenuEat(Damagevalue); // Side Menu Eat

        // Uses the local value from before the refill to decide that the food was emptied.
        if (curFoodHP <= 0)
        {
            // 밥이 죽었을 경우에
            die();
        }
    }

    // Side Menu Eaaaaat!*/
    private void SideMenuEat(int _iDamage)
    {
        // Every slot is decremented and saved, owned or not; SideMenudie returns early for empty
        // slots.
        for (int i = 0; i < Constants.MaxSideFoodCount; i++)
        {
            SidemenuHp[i] -= _iDamage;
            GameDataManager.Getinstance().SaveFoodHp(i + 1, SidemenuHp[i]);
            if (SidemenuHp[i] <= 0)
            {
                this.SideMenudie(i);
            }
        }
        SideCondition();
    }

    // Side Menu의 반찬이 죽었을 때
    private void SideMenudie(int _SideIndex)
    {
        ulong curmoney = GameDataManager.Getinstance().GetGold();
        int money = 0;
        if (FoodsData[_SideIndex + 1] == null)
        {
            return;
        }
        // Side dish gold only goes into Getgold here; the saved balance changes when the main food
        // dies.
        money += FoodsData[_SideIndex + 1].money;

        this.Getgold += (ulong)money;
        this.SetMoney();
        // Refills the local HP to max; the saved copy is updated on the next SideMenuEat.
        this.SidemenuHp[_SideIndex] = FoodsData[_SideIndex+1].maxhp;
        
    }

    public void die()
    {
        dieAnim.SetTrigger("Die");

        int money = 0;
        money += FoodsData[0].money;

        // Adds the main food's money to gold already owed by side dishes and credits the whole sum
        // at once.
        this.Getgold += (ulong)money;

        GameDataManager.Getinstance().AddMoney(GameDataManager.e_MoneyType.Gold, this.Getgold);
        
        // A float roll in 0 to 100 against diapercent, so a diapercent of 5 gives about a 5%
        // chance of one diamond.
        float DiamondPercent = UnityEngine.Random.Range(0f, 100f);
        if(DiamondPercent < FoodsData[0].diapercent)
        {
            FloatingMoneyController.CreatingFloatingDia();

            GameDataManager.Getinstance().AddMoney(GameDataManager.e_MoneyType.Dia, 1); //보석 1개 추가
            audioController.instance.playAudio("get_dia", false, 1f, sGameSoundType.oneshot.ToString());
        }
        
        // The first text shows the combined total, the second only the main food's own money.
        FloatingTextController.CreatingFloatingText(this.Getgold.ToString(), false, FoodImg.gameObject.transform);
        FloatingMoneyController.CreatingFloatingMoneyText(money.ToString(), FoodImg.gameObject.transform);
        // Cleared after crediting so side dish gold is not paid twice.
        this.Getgold = 0;
        this.ScrollUpdate();
        // HP was already refilled in storage during Eat, so this only redraws the bar and image.
        this.SetFoodHpBar();
        this.SetMoney();
        audioController.instance.EffectSoundPlay("UI_Get_coin", 1f, 1f, false);
    }

    //최상단 메뉴창을 업데이트한다
    public void ScrollUpdate()
    {
        if (UIManager.instance.GetLastTabclick() == (int)eMenuTabClick.Single) // 메뉴버튼이 눌렸을 경우에만 단일로
        {
            // Each cost that has become affordable is zeroed, so the menu tab is refreshed only
            // when a cost first becomes affordable, until NextFoodCostSet sets costs again.
            ulong curmoney = GameDataManager.Getinstance().GetGold();

            bool isbuy = false;
            if (NextMoney > 0 && NextMoney <= curmoney)
            {
                isbuy = true;
                NextMoney = 0;
            }

            for (int i = 0; i < Constants.MaxSideFoodCount; i++)
            {
                if (SidemenuNextMoney[i] == 0)
                {
                    continue;
                }

                if (SidemenuNextMoney[i] <= curmoney)
                {
                    isbuy = true;
                    SidemenuNextMoney[i] = 0;
                }
            }
            if (isbuy)
            {
                isbuy = false;
                UIManager.instance.MenuTabClick((int)eMenuTabClick.Single);
            }
        }
        else if (UIManager.instance.GetLastTabclick() == (int)eMenuTabClick.Other) // 다른 곳을 보고있을 경우 계속 업데이트
        {
            // 점수 정보 갱신
            UIManager.instance.CharacterTabOnClick((int) eUpgradeTabClick.Cost);
        }
    }

    // 밥&반찬 이미지 상태 갱신
    public void FoodCondition()
    {
        FoodImg.gameObject.SetActive(false);
        FoodImg.gameObject.SetActive(true);
        
        // ---------- Main Menu ------------
        // 1/2보다 많이 살아있을 때
        if (hpBar.value >= 50f)
        {
            // Reads hpBar.value, so SetFoodHpBar must update the bar before this runs; 50 and
            // above shows the full image.
            FoodImg.material.mainTexture = FoodTexture[0];
        }
        else
        {
            // hpbar 50% > main menu dead.
            FoodImg.material.mainTexture = FoodTexture[1];
        }


    }

    // 반찬 이미지 상태 갱신
    public void SideCondition()
    {
        for (int i = 0; i < Constants.MaxSideFoodCount; i++)
        {
            if (FoodsData[i + 1] == null)
            {
                SideImg[i].gameObject.SetActive(false);
            }
            else
            {
                SideImg[i].gameObject.SetActive(false);
                SideImg[i].gameObject.SetActive(true);

                int SidemenuTexFoodnum = i * 2;
                int SidemenuTexHalfnum = SidemenuTexFoodnum + 1;

                // Percent of max HP for this slot, e.g. 200 of 800 gives 25 and selects the half
                // texture at 2i + 1.
                float hp = ((float)SidemenuHp[i] / (float)FoodsData[i + 1].maxhp) * 100f;
                if (hp >= 50f)
                {
                    SideImg[i].material.mainTexture = SideTexture[SidemenuTexFoodnum];
                }
                else
                {
                    SideImg[i].material.mainTexture = SideTexture[SidemenuTexHalfnum];
                }

            }
        }
    }
    #endregion

    #region LifeTime
    void Update()
    {
        if (isFever)
        {
            Animator char_anim = PlayerBehaviour.GetComponentInChildren<Animator>();

            FeverTime += Time.deltaTime;

            // Fever length is BasicFeverTime plus the fever skill's addDamage, e.g. 5 + 2 = 7 s;
            // after 3.5 s the gauge shows 50.
            float fevertotaltime = this.BasicFeverTime + SkillData[(int)e_SkillType.fever].addDamage;
            
            FeverGaege.value = 100f - ((FeverTime / fevertotaltime) * 100f);

            // The counters reset before SetFeverGaege runs, so with a count of 0 it only empties
            // the gauge and does not restart fever.
            if (FeverTime > fevertotaltime)
            {
                isFever = false;
                audioController.instance.backgroundAudioPitchFadeOut();                
                CurFeverCount = 0;
                FeverTime = 0;
                FeverAnim.SetBool("Fever", false);
                TouchBehaviour.instance.isFever = false;
                audioController.instance.unpauseAudioSource("foreground");

                if (char_anim != null)
                {
                    char_anim.SetBool("Fever", false);
                }

                SetFeverGaege();
            }
        }

        // Each pet pays its money straight into the saved gold balance whenever its timer passes
        // cooltime, unlike food gold, which waits for die.
        for(int i = 0; i < PetData.Length; i++)
        {
            PetCoolTime[i] += Time.deltaTime;
            if(PetData[i] != null)
            {
                if(PetCoolTime[i] > PetData[i].cooltime)
                {
                    FloatingTextController.CreatingFloatingPetText(PetData[i].money.ToString(), Pets[i].transform, false);
                    GameDataManager.Getinstance().AddMoney(GameDataManager.e_MoneyType.Gold, (ulong)this.PetData[i].money);
                    PetCoolTime[i] = 0;
                    this.SetMoney();
                    this.ScrollUpdate();
                }
            }
            else
            {
                PetCoolTime[i] = 0;
            }
        }

        // The bubble cycles hidden for 8 s, then shown for 2 s; isChatActive starts false, so the
        // first bubble appears after 8 s.
        if (isChatActive)
        {
            ChatTime += Time.deltaTime;

            if(ChatTime > 2f)
            {
                SetChat(false);
                isChatActive = false;
                ChatTime = 0;
            }
        }
        else
        {
            ChatTime += Time.deltaTime;
            if (ChatTime > 8f)
            {
                //랜덤으로 말풍선에 글을 넣어서 출력시킨다
                SetChat(true);
                isChatActive = true;
                ChatTime = 0;
            }
        }

        // The spinner turns 40 degrees per second about negative z, and the overlay closes itself
        // after 5 s even if no ad callback arrives.
        if (isloading)
        {
            loading.gameObject.SetActive(true);
            loadingimg.gameObject.SetActive(true);
            float Rotspeed = Time.deltaTime * 40f;
            loadingimg.transform.Rotate(0, 0, -Rotspeed);
            loadingTime += Time.deltaTime;

            if(loadingTime > 5f)
            {
                loading.gameObject.SetActive(false);
                isloading = false;
                loadingTime = 0;
            }
        }

        // Asks TapjoyManager for the currency balance every 300 s.
        TapjoyRewardTime += Time.deltaTime;
        if(TapjoyRewardTime > 300f)
        {
            TapjoyManager.Getinstance().GetCurrencyBalance();
            TapjoyRewardTime = 0;
        }

        // On Android the back button arrives as Escape and opens the exit popup.
        if ((Application.platform == RuntimePlatform.Android) && Input.GetKeyDown(KeyCode.Escape))
        {
            PopUpController.CreatingPopup(0, PopUpController.PopUpType.Exit, 0, 0);
        }
    }

    public void AllInit()
    {
        // Clears all saved progress; AdvertisingView calls it before quitting for the Close entry
        // type.
        GameDataManager.Getinstance().AllDataInit();
    }

    #endregion

    #region PopUp Function
    public void UpgradeCharacter(int _index)
    {
        audioController.instance.playAudio("UI_yes", false, 1f, sGameSoundType.oneshot.ToString());

        SkillInfo info = SkillData[_index];
        // The level is id % 1000 and the next skill id is (slot + 1) * 1000 + level + 1, e.g. slot
        // 1 at id 2004 gives 2005.
        int curIndex = info.id % 1000;

        curIndex = curIndex + 1;
        int index = (_index + 1) * 1000 + curIndex;

        SkillInfo NextInfo = Global.m_SkillDataManager.GetSkillinfo(index);

        ulong curmoney = GameDataManager.Getinstance().GetGold();
        // Returns without opening a popup when gold is short; the sound has already played.
        if(curmoney < NextInfo.cost)
        {
            return;
        }

        // Slot 0 opens the attack popup, slot 1 the critical popup and any other slot the fever
        // popup.
        if (_index == 0)
        {
            PopUpController.CreatingPopup(info.id, PopUpController.PopUpType.Character_Attack, _index, 0);
        }
        else if(_index == 1)
        {
            PopUpController.CreatingPopup(info.id, PopUpController.PopUpType.Character_Critical, _index, 0);
        }
        else
        {
            PopUpController.CreatingPopup(info.id, PopUpController.PopUpType.Character_Fever, _index, 0);
        }

        
    }

    public void CompleteUpgradeCharacter(int _index)
    {
        // Recomputes the next skill and repeats the gold check, since the balance can change while
        // the popup is open, for example through pet income in Update.
        SkillInfo info = SkillData[_index];
        int curIndex = info.id % 1000;

        curIndex = curIndex + 1;
        int index = (_index + 1) * 1000 + curIndex;

        SkillInfo NextInfo = Global.m_SkillDataManager.GetSkillinfo(index);

        ulong curmoney = GameDataManager.Getinstance().GetGold();
        if (curmoney < NextInfo.cost)
        {
            return;
        }

        GameDataManager.Getinstance().SubMoney(GameDataManager.e_MoneyType.Gold, NextInfo.cost);

        // Saves the new level before reloading SkillData so the table and storage agree.
        GameDataManager.Getinstance().SetPassive(_index, curIndex);
        
        SkillData[_index] = Global.m_SkillDataManager.GetSkillinfo(index);
        
        this.SetMoney();

        UIManager.instance.CharacterTabOnClick((int)eUpgradeTabClick.Cost); // 스킬 성장도 UI에서. 
    }

    public void UpgradeFood(int _FoodIndex)
    {
        audioController.instance.playAudio("UI_yes", false, 1f, sGameSoundType.oneshot.ToString());

        FoodInfo info = FoodsData[_FoodIndex];

        // An unowned slot only refreshes the menu tab.
        if(info == null)
        {
            UIManager.instance.MenuTabClick((int)eMenuTabClick.Single);

            return;
        }

        int id = info.id + 1;
        FoodInfo nextMainFood = Global.m_FoodDataManager.GetFoodinfo(id);
        // The popup receives the level after upgrading, e.g. id 1049 gives 50.
        int curLevel = info.id % 1000 + 1;
        PopUpController.CreatingPopup(nextMainFood.id, PopUpController.PopUpType.Menu_upgrade, _FoodIndex, curLevel);
    }

    public void CompleteUpgradeFood(int _FoodIndex)
    {
        FoodInfo info = FoodsData[_FoodIndex];
        if (info == null)
        {
            UIManager.instance.MenuTabClick((int)eMenuTabClick.Single);
            return;
        }

        // Milestone ids send an analytics retention event named after the current id before the
        // upgrade is applied.
        switch (info.id)
        {
            case 0:
            case 10:
            case 50:
            case 99:
            case 1001:
            case 1050:
            case 2001:
            case 2020:
            case 2050:
            case 3001:
            case 3020:
            case 3050:
            case 4001:
            case 4050:
            case 5001:
            case 5050:
            case 6001:
            case 6050:
            case 7001:
            case 7050:
            case 8001:
            case 8050:
            case 9001:
            case 9050:
                {
                    string eventname = string.Format("UpgradeFood_Id={0}", info.id);
                    Debug.Log(eventname);
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention(eventname);
                }
                break;
        }

        int index = info.upgradeLv;

        int NextId = info.id + 1;
        FoodInfo nextInfo = Global.m_FoodDataManager.GetFoodinfo(NextId);
        // Charges the next entry's upgradecost, then saves its level for this slot.
        GameDataManager.Getinstance().SubMoney(GameDataManager.e_MoneyType.Gold, nextInfo.upgradecost);

        GameDataManager.Getinstance().SetFood(_FoodIndex, nextInfo.upgradeLv);

        FoodsData[_FoodIndex] = nextInfo;

        // 업그레이드 보상
        if (nextInfo.reward > 0)
        {
            // A nonzero reward on the new level grants diamonds and shows the message for 3 s
            // through AdsRewardText.
            GameDataManager.Getinstance().AddMoney(GameDataManager.e_MoneyType.Dia, (ulong)nextInfo.reward);

            string message = string.Format("도감 보상 : 다이아 {0:#,##0}개 획득", nextInfo.reward);
            AdsRewardMessage.gameObject.SetActive(true);
            AdsRewardMessage.text = message;
            StartCoroutine("AdsRewardText");
            audioController.instance.EffectSoundPlay("UI_Get_coin", 1f, 1f, false);
        }

        if(_FoodIndex == 0)
        {
            FoodTexture[0] = Resources.Load(FoodsData[0].res) as Texture;
            FoodTexture[1] = Resources.Load(FoodsData[0].halfres) as Texture;

            // Saving 0 makes SetFoodHpBar refill the main food to the new level's max HP; an
            // upgraded side dish keeps its stored HP.
            GameDataManager.Getinstance().SaveFoodHp(0, 0);
            this.SetFoodHpBar();
            this.NextFoodCostSet();
        }
        else if (_FoodIndex > 0 && FoodsData[_FoodIndex] != null)
        {
            // Replaces only this slot's texture pair at 2(slot - 1) and 2(slot - 1) + 1.
            int SidemenuTexFoodnum = (_FoodIndex - 1) * 2;
            int SidemenuTexHalfnum = SidemenuTexFoodnum + 1;
            SideTexture[SidemenuTexFoodnum] = Resources.Load(FoodsData[_FoodIndex].res) as Texture;
            SideTexture[SidemenuTexHalfnum] = Resources.Load(FoodsData[_FoodIndex].halfres) as Texture;
            
            this.SetSideHp();
            this.NextFoodCostSet();
        }
        this.SetMoney();
        
        UIManager.instance.MenuTabClick((int)eMenuTabClick.Single);

    }

    public void BuyFood(int _FoodIndex)
    {
        audioController.instance.playAudio("UI_yes", false, 1f, sGameSoundType.oneshot.ToString());

        // Side slot purchases always start at the level-1 entry, slot * 1000 + 1.
        int id = _FoodIndex * 1000 + 1;
        FoodInfo nextFood = Global.m_FoodDataManager.GetFoodinfo(id);
        PopUpController.CreatingPopup(nextFood.id, PopUpController.PopUpType.Menu_buy, _FoodIndex, id);        
    }

    public void CompleteBuyFood(int _FoodIndex)
    {
        int id = _FoodIndex * 1000 + 1;
        FoodInfo nextFood = Global.m_FoodDataManager.GetFoodinfo(id);

        // The gold check happens here, not in BuyFood, so the popup opens even when the food is
        // unaffordable.
        ulong curmoney = GameDataManager.Getinstance().GetGold();
        if (curmoney < nextFood.upgradecost)
        {
            return;
        }

        GameDataManager.Getinstance().SubMoney(GameDataManager.e_MoneyType.Gold, nextFood.upgradecost);
        GameDataManager.Getinstance().SetFood(_FoodIndex, 1);

        FoodsData[_FoodIndex] = nextFood;

        if(_FoodIndex > 0 && nextFood != null)
        {
            int SidemenuTexFoodnum = (_FoodIndex - 1) * 2;
            int SidemenuTexHalfnum = SidemenuTexFoodnum + 1;
            SideTexture[SidemenuTexFoodnum] = Resources.Load(FoodsData[_FoodIndex].res) as Texture;
            SideTexture[SidemenuTexHalfnum] = Resources.Load(FoodsData[_FoodIndex].halfres) as Texture;

            this.SetSideHp();
        }

        // Raises the saved side-menu count by one so NextFoodCostSet also prices the next slot.
        int CurSubMenu = GameDataManager.Getinstance().GetFoodSubmenu();
        GameDataManager.Getinstance().SaveSubMenu(CurSubMenu + 1);

        SetMoney();
        
        this.NextFoodCostSet();
        UIManager.instance.MenuTabClick((int)eMenuTabClick.Single);

        Debug.Log("BuyFood Click Event :" + _FoodIndex);
    }

    public void BuyPet(int _PetIndex)
    {
        audioController.instance.playAudio("UI_yes", false, 1f, sGameSoundType.oneshot.ToString());

        PopUpController.CreatingPopup(_PetIndex, PopUpController.PopUpType.Pet, _PetIndex, 0);
    }

    public void CompleteBuyPet(int _petIndex)
    {
        // Unknown pet ids are ignored.
        PetInfo info = Global.m_PetDataManager.GetPetinfo(_petIndex);
        if (info == null)
        {
            return;
        }

        // Pet ids start at 1 while the owned list starts at 0.
        GameDataManager.Getinstance().SetPet(_petIndex - 1);

        // Recalculates GoldEarnedSecForPet and activates the new pet's object.
        this.SetPetInfo();

        UIManager.instance.PetTabOnClick(2);
    }
#endregion

    public void AvatarBuy(int _AvatarIndex)
    {
        audioController.instance.playAudio("UI_yes", false, 1f, sGameSoundType.oneshot.ToString());

        PopUpController.CreatingPopup(_AvatarIndex, PopUpController.PopUpType.Avatar, _AvatarIndex, 0);
    }
    public void ComplectBuyAvatar(int _AvatarIndex)
    {
        AvatarInfo info = Global.m_AvatarDataManager.GetAvatarinfo(_AvatarIndex);
        if (info == null)
        {
            return;
        }

        int curdia = GameDataManager.Getinstance().GetDia();

        // Avatars cost diamonds; a short balance returns without charging.
        if (curdia < info.cost)
        {
            return;
        }

        GameDataManager.Getinstance().SubMoney(GameDataManager.e_MoneyType.Dia, (ulong)info.cost);

        GameDataManager.Getinstance().SetAvatar(_AvatarIndex); // 상점에서 산 친구 보유하도록 변경
        GameDataManager.Getinstance().SetSelectAvatar(_AvatarIndex); // 선택중인 아이콘은 사자마자 장착
        this.SetMoney();
        // Rebuilds the player model and replaces damage, fever time and critical rate with the new
        // avatar's values.
        this.SetAvatar();
        UIManager.instance.AvatarTapClick(3);

    }

    public void AbsensceandAds()
    {
        // With fewer than 10 diamonds the plain reward is paid instead.
        if(GameDataManager.Getinstance().GetDia() < 10)
        {
            Absensce();
            return;
        }

        GameDataManager.Getinstance().SubMoney(GameDataManager.e_MoneyType.Dia, 10ul);

        // Spending 10 diamonds triples the reward, e.g. 9000 becomes 27000.
        ulong reward = (ulong)AbsensceReward * 3ul;
        GameDataManager.Getinstance().AddMoney(GameDataManager.e_MoneyType.Gold, reward);

        UIManager.instance.UIUpdate();
        string rewardmessage = string.Format("{0:#,##0} 골드 획득 하였습니다.", reward);
        AdsRewardMessage.gameObject.SetActive(true);
        AdsRewardMessage.text = rewardmessage;
        StartCoroutine("AdsRewardText");
        audioController.instance.EffectSoundPlay("UI_Get_coin", 1f, 1f, false);

        // Zeroed after paying so the reward cannot be claimed again.
        AbsensceReward = 0;

        this.SetMoney();
    }

    public void Absensce()
    {
        GameDataManager.Getinstance().AddMoney(GameDataManager.e_MoneyType.Gold, (ulong)AbsensceReward);
        UIManager.instance.UIUpdate();
        string rewardmessage = string.Format("{0:#,##0} 골드 획득 하였습니다.", AbsensceReward);
        AdsRewardMessage.gameObject.SetActive(true);
        AdsRewardMessage.text = rewardmessage;
        StartCoroutine("AdsRewardText");
        audioController.instance.EffectSoundPlay("UI_Get_coin", 1f, 1f, false);

        AbsensceReward = 0;
        this.SetMoney();
    }

    public void AvatarChange(int _AvatarIndex)
    {
        audioController.instance.playAudio("UI_yes", false, 1f, sGameSoundType.oneshot.ToString());

        GameDataManager.Getinstance().SetSelectAvatar(_AvatarIndex);
        this.SetAvatar();

        UIManager.instance.AvatarTapClick(3);
        
        Debug.Log("Avatar Change Index : " + _AvatarIndex);
    }

    public void AdvertisingView(int _AdvertisingIndex)
    {
        // Hides the loading overlay before acting on the entry.
        isloading = false;
        loading.gameObject.SetActive(false);
        AdvertisingInfo info = Global.m_AdvertisingDataManager.GetAdvertisinginfo(_AdvertisingIndex);
        if (info == null)
        {
            Debug.LogError("GameManager AdvertisingInfo Null index :" + _AdvertisingIndex);
            return;
        }

        // The Close entry type wipes saved data with AllInit and quits instead of showing an ad.
        if(info.type == (int)e_AdsRewardType.Close)
        {
            AllInit();
            Application.Quit();
            return;
        }

        // Types 6 and 7 credit their reward in gold or diamonds right away, before the ad is
        // shown.
        if (info.type == 6)
        {
            GameDataManager.Getinstance().AddMoney(GameDataManager.e_MoneyType.Gold, (ulong)info.reward);
            this.SetMoney();
            UIManager.instance.UIUpdate();
        }
        else if (info.type == 7)
        {
            GameDataManager.Getinstance().AddMoney(GameDataManager.e_MoneyType.Dia, (ulong)info.reward);
            this.SetMoney();
            UIManager.instance.UIUpdate();
        }

        UnityAdsManager.instance.ShowRewardedAd();

        // Remembered so AdsViewFinished can look up the same entry.
        CurViewIndex = _AdvertisingIndex;
    }

    public void AdsViewFailed()
    {
        // Only hides the loading overlay; no reward or cooldown is applied.
        isloading = false;
        loading.gameObject.SetActive(false);
    }

    public void AdsViewFinished()
    {
        isloading = false;
        loading.gameObject.SetActive(false);
        AdvertisingInfo info = Global.m_AdvertisingDataManager.GetAdvertisinginfo(CurViewIndex);
        if (info == null)
        {
            Debug.LogError("GameManager AdvertisingInfo Null index :" + CurViewIndex);
            return;
        }

        // Grants the reward for the entry's type; an unknown type logs an error and returns before
        // any cooldown is set.
        switch (info.type)
        {
            // 스킬
            // 비용 : 다이아
            // : 180 초 데미지 x5            
            case (int)e_AdsRewardType.Dmg:
                isDamageBuff = true;
                Buffs[0].gameObject.SetActive(true);
                // 180 ticks of about one second each, counted down by DamageBuff.
                DamageBuffLifeTime = 180;
                DamageBuffRate = info.reward;
                StartCoroutine("DamageBuff", 1);
                break;
            case (int)e_AdsRewardType.Auto:
                isAutoEat = true;
                Buffs[1].gameObject.SetActive(true);
                // For this type, reward is the number of AutoEat batches rather than an amount.
                AutoEatLifeTime = info.reward;
                StartCoroutine("AutoEat", 1);
                break;
            case (int)e_AdsRewardType.FreeGold:
                GameDataManager.Getinstance().AddMoney(GameDataManager.e_MoneyType.Gold, (ulong)info.reward);
                UIManager.instance.UIUpdate();
                string Rewardmessage = string.Format("광고 보상 : {0:#,##0} 골드 획득", info.reward);
                AdsRewardMessage.gameObject.SetActive(true);
                AdsRewardMessage.text = Rewardmessage;
                StartCoroutine("AdsRewardText");
                audioController.instance.EffectSoundPlay("UI_Get_coin", 1f, 1f, false);
                this.SetMoney();
                break;
            case (int)e_AdsRewardType.FreeDia:
                GameDataManager.Getinstance().AddMoney(GameDataManager.e_MoneyType.Dia, (ulong)info.reward);
                UIManager.instance.UIUpdate();
                string Rewardmessage2 = string.Format("광고 보상 : {0:#,##0} 보석 획득", info.reward);
                AdsRewardMessage.gameObject.SetActive(true);
                AdsRewardMessage.text = Rewardmessage2;
                StartCoroutine("AdsRewardText");
                audioController.instance.EffectSoundPlay("UI_Get_coin", 1f, 1f, false);
                this.SetMoney();
                break;
            default:
                Debug.LogError("GameManager AdvertisingInfo Type Error :" + CurViewIndex);
                return;
        }


        // When a next entry exists the saved tier for this type slot advances; the cooldown is set
        // either way.
        AdvertisingInfo nextInfo = Global.m_AdvertisingDataManager.GetAdvertisinginfo(info.id + 1);
        if (nextInfo == null)
        {
            GameDataManager.Getinstance().SetRemainCoolTime(info.type - 1, info.cooltime); // index(0 ~ 2) 값 맞춰주기 위해 
            return;
        }

        GameDataManager.Getinstance().SetAdvertistings(info.type - 1);
        GameDataManager.Getinstance().SetRemainCoolTime(info.type - 1, info.cooltime);
    }

    public void useSkill(int iIndex)
    {
        AdvertisingInfo info = Global.m_AdvertisingDataManager.GetAdvertisinginfo(iIndex);

        if (info == null)
        {
            return;
        }

        // Charges the entry's diamond cost up front; the reward branches below match those in
        // AdsViewFinished.
        GameDataManager.Getinstance().SubMoney(GameDataManager.e_MoneyType.Dia, (ulong)info.diacost);
        this.SetMoney();

        switch (info.type)
        {
            // 스킬
            // 비용 : 다이아
            // : 180 초 데미지 x5            
            case (int)e_AdsRewardType.Dmg:
                isDamageBuff = true;
                Buffs[0].gameObject.SetActive(true);
                DamageBuffLifeTime = 180;
                DamageBuffRate = info.reward;
                StartCoroutine("DamageBuff", 1);
                break;
            case (int)e_AdsRewardType.Auto:
                isAutoEat = true;
                Buffs[1].gameObject.SetActive(true);
                AutoEatLifeTime = info.reward;
                StartCoroutine("AutoEat", 1);
                break;
            case (int)e_AdsRewardType.FreeGold:
                GameDataManager.Getinstance().AddMoney(GameDataManager.e_MoneyType.Gold, (ulong)info.reward);
                UIManager.instance.UIUpdate();
                string Rewardmessage = string.Format("광고 보상 : {0:#,##0} 골드 획득", info.reward);
                AdsRewardMessage.gameObject.SetActive(true);
                AdsRewardMessage.text = Rewardmessage;
                StartCoroutine("AdsRewardText");
                audioController.instance.EffectSoundPlay("UI_Get_coin", 1f, 1f, false);
                this.SetMoney();
                break;
            case (int)e_AdsRewardType.FreeDia:
                GameDataManager.Getinstance().AddMoney(GameDataManager.e_MoneyType.Dia, (ulong)info.reward);
                UIManager.instance.UIUpdate();
                string Rewardmessage2 = string.Format("광고 보상 : {0:#,##0} 보석 획득", info.reward);
                AdsRewardMessage.gameObject.SetActive(true);
                AdsRewardMessage.text = Rewardmessage2;
                StartCoroutine("AdsRewardText");
                audioController.instance.EffectSoundPlay("UI_Get_coin", 1f, 1f, false);
                this.SetMoney();
                break;
            default:
                Debug.LogError("GameManager AdvertisingInfo Type Error :" + CurViewIndex);
                return;
        }


        AdvertisingInfo nextInfo = Global.m_AdvertisingDataManager.GetAdvertisinginfo(info.id + 1);
        if (nextInfo == null)
        {
            GameDataManager.Getinstance().SetRemainCoolTime(info.type - 1, info.cooltime); // index(0 ~ 2) 값 맞춰주기 위해 
            return;
        }

        GameDataManager.Getinstance().SetAdvertistings(info.type - 1);
        GameDataManager.Getinstance().SetRemainCoolTime(info.type - 1, info.cooltime);
    }

    // 스킬 구현
    IEnumerator AutoEat(float delayTime)
    {
        if(isAutoEat)
        {            
            // Each batch plays the eat animation and calls Eat 10 times at 0.1 s intervals, about
            // 1 s per batch.
            for (int i = 0; i < 10; i++)
            {
                Animator CharacterAnim = PlayerBehaviour.GetComponentInChildren<Animator>();
                if (CharacterAnim != null)
                {
                    if (isFever)
                    {
                        CharacterAnim.SetTrigger("FeverEat");
                    }
                    else
                    {
                        CharacterAnim.SetTrigger("Eat");
                    }
                }
                Eat();
                yield return new WaitForSeconds(0.1f);
            }


            // One lifetime unit is spent per batch, so a reward of 30 gives 300 automatic eats.
            AutoEatLifeTime = AutoEatLifeTime - 1;
            if (AutoEatLifeTime <= 0)
            {
                isAutoEat = false;
                Buffs[1].gameObject.SetActive(false);
            }
            // Starts a fresh instance for the next batch; once isAutoEat is false that instance
            // ends at once.
            StartCoroutine("AutoEat", 1);
        }

        yield return null;
    }

    IEnumerator DamageBuff(float delayTime)
    {
        if (isDamageBuff)
        {
            // Waits delayTime seconds, 1 when started by name above, per tick, so 180 ticks last
            // about 180 s.
            yield return new WaitForSeconds(delayTime);
            DamageBuffLifeTime = DamageBuffLifeTime - 1;
            if (DamageBuffLifeTime <= 0)
            {
                isDamageBuff = false;
                Buffs[0].gameObject.SetActive(false);
            }

            StartCoroutine("DamageBuff", 1);
        }

        yield return null;
    }

    IEnumerator AdsRewardText()
    {
        // Hides the reward message 3 s after it was shown.
        yield return new WaitForSeconds(3f);
        AdsRewardMessage.gameObject.SetActive(false);

        yield return null;
    }

    IEnumerator TimeChecker()
    {
        
        yield return null;
    }

    void SetChat(bool isActive)
    {
        if (isActive)
        {
            int curAvatar = GameDataManager.Getinstance().GetSelectAvatar();

            // The int overload of Random.Range excludes 9, so the line is 0 to 8 within the
            // avatar's block (avatar + 1) * 1000; a missing entry hides the bubble.
            int rnd = UnityEngine.Random.Range(0, 9);
            int index = (curAvatar + 1) * 1000 + rnd;

            ChatInfo info = Global.m_ChatDataManager.GetChatinfo(index);
            if (info == null)
            {
                Chat.gameObject.SetActive(false);
            }
            else
            {
                Chat.gameObject.SetActive(true);
                // Turns literal backslash-n sequences in the chat data into line breaks.
                string message = info.chat.Replace("\\n", "\n");
                ChatText.text = message;
            }

        }
        else
        {
            Chat.gameObject.SetActive(false);
        }
    }

    public void ShowCatalogue(int id)
    {
        PopUpController.CreatingPopup(id, PopUpController.PopUpType.Catalogue, id, 0);
    }

    public void CallTapjoy()
    {
        Debug.Log("GameManager> CallTapjoy() Tapjoy");

        // Reports an analytics retention event before asking TapjoyManager for placement content.
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Tapjoy");

        TapjoyManager.Getinstance().PlacementContentReady();
    }
}
