/*
 * Keeps the player's currencies, passive and food levels, food HP, owned pets and avatars, the
 * selected avatar and ad-slot cooldowns in one scene object, and mirrors each value into
 * PlayerPrefs. Awake first fills default values, then overwrites them with any stored values, so a
 * first run uses the defaults. Most setters change the in-memory field and write its PlayerPrefs
 * key right away. A self-restarting coroutine refreshes the ad cooldowns every second and asks the
 * UI to redraw them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameDataManager : MonoBehaviour
{
    #region Singleton
    private static GameDataManager instance = null;

    //생성된 인스턴스가 없으면, 자기 자신을 넣는다.
    public static GameDataManager Getinstance()
    {
        if (instance == null)
        {
            //new를 안쓰니까 이건 타입으로 검색해서, 그 타입의 객체가 있으면, 새로생성하지 않고, 리턴해줌
            instance = GameObject.FindObjectOfType(typeof(GameDataManager)) as GameDataManager;

            //처음에 찾았는데 못찾으면 게임오브젝트를 만든다
            if (instance == null)
            {
                var instanceContainer = new GameObject("GameDataManager");
                instance = instanceContainer.AddComponent<GameDataManager>();
            }
        }
        return instance;
    }
    #endregion

    public enum e_MoneyType
    {
        Gold = 0,
        Dia,
        Max
    }

    /// <summary>
    /// Gold is saved as a string under "strGold" because PlayerPrefs has no ulong setter.
    /// </summary>
    ulong Gold;
    int Dia;

    int[] PassiveIndex = new int[Constants.MaxPassiveCount];

    int[] FoodIndexs = new int[Constants.MaxFoodCount];
    int[] FoodsHp = new int[Constants.MaxFoodCount];
    int FoodSubMenuIndex;

    public int[] HavePetList = new int[Constants.MaxPetCount];
    public int PetSubIndex;

    public int[] Avatars = new int[Constants.MaxAvatarCount];
    public int SelectAvatar;

    /// <summary>
    /// Each slot's value is read and written as a level; SetAdvertistings adds 1, so slot 0 goes
    /// from 1001 to 1002.
    /// </summary>
    public int[] AdvertistingsLv = new int[Constants.MaxAdvertistings];
    /// <summary>
    /// A negative value means the cooldown is still running, for example -30 means 30 seconds are
    /// left; zero or positive means it has ended.
    /// </summary>
    public float[] RemainCoolTimes = new float[Constants.MaxAdvertistings];

    /// <summary>
    /// Holds the moment each slot's cooldown ends, not when it started.
    /// </summary>
    public DateTime[] RemainDataTime = new DateTime[Constants.MaxAdvertistings];


    #region 리턴
    public ulong GetGold()
    {
        return Gold;
    }
    public int GetDia()
    {
        return Dia;
    }

    /// <summary>
    /// These getters return the arrays themselves, so a caller that writes into them changes this
    /// object's state but saves nothing to PlayerPrefs.
    /// </summary>
    public int[] GetPassiveIndex()
    {
        return PassiveIndex;
    }
    public int[] GetFoodIndex()
    {
        return FoodIndexs;
    }
    public int GetFoodSubmenu()
    {
        return FoodSubMenuIndex;
    }
    public int GetFoodHpforIndex(int index)
    {
        return FoodsHp[index];
    }

    public int GetPetSubIndex()
    {
        return PetSubIndex;
    }
    public int[] GetHavePetList()
    {
        return HavePetList;
    }

    public int GetSelectAvatar()
    {
        return SelectAvatar;
    }

    public int[] GetAvatars()
    {
        return Avatars;
    }

    public int[] GetAdvertistingsLv()
    {
        return AdvertistingsLv;
    }

    public float[] GetRemainCoolTime()
    {
        return RemainCoolTimes;
    }

    public DateTime[] GetRemainDataTime()
    {
        return RemainDataTime;
    }
    #endregion


    void Awake()
    {
        Global.Create();

        #region 초기화
        for (int i = 0; i < Constants.MaxPassiveCount; i++)
        {
            PassiveIndex[i] = 0;
        }

        for (int i = 0; i < Constants.MaxFoodCount; i++)
        {
            FoodIndexs[i] = 0;
            FoodsHp[i] = 0;
        }

        //처음시작이면
        for(int i = 0; i < Constants.MaxAvatarCount; i++)
        {
            // By default only avatar 0 is owned. The stored "Avatar" keys read below override
            // this, and AllDataInit writes the same pattern.
            if (i == 0)
            {
                Avatars[i] = 1;
            }
            else
            {
                Avatars[i] = 0;
            }
        }

        for (int i = 0; i < Constants.MaxAdvertistings; i++)
        {
            AdvertistingsLv[i] = (i + 1) * 1000 + 1;
        }
        #endregion
        // ulong.Parse throws if the stored string is not a plain number.
        string strGold = PlayerPrefs.GetString("strGold", "0");
        Gold = ulong.Parse(strGold);
        Dia = PlayerPrefs.GetInt("Dia");

        for (int i = 0; i < Constants.MaxFoodCount; i++)
        {
            string strFood = "FoonIndex" + i;
            //PlayerPrefs에 FoonIndex0 이라는 키값이 없다면 0을 반환 -> 로비에서 디폴트 값 0으로 설정되어있다
            FoodIndexs[i] = PlayerPrefs.GetInt(strFood, FoodIndexs[i]);
            string strFoodHp = "FoodHp" + i;
            FoodsHp[i] = PlayerPrefs.GetInt(strFoodHp, FoodsHp[i]);
        }

        for (int i = 0; i < Constants.MaxAvatarCount; i++)
        {
            string strAvatar = "Avatar" + i;
            Avatars[i] = PlayerPrefs.GetInt(strAvatar, Avatars[i]);
        }

        for (int i = 0; i < Constants.MaxAdvertistings; i++)
        {
            string strAdver = "Advertistings" + i;
            AdvertistingsLv[i] = PlayerPrefs.GetInt(strAdver, AdvertistingsLv[i]);
            string strCooltime = "CoolTimeData" + i;
            Debug.Log("PlayerPrefs.GetString(strCooltimeDate) : " + PlayerPrefs.GetString(strCooltime));
            // No stored end time means the slot starts ready, with a cooldown of 0.
            if (PlayerPrefs.GetString(strCooltime) == string.Empty)
            {
                RemainDataTime[i] = System.DateTime.Now;
                RemainCoolTimes[i] = 0.0f;
            }
            else
            {
                long temp = Convert.ToInt64(PlayerPrefs.GetString(strCooltime));
                DateTime oldDate = DateTime.FromBinary(temp);

                RemainDataTime[i] = oldDate;

                // The stored value is the future end time, so now minus end time is negative while
                // the cooldown runs. For example, an end time 40 seconds ahead gives -40.
                System.TimeSpan diff = DateTime.Now.Subtract(oldDate);
                RemainCoolTimes[i] = ((float)diff.TotalSeconds);
            }
        }

        //PlayerPrefs에 SelectAvatar 이라는 키값이 없다면 0을 반환
        SelectAvatar = PlayerPrefs.GetInt("SelectAvatar", 0);
        //PlayerPrefs에 FoodSubMenu 이라는 키값이 없다면 0을 반환 -> 로비에서 디폴트 값 0으로 설정되어있다
        FoodSubMenuIndex = PlayerPrefs.GetInt("FoodSubMenu", 0);


        #region 펫이랑 패시브 인덱스 가져옴
        for (int i = 0; i < Constants.MaxPetCount; i++)
        {
            string strHavePetList = "HavePet" + i;
            HavePetList[i] = PlayerPrefs.GetInt(strHavePetList, 0);
        }
        //PlayerPrefs에 Pet 이라는 키값이 없다면 0을 반환
        PetSubIndex = PlayerPrefs.GetInt("Pet", 0);

        //0 CriticalRate
        PassiveIndex[0] = PlayerPrefs.GetInt("Passive0", 0);

        //1 CriticalDamage
        PassiveIndex[1] = PlayerPrefs.GetInt("Passive1", 0);

        //2 Golddrop
        PassiveIndex[2] = PlayerPrefs.GetInt("Passive2", 0);

        #endregion

        // Starts the once-per-second cooldown refresh.
        StartCoroutine("CoolTimeRoop", 1);
    }

    private void OnDestroy()
    {
        // Clears the static reference so that the next Getinstance call searches the scene again
        // instead of returning a destroyed object.
        instance = null;
    }

    //인게임 데이터 저장하고 불러오기


    public void SaveMoney()
    {
        PlayerPrefs.SetString("strGold", Gold.ToString());
        PlayerPrefs.SetInt("Dia", Dia);
    }
    /// <summary>
    /// Every change is saved at once through SaveMoney. A value of e_MoneyType.Max changes neither
    /// balance but still saves.
    /// </summary>
    public void AddMoney(e_MoneyType _eType, ulong _iAddMoney)
    {
        if(_eType == e_MoneyType.Gold)
        {
            Gold += _iAddMoney;        
        }
        else if(_eType == e_MoneyType.Dia)
        {
            Dia += (int)_iAddMoney;
        }

        //MaxInt이상이면 표시 안나옴
        if(Dia >= int.MaxValue)
        {
            Dia = int.MaxValue;
        }

        SaveMoney();
    }
    public void SubMoney(e_MoneyType _eType, ulong _iSubMoney)
    {
        if (_eType == e_MoneyType.Gold)
        {
            Gold -= _iSubMoney;
        }
        else if (_eType == e_MoneyType.Dia)
        {
            Dia -= (int)_iSubMoney;
        }

        SaveMoney();
    }

    public void SaveFoodLv()
    {
        for (int i = 0; i < Constants.MaxFoodCount; i++)
        {
            string strFoodIndex = "FoonIndex" + i;

            PlayerPrefs.SetInt(strFoodIndex, FoodIndexs[i]);
        }
    }
    public void SaveFoodHp(int _index, int _iHp)
    {
        FoodsHp[_index] = _iHp;

        string strFoodHp= "FoodHp" + _index;

        PlayerPrefs.SetInt(strFoodHp, FoodsHp[_index]);

        // Besides the HP, this records the current time as DateTime binary text under "sysString".
        PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
    }
    public void SaveSubMenu(int _SubMenuIndex)
    {
        FoodSubMenuIndex = _SubMenuIndex;
        PlayerPrefs.SetInt("FoodSubMenu", FoodSubMenuIndex);
    }

    public void SavePassive()
    {
        PlayerPrefs.SetInt("Passive0", PassiveIndex[0]);
        PlayerPrefs.SetInt("Passive1", PassiveIndex[1]);
        PlayerPrefs.SetInt("Passive2", PassiveIndex[2]);
    }


    //인게임에서 레벨업
    public void SetPassive(int index, int PassiveLv)
    {
        // Stores the level and then rewrites all three passive keys.
        PassiveIndex[index] = PassiveLv;
        SavePassive();
    }
    public void SetFood(int index, int FoodLv)
    {
        FoodIndexs[index] = FoodLv;
        SaveFoodLv();
    }

    public void SetPet(int index)
    {
        string strHavePet = "HavePet" + index;
        // Ownership is a flag: 1 means owned and 0 means not owned. Setting the flag again has no
        // further effect.
        HavePetList[index] = 1;
        PlayerPrefs.SetInt(strHavePet, 1);
    }

    public void SetAvatar(int index)
    {
        Avatars[index] = 1;
        string strAvatar = "Avatar" + index;
        PlayerPrefs.SetInt(strAvatar, 1);
    }

    public void SetSelectAvatar(int index)
    {
        SelectAvatar = index;
        PlayerPrefs.SetInt("SelectAvatar",SelectAvatar);
    }

    public void SetAdvertistings(int slot)
    {
        int lv = AdvertistingsLv[slot];
        AdvertistingsLv[slot] = lv + 1;
        string strAdver = "Advertistings" + slot;
        PlayerPrefs.SetInt(strAdver, AdvertistingsLv[slot]);
    }
    public void SetRemainCoolTime(int index, float remaincooltime)
    {
        // The argument is the number of seconds left, so the end time is now plus that amount.
        // After this, RemainCoolTimes holds its negative, for example 25 gives -25, which
        // CoolTimeRoop then counts up toward zero.
        DateTime dateTime = System.DateTime.Now.AddSeconds(remaincooltime) ;

        RemainDataTime[index] = dateTime;

        string strDate = "CoolTimeData" + index;

        PlayerPrefs.SetString(strDate, dateTime.ToBinary().ToString());

        System.TimeSpan diff = DateTime.Now.Subtract(dateTime);
        RemainCoolTimes[index] = ((float)diff.TotalSeconds);
    }
    /// <summary>
    /// Writes default values to PlayerPrefs only. Of the in-memory state, only HavePetList is also
    /// cleared; the other fields keep their current values until Awake reads them again.
    /// </summary>
    public void AllDataInit()
    {
        PlayerPrefs.SetInt("Passive0", 0);
        PlayerPrefs.SetInt("Passive1", 0);
        PlayerPrefs.SetInt("Passive2", 0);
        PlayerPrefs.SetInt("FoodCurhp", 0);
        for (int i = 0; i < Constants.MaxFoodCount; i++)
        {
            string strFoodIndex = "FoonIndex" + i;
            PlayerPrefs.SetInt(strFoodIndex, 0);
            string strFoodHp = "FoodHp" + i;
            PlayerPrefs.SetInt(strFoodHp, 0);
        }
        PlayerPrefs.SetInt("FoodIndex", 1);
        PlayerPrefs.SetInt("FoodSubMenu", 0);
        PlayerPrefs.SetString("strGold", "0");
        PlayerPrefs.SetInt("Dia", 0);
        PlayerPrefs.SetInt("Pet", 0);

        PlayerPrefs.SetInt("SelectAvatar", 0);

        for (int i = 0; i < Constants.MaxAvatarCount; i++)
        {
            string strAvatar = "Avatar" + i;
            int value = 0;
            if(i== 0)
            {
                value = 1;
            }
            PlayerPrefs.SetInt(strAvatar, value);
        }

        for (int i = 0; i < Constants.MaxAdvertistings; i++)
        {
            //슬롯이 0 : 1001 , 1:2001, 2:3001

            int AdindexLv = (i + 1) * 1000 + 1;
            string strAdver = "Advertistings" + i;
            PlayerPrefs.SetInt(strAdver, AdindexLv);

            string strCoolTime = "CoolTimeData" + i;
            PlayerPrefs.SetFloat(strCoolTime, 0.0f);
        }

        //펫 리스트도 비활성
        for (int i = 0; i < Constants.MaxPetCount; i++)
        {
            string strHavePetList = "HavePet" + i;
            HavePetList[i] = 0;
            PlayerPrefs.SetInt(strHavePetList, 0);
        }
    }

    /// <summary>
    /// Waits delayTime seconds, then recalculates each slot that is still negative as now minus its
    /// end time. Once a value reaches zero or above, the slot is left alone until SetRemainCoolTime
    /// sets a new end time.
    /// </summary>
    IEnumerator CoolTimeRoop(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);

        for(int i = 0; i < Constants.MaxAdvertistings; i++)
        {
            if (RemainCoolTimes[i] < 0)
            {
                System.TimeSpan diff = DateTime.Now.Subtract(RemainDataTime[i]);
                RemainCoolTimes[i] = ((float)diff.TotalSeconds);
            }
        }

        // Runs after the values are updated, so the UI redraws with the fresh cooldowns.
        UIManager.instance.CoolTimeRenewal();

        // Starts a fresh copy of this coroutine instead of looping, which gives one refresh each
        // second for as long as the object exists.
        StartCoroutine("CoolTimeRoop",1);
    }
}
