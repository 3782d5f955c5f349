/*
 * Loads side-menu rows from Table/SideMenu into a dictionary keyed by ID. It returns a row by ID,
 * null if absent, or the number of distinct IDs loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class SideInfo
{
	public int id;
	public string name;
	public string desc;
	public int cost;
	public string path;

	public SideInfo(int id, string name, string desc, int cost, string path)
	{
		this.id = id;
		this.name = name;
		this.desc = desc;
		this.cost = cost;
		this.path = path;
	}
}

public class SideDataManager {
	public Dictionary<int, SideInfo> SideInfos = new Dictionary<int, SideInfo>();
	private string fname = "SideMenu";

	public SideDataManager()
	{
    }

	/// <summary>
	/// Clears before loading, so repeat calls reload; a missing asset leaves the dictionary empty
	/// and the size 0.
	/// </summary>
	public void LoadDataFile()
    {
        SideInfos.Clear();

        Sidemenu DataList;
        DataList = Resources.Load<Sidemenu>("Table/SideMenu");
        if (null != DataList)
        {
            int i;
            for (i = 0; i < DataList.dataArray.Length; i++)
            {
                // Duplicate IDs keep the first row; the Image_Path column becomes path.
                if (!SideInfos.ContainsKey(DataList.dataArray[i].ID))
                {
                    SideInfos.Add(DataList.dataArray[i].ID, new SideInfo(DataList.dataArray[i].ID, DataList.dataArray[i].Name, DataList.dataArray[i].Desc, DataList.dataArray[i].Cost, DataList.dataArray[i].Image_Path));

                }
            }
        }
        
    }

    public SideInfo GetSideinfo(int id)
    {
        if (SideInfos.ContainsKey(id)) return SideInfos[id];
        return null;
    }
    /// <summary>
    /// Counts unique IDs, so with duplicate rows it can be lower than the table's row count.
    /// </summary>
    public int GetSideInfoSize()
    {
        return SideInfos.Count;
    }
}
