/*
 * Serializable avatar row: text, cost, resource and icon paths, fever time, attack and critical
 * values and two sound names, each exposed through a pass-through property with no validation.
 */
using UnityEngine;

[System.Serializable]
public class AvatarData {

	[SerializeField]
	private int id;

	[SerializeField]
	private string name;

	[SerializeField]
	private string desc;

	[SerializeField]
	private string abilitydesc;

	[SerializeField]
	private int cost;

	/// <summary>
	/// Backs the Resource property; the property and field names differ, so search for both when
	/// renaming.
	/// </summary>
	[SerializeField]
	private string res;

	[SerializeField]
	private string iconpath;

	/// <summary>
	/// Fever time is the only float here; the other numeric values are ints.
	/// </summary>
	[SerializeField]
	private float fevertime;

	[SerializeField]
	private int attack;

	[SerializeField]
	private int critical;

	/// <summary>
	/// Unity serializes by field name, so renaming these fields loses values already stored in
	/// assets; the property names can change freely.
	/// </summary>
	[SerializeField]
	private string attackSound;

	[SerializeField]
	private string feverSound;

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
	public string Abilitydesc
	{
		get
		{
			return abilitydesc;
		}
		set
		{
			abilitydesc = value;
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

	[ExposeProperty]
	public string Resource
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
	public string Iconpath
	{
		get
		{
			return iconpath;
		}
		set
		{
			iconpath = value;
		}
	}

	[ExposeProperty]
	public float FeverTime
	{
		get
		{
			return fevertime;
		}
		set
		{
			fevertime = value;
		}
	}

	[ExposeProperty]
	public int Attack
	{
		get
		{
			return attack;
		}
		set
		{
			attack = value;
		}
	}

	[ExposeProperty]
	public int Critical
	{
		get
		{
			return critical;
		}
		set
		{
			critical = value;
		}
	}

	[ExposeProperty]
	public string AttackSound
	{
		get
		{
			return attackSound;
		}
		set
		{
			attackSound = value;
		}
	}

	[ExposeProperty]
	public string FeverSound
	{
		get
		{
			return feverSound;
		}
		set
		{
			feverSound = value;
		}
	}
}
