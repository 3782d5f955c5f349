/*
 * Serializable row pairing an integer id and type with one chat string, which the ChatingString
 * property reads and writes unchanged.
 */
using UnityEngine;

[System.Serializable]
public class ChattingData {

	[SerializeField]
	private int id;

	[SerializeField]
	private int type;

	[SerializeField]
	private string chattingstring;

	[ExposeProperty]
	public int ID
	{
		get
		{
			return id;
		}
		set
		{
			id = value;
		}
	}

	[ExposeProperty]
	public int Type
	{
		get
		{
			return type;
		}
		set
		{
			type = value;
		}
	}

	[ExposeProperty]
	public string ChatingString
	{
		get
		{
			return chattingstring;
		}
		set
		{
			chattingstring = value;
		}
	}
}
