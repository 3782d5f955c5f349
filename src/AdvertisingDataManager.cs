/*
 * Loads the advertising table asset into a dictionary keyed by row ID and answers lookups from it.
 * LoadDataFile must run before GetAdvertisinginfo can find anything; until then, or for an unknown
 * ID, the lookup returns null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One advertising row copied from the table; the constructor stores each argument in the field of
/// the same name.
/// </summary>
public class AdvertisingInfo
{
	public int id;
    public int type;
    public string name;
    public string desc;
    public int cooltime;
    public float reward;
    public int diacost;

	public AdvertisingInfo(int id, int type, string name, string desc, int cooltime, float reward, int diacost)
	{
		this.id = id;
        this.name = name;
        this.desc = desc;
        this.type = type;
        this.cooltime = cooltime;
        this.reward = reward;
        this.diacost = diacost;
    }
}

public class AdvertisingDataManager
{
	public Dictionary<int, AdvertisingInfo> AdvertisingInfos = new Dictionary<int, AdvertisingInfo>();
	public AdvertisingDataManager()
	{
	}

	/// <summary>
	/// Clearing first makes a repeat call a full reload rather than an append; if the asset at
	/// Table/Advertising is missing, the dictionary stays empty.
	/// </summary>
	public void LoadDataFile()
    {
        AdvertisingInfos.Clear();

        Advertising DataList;
        DataList = Resources.Load<Advertising>("Table/Advertising");
        if (null != DataList)
        {
            int i;
            for (i = 0; i < DataList.dataArray.Length; i++)
            {
                // Only the first row with a given ID is kept; later duplicates are skipped, which
                // keeps Dictionary.Add from throwing.
                if (!AdvertisingInfos.ContainsKey(DataList.dataArray[i].ID))
                {
                    // The table's Cost column is stored in diacost.
                    AdvertisingInfos.Add(DataList.dataArray[i].ID, new AdvertisingInfo(DataList.dataArray[i].ID, DataList.dataArray[i].Type, DataList.dataArray[i].Name, DataList.dataArray[i].Desc, DataList.dataArray[i].Cooltime, DataList.dataArray[i].Reward, DataList.dataArray[i].Cost));
                }
            }
        }
    }
    public AdvertisingInfo GetAdvertisinginfo(int id)
    {
        if (AdvertisingInfos.ContainsKey(id)) return AdvertisingInfos[id];
        return null;
    }
}
