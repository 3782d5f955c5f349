/*
 * Loads named float settings from Table/Global into a string-keyed dictionary. GetGlobalsInfo
 * returns the value for a name, or 0 when the name is absent or nothing is loaded, so a missing
 * setting and a real 0 look the same.
 */
using UnityEngine;
using System.Collections.Generic;

public class GlobalsDataManager
{
	public Dictionary<string, float> GlobalsInfos = new Dictionary<string, float>();

	private string fname = "Global";

	public GlobalsDataManager()
	{
	}

	public void LoadDataFile()
    {
        GlobalsInfos.Clear();

        Globals DataList;
        DataList = Resources.Load<Globals>("Table/Global");
        if (null != DataList)
        {
            int i;
            for (i = 0; i < DataList.dataArray.Length; i++)
            {
                // On a duplicate name the first row wins.
                if (!GlobalsInfos.ContainsKey(DataList.dataArray[i].ID))
                {
                    GlobalsInfos.Add(DataList.dataArray[i].ID, DataList.dataArray[i].Value);
                }
            }
        }
        
    }

    public float GetGlobalsInfo(string id)
    {
        if (GlobalsInfos.ContainsKey(id)) return GlobalsInfos[id];
        return 0f;
    }


}
