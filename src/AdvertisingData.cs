/*
 * Serializable row of advertising values whose private fields Unity stores and the Inspector
 * shows; each ExposeProperty property reads or writes its field directly with no checks.
 */
using UnityEngine;

[System.Serializable]
public class AdvertisingData {

	/// <summary>
	/// Unity serializes by field name, so renaming any of these fields drops values already saved
	/// in existing assets, while properties can be renamed freely.
	/// </summary>
	[SerializeField]
	private int id;

	[SerializeField]
	private int type;

	[SerializeField]
	private string name;

	[SerializeField]
	private string desc;

	[SerializeField]
	private int cooltime;

	[SerializeField]
	private float reward;

	[SerializeField]
	private int cost;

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
	public string Name
	{
		get
		{
			return name;
		}
		set
		{
			name = value;
		}
	}

	[ExposeProperty]
	public string Desc
	{
		get
		{
			return desc;
		}
		set
		{
			desc = value;
		}
	}

	[ExposeProperty]
	public int Cooltime
	{
		get
		{
			return cooltime;
		}
		set
		{
			cooltime = value;
		}
	}

	[ExposeProperty]
	public float Reward
	{
		get
		{
			return reward;
		}
		set
		{
			reward = value;
		}
	}

	[ExposeProperty]
	public int Cost
	{
		get
		{
			return cost;
		}
		set
		{
			cost = value;
		}
	}
}
