/*
 * Serializable key-value row: a string ID paired with a float that the Value property reads from
 * the field named values.
 */
using UnityEngine;

[System.Serializable]
public class GlobalsData
{
	[SerializeField]
	private string id;

	[SerializeField]
	private float values;

	[ExposeProperty]
	public string ID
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
	public float Value
	{
		get
		{
			return values;
		}
		set
		{
			values = value;
		}
	}
}
