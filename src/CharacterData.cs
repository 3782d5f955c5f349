/*
 * Serializable row with an id, upgrade level, name, text, cost and damage, each exposed through a
 * pass-through property.
 */
using UnityEngine;

[System.Serializable]
public class CharacterData {

	[SerializeField]
	private int id;

	/// <summary>
	/// Backs the UpgradeLv property; renaming the field would lose values already saved in assets.
	/// </summary>
	[SerializeField]
	private int upgradeLevel;

	[SerializeField]
	private string name;

	[SerializeField]
	private string dsce;

	/// <summary>
	/// Cost is stored as a string, so callers needing a number must parse it themselves.
	/// </summary>
	[SerializeField]
	private string cost;

	[SerializeField]
	private float damage;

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
	public int UpgradeLv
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
	public float Damage
	{
		get
		{
			return damage;
		}
		set
		{
			damage = value;
		}
	}
}
