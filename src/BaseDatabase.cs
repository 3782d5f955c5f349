/*
 * ScriptableObject asset that stores only a sheet name and a worksheet name, kept serialized but
 * hidden in the Inspector and reached through plain pass-through properties.
 */
using UnityEngine;

[System.Serializable]
public class BaseDatabase : ScriptableObject
{

	[HideInInspector][SerializeField]
	public string sheetName = string.Empty;
	[HideInInspector][SerializeField]
	public string worksheetName = string.Empty;

	[ExposeProperty]
	public string SheetName
	{
		get
		{
			return sheetName;
		}
		set
		{
			sheetName = value;
		}
	}

	[ExposeProperty]
	public string WorksheetName
	{
		get
		{
			return worksheetName;
		}
		set
		{
			worksheetName = value;
		}
	}

	void OnEnable()
	{

	}

}
