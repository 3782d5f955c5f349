/*
 * Loads the avatar table asset into a dictionary keyed by row ID and answers lookups by ID. Each
 * row becomes an AvatarInfo holding display text, cost, resource, icon and sound paths, and its
 * fever, attack and critical numbers. LoadDataFile has to run first; lookups before that, or for
 * an absent ID, return null.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvatarInfo
{
	public int id;
    public string name;
    public string desc;
    public string abilitydesc;
    public int cost;
	public string resource;
	public string iconPath;
	public float fevertime;
	public int attack;
	public float critical;
	public string attacksoundPath;
	public string FeversoundPath;

    public AvatarInfo(int id, string name, string desc, string abilitydesc, int cost, string resource, string iconPath, float fevertime, int attack, float critical, string attacksoundPath, string FeversoundPath)
	{
		this.id = id;
        this.name = name;
        this.desc = desc;
        this.abilitydesc = abilitydesc;
        this.cost = cost;
        this.resource = resource;
        this.iconPath = iconPath;
        this.fevertime = fevertime;
        this.attack = attack;
        this.critical = critical;
        this.attacksoundPath = attacksoundPath;
        this.FeversoundPath = FeversoundPath;
    }
}

/// <summary>
/// AvatarInfos is public, so outside code can also read or change the loaded entries directly
/// instead of going through GetAvatarinfo.
/// </summary>
public class AvatarDataManager
{
	public Dictionary<int, AvatarInfo> AvatarInfos = new Dictionary<int, AvatarInfo>();

	public AvatarDataManager()
	{
	}

	public void LoadDataFile()
    {
        // Clearing first turns a second call into a reload; a missing Table/Avatar asset leaves
        // the dictionary empty.
        AvatarInfos.Clear();

        Avatar DataList;
        DataList = Resources.Load<Avatar>("Table/Avatar");
        if (null != DataList)
        {
            int i;
            for (i = 0; i < DataList.dataArray.Length; i++)
            {
                // A repeated ID keeps the first row and ignores the rest, so Dictionary.Add never
                // sees a duplicate key.
                if (!AvatarInfos.ContainsKey(DataList.dataArray[i].ID))
                {
                    AvatarInfos.Add(DataList.dataArray[i].ID, new AvatarInfo(DataList.dataArray[i].ID, DataList.dataArray[i].Name, DataList.dataArray[i].Desc, DataList.dataArray[i].Abilitydesc, DataList.dataArray[i].Cost,
                    DataList.dataArray[i].Resource,
                    DataList.dataArray[i].Iconpath, DataList.dataArray[i].FeverTime, DataList.dataArray[i].Attack,
                    DataList.dataArray[i].Critical, DataList.dataArray[i].AttackSound, DataList.dataArray[i].FeverSound));

                }
            }
        }

    }

    /// <summary>
    /// Returns null for an absent ID, so callers must check before reading fields.
    /// </summary>
    public AvatarInfo GetAvatarinfo(int id)
    {
        if (AvatarInfos.ContainsKey(id)) return AvatarInfos[id];
        return null;
    }


}
