/*
 * Serializable food row: id, type, upgrade level, text, hp, money, resource paths, cost, catalogue
 * icon, reward, unlock text, unlock table id and a float percentage, each with a pass-through
 * property.
 */
using UnityEngine;

[System.Serializable]
public class FoodData {

	[SerializeField]
	private int id;

	/// <summary>
	/// Type is a plain int with no range check, so any stored value is passed on as it is.
	/// </summary>
	[SerializeField]
	private int type;

	[SerializeField]
	private int upgradeLevel;

	[SerializeField]
	private string name;

	[SerializeField]
	private string dsce;

	[SerializeField]
	private string ability;

	[SerializeField]
	private int hp;

	[SerializeField]
	private int money;

	[SerializeField]
	private string resource;

	/// <summary>
	/// Backs HalfResource; like every field here, its name is the serialized key, so renaming it
	/// drops saved values.
	/// </summary>
	[SerializeField]
	private string halfresource;

	/// <summary>
	/// Cost is a string, not a number, so callers must parse it.
	/// </summary>
	[SerializeField]
	private string cost;

	/// <summary>
	/// Unlike the fields above, this and the next four are public, so code can change them without
	/// going through their properties.
	/// </summary>
	[SerializeField]
	public string catalogueicon;

	[SerializeField]
	public int foodreward;

	[SerializeField]
	public string unlocktext;

	/// <summary>
	/// Read through UnLockTableId, whose capitalisation differs from the field name.
	/// </summary>
	[SerializeField]
	public int unlockTableId;

	/// <summary>
	/// The only float field in the row.
	/// </summary>
	[SerializeField]
	public float diapercent;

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
	public int UpgradeLevel
	{
		get
		{
			return upgradeLevel;
		}
		set
		{
			upgradeLevel = value;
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
	public string Ability
	{
		get
		{
			return ability;
		}
		set
		{
			ability = value;
		}
	}

	[ExposeProperty]
	public int Hp
	{
		get
		{
			return hp;
		}
		set
		{
			hp = value;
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
	public string Resource
	{
		get
		{
			return resource;
		}
		set
		{
			resource = value;
		}
	}

	[ExposeProperty]
	public string HalfResource
	{
		get
		{
			return halfresource;
		}
		set
		{
			halfresource = value;
		}
	}

	[ExposeProperty]
	public string Cost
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
	public string CatalogueIcon
	{
		get
		{
			return catalogueicon;
		}
		set
		{
			catalogueicon = value;
		}
	}

	[ExposeProperty]
	public int FoodReward
	{
		get
		{
			return foodreward;
		}
		set
		{
			foodreward = value;
		}
	}

	[ExposeProperty]
	public string UnlockText
	{
		get
		{
			return unlocktext;
		}
		set
		{
			unlocktext = value;
		}
	}

	[ExposeProperty]
	public int UnLockTableId
	{
		get
		{
			return unlockTableId;
		}
		set
		{
			unlockTableId = value;
		}
	}

	[ExposeProperty]
	public float Diapercent
	{
		get
		{
			return diapercent;
		}
		set
		{
			diapercent = value;
		}
	}
}
