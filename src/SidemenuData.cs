/*
 * Serializable side-menu row with id, name, description, cost, image path and an added damage
 * value, each read and written unchanged through its property.
 */
using UnityEngine;

[System.Serializable]
public class SidemenuData {

	[SerializeField]
	private int id;

	[SerializeField]
	private string name;

	[SerializeField]
	private string desc;

	[SerializeField]
	private int cost;

	[SerializeField]
	private string image_path;

	/// <summary>
	/// Exposed as Damage rather than under its own name, so search for both when changing it.
	/// </summary>
	[SerializeField]
	private int adddamage;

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
	public string Image_Path
	{
		get
		{
			return image_path;
		}
		set
		{
			image_path = value;
		}
	}

	[ExposeProperty]
	public int Damage
	{
		get
		{
			return adddamage;
		}
		set
		{
			adddamage = value;
		}
	}
}
