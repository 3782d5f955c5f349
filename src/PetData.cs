/*
 * Serializable pet row with id, text, money, resource and icon paths, unlock text, a table type
 * and id, a cool time and info text, each behind a pass-through property.
 */
using UnityEngine;

[System.Serializable]
public class PetData
{

	[SerializeField]
	private int id;

	[SerializeField]
	private string name;

	[SerializeField]
	private string dsce;


	[SerializeField]
	private int money;

	/// <summary>
	/// Backs Res; Unity serializes by field name, so renaming this or any field here loses values
	/// already stored.
	/// </summary>
	[SerializeField]
	private string res;

	[SerializeField]
	private string iconres;

	/// <summary>
	/// Unlock is stored as a string, while the table type and id below are ints.
	/// </summary>
	[SerializeField]
	private string unlock;

	[SerializeField]
	private int tabletype;

	/// <summary>
	/// Exposed as Tableid; nothing here checks that it matches any row.
	/// </summary>
	[SerializeField]
	private int tableid;

	[SerializeField]
	private int cooltime;

	[SerializeField]
	private string info;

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
	public string Dsce
	{
		get
		{
			return dsce;
		}
		set
		{
			dsce = value;
		}
	}

	[ExposeProperty]
	public int Money
	{
		get
		{
			return money;
		}
		set
		{
			money = value;
		}
	}

	[ExposeProperty]
	public string Res
	{
		get
		{
			return res;
		}
		set
		{
			res = value;
		}
	}

	[ExposeProperty]
	public string IconRes
	{
		get
		{
			return iconres;
		}
		set
		{
			iconres = value;
		}
	}

	[ExposeProperty]
	public string Unlock
	{
		get
		{
			return unlock;
		}
		set
		{
			unlock = value;
		}
	}

	[ExposeProperty]
	public int Tabletype
	{
		get
		{
			return tabletype;
		}
		set
		{
			tabletype = value;
		}
	}

	[ExposeProperty]
	public int Tableid
	{
		get
		{
			return tableid;
		}
		set
		{
			tableid = value;
		}
	}

	[ExposeProperty]
	public int CoolTime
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
	public string Info
	{
		get
		{
			return info;
		}
		set
		{
			info = value;
		}
	}
}
