/*
 * Loads upgrade rows from Table/Character into SkillInfo entries keyed by ID, parsing each text
 * cost as ulong, and returns an entry by ID or null when it is absent.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillInfo
{
	public int id;
	public int lv;
	public string name;
	public string desc;
	public ulong cost;
	public float addDamage;

	public SkillInfo(int id, int lv, string name, string desc, ulong cost, float addDamage)
	{
		this.id = id;
		this.lv = lv;
		this.name = name;
		this.desc = desc;
		this.cost = cost;
		this.addDamage = addDamage;
	}
}
	
public class SkillDataManager
{
	public Dictionary<int, SkillInfo> SkillInfos = new Dictionary<int, SkillInfo>();

	public SkillDataManager()
	{
	}

	/// <summary>
	/// Clears first, so repeated calls reload; a missing asset leaves SkillInfos empty.
	/// </summary>
	public void LoadDataFile()
    {
        SkillInfos.Clear();

        Character DataList;
        DataList = Resources.Load<Character>("Table/Character");
        if (null != DataList)
        {
            int i;
            for (i = 0; i < DataList.dataArray.Length; i++)
            {
                string temp;

                // Parsing happens before the duplicate check, so every row, duplicates included,
                // must hold text ulong.Parse accepts; empty, non-numeric, negative or too-large
                // text throws and stops the load partway.
                temp = DataList.dataArray[i].Cost;
                ulong cost = ulong.Parse(temp);
                if (!SkillInfos.ContainsKey(DataList.dataArray[i].ID))
                {
                    // UpgradeLv maps to lv, Dsce to desc and Damage to addDamage.
                    SkillInfos.Add(DataList.dataArray[i].ID, new SkillInfo(DataList.dataArray[i].ID, DataList.dataArray[i].UpgradeLv, DataList.dataArray[i].Name, DataList.dataArray[i].Dsce, cost, DataList.dataArray[i].Damage));

                }
            }
        }
        
    }

    public SkillInfo GetSkillinfo(int id)
    {
        if (SkillInfos.ContainsKey(id)) return SkillInfos[id];
        return null;

    }

}
