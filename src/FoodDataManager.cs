/*
 * Loads food rows from Table/Food into a dictionary keyed by ID and answers queries over them: a
 * row by ID, a catalogue icon path by ID, and how many foods share a type. While loading, each
 * row's text cost is parsed into an unsigned 64-bit upgrade cost. LoadDataFile must run before any
 * query; until then counts are 0 and lookups return null.
 */
using UnityEngine;
using System.Collections.Generic;

public class FoodInfo
{
	public int id;
    public int type;
    public int upgradeLv;
    public string name;
	public string desc;
	public string ability;
	public int maxhp;
    public int money;
    public string res;
    public string halfres;
    /// <summary>
    /// Held as ulong because it is parsed from a text column with ulong.Parse, so it can exceed
    /// both int and long ranges.
    /// </summary>
    public ulong upgradecost;
    public string catalogueicon;
    public int reward;
    public string unlocktext;
    public int unlockID;
    public float diapercent;


    public FoodInfo(int id, int type, int upgradeLv, string name, string desc, string ability, int maxhp, int money, string res, string halfres, ulong upgradecost, string catalogueicon, int reward, string unlocktext, int unlockid, float diapercent)
	{
		this.id = id;
        this.type = type;
        this.upgradeLv = upgradeLv;
        this.name = name;
        this.desc = desc;
        this.ability = ability;
        this.maxhp = maxhp;
        this.money = money;
        this.res = res;
        this.halfres = halfres;
        this.upgradecost = upgradecost;
        this.catalogueicon = catalogueicon;
        this.reward = reward;
        this.unlocktext = unlocktext;
        this.unlockID = unlockid;
        this.diapercent = diapercent;
    }

}

public class FoodDataManager
{
	public Dictionary<int, FoodInfo> FoodInfos = new Dictionary<int, FoodInfo>();
	private string fname = "Food"; 

	public FoodDataManager()
	{
	}

	/// <summary>
	/// Clears first, so repeated calls reload; a missing asset leaves FoodInfos empty.
	/// </summary>
	public void LoadDataFile()
    {
        FoodInfos.Clear();

        Food DataList;
        DataList = Resources.Load<Food>("Table/Food");
        if(null != DataList)
        {
            int i;
            for (i = 0; i < DataList.dataArray.Length; i++)
            {
                if(!FoodInfos.ContainsKey(DataList.dataArray[i].ID))
                {
                    string temp;
                    temp = DataList.dataArray[i].Cost;
                    // ulong.Parse throws on empty, non-numeric, negative or too-large text, and
                    // the exception ends the load with only the earlier rows added. Rows skipped
                    // as duplicates are never parsed.
                    ulong upgradecost = ulong.Parse(temp);
					// Column mapping: Dsce fills desc, Hp fills maxhp, FoodReward fills reward and
					// UnLockTableId fills unlockID.
					FoodInfos.Add(DataList.dataArray[i].ID, new FoodInfo(DataList.dataArray[i].ID, DataList.dataArray[i].Type, DataList.dataArray[i].UpgradeLevel, DataList.dataArray[i].Name, DataList.dataArray[i].Dsce, DataList.dataArray[i].Ability, DataList.dataArray[i].Hp, DataList.dataArray[i].Money,
                    DataList.dataArray[i].Resource,
                    DataList.dataArray[i].HalfResource, upgradecost, DataList.dataArray[i].catalogueicon, DataList.dataArray[i].FoodReward, DataList.dataArray[i].UnlockText, DataList.dataArray[i].UnLockTableId, DataList.dataArray[i].Diapercent));

                }
            }
        }
        
    }

    public FoodInfo GetFoodinfo(int id)
    {
        if (FoodInfos.ContainsKey(id)) return FoodInfos[id];
        return null;

    }
    /// <summary>
    /// Scans every loaded entry and counts those whose type equals the argument; for entries of
    /// types 1, 1 and 2, it returns 2 for type 1 and 0 for type 3.
    /// </summary>
    public int GetFoodCatalogueType(int type)
    {
        int count = 0;
        foreach (KeyValuePair<int, FoodInfo> pair in FoodInfos)
        {
            FoodInfo info = pair.Value;

            if (info.type == type)
                count++;
        }
        return count;
    }
    /// <summary>
    /// Returns null for an unknown ID.
    /// </summary>
    public string GetFoodCatalogueIconPath(int id)
    {
        if (FoodInfos.ContainsKey(id))
        {
            return FoodInfos[id].catalogueicon;
        }
        return null;
    }
}
