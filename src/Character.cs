/*
 * Table asset holding an array of CharacterData rows plus sheet and worksheet names; OnEnable
 * replaces a null array with an empty one so readers can loop over it without a null check.
 */
using UnityEngine;

[System.Serializable]
public class Character : ScriptableObject
{

	public CharacterData[] dataArray;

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
		if (dataArray == null)
		{
			dataArray = new CharacterData[0];
		}
	}

}
