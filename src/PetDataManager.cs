/*
 * Loads pet rows from Table/Pet into a dictionary keyed by ID; GetPetinfo returns a row, or null
 * when the ID is absent or LoadDataFile has not run. Each PetInfo keeps display text, price,
 * resource and icon paths, an unlock string, a cooldown and a table type and ID pair.
 */
using UnityEngine;
using System.Collections.Generic;


public class PetInfo
{
	public int id;
	public string name;
	public string desc;
	public int money;
	public string res;
	public string iconres;
	public string unlock;
	public int tabletype;
	public int tableid;
	public int cooltime;
	public string info;

	public PetInfo(int id, string name, string desc, int money, string res, string iconres, string unlock, int tabletype, int tableid, int cooltime, string info)
	{
		this.id = id;
		this.name = name;
		this.desc = desc;
		this.money = money;
		this.res = res;
		this.iconres = iconres;
		this.unlock = unlock;
		this.tabletype = tabletype;
		this.tableid = tableid;
		this.cooltime = cooltime;
		this.info = info;
	}
}

/// <summary>
/// PetInfos is public, so it can also be read or edited directly.
/// </summary>
public class PetDataManager
{
	public Dictionary<int, PetInfo> PetInfos = new Dictionary<int, PetInfo>();

	public PetDataManager ()
	{
	}

	/// <summary>
	/// Clearing first makes a second call a reload; a missing asset leaves the dictionary empty.
	/// </summary>
	public void LoadDataFile()
    {
        PetInfos.Clear();

        Pet DataList;
        DataList = Resources.Load<Pet>("Table/Pet");
        if (null != DataList)
        {
            int i;
            for (i = 0; i < DataList.dataArray.Length; i++)
            {
                // Only the first row per ID is kept.
                if (!PetInfos.ContainsKey(DataList.dataArray[i].ID))
                {
                    // The table's Dsce column fills desc and CoolTime fills cooltime.
                    PetInfos.Add(DataList.dataArray[i].ID, new PetInfo(DataList.dataArray[i].ID, DataList.dataArray[i].Name, DataList.dataArray[i].Dsce, DataList.dataArray[i].Money, DataList.dataArray[i].Res, DataList.dataArray[i].IconRes,
                    DataList.dataArray[i].Unlock, DataList.dataArray[i].Tabletype, DataList.dataArray[i].Tableid, DataList.dataArray[i].CoolTime, DataList.dataArray[i].Info));

                }
            }
        }
        
    }

    public PetInfo GetPetinfo(int id)
    {
        if (PetInfos.ContainsKey(id)) return PetInfos[id];
        return null;
    }
}
