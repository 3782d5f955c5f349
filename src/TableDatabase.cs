/*
 * Table asset holding an array of rows of type T plus the sheet and worksheet names of
 * BaseDatabase; OnEnable replaces a null array with an empty one so readers can loop over it
 * without a null check, as Character does.
 */
using UnityEngine;

[System.Serializable]
public class TableDatabase<T> : BaseDatabase
{

	public T[] dataArray;

	void OnEnable()
	{
		if (dataArray == null)
		{
			dataArray = new T[0];
		}
	}

}

[System.Serializable]
public class Advertising : TableDatabase<AdvertisingData> { }

[System.Serializable]
public class Avatar : TableDatabase<AvatarData> { }

[System.Serializable]
public class Chatting : TableDatabase<ChattingData> { }

[System.Serializable]
public class Food : TableDatabase<FoodData> { }

[System.Serializable]
public class Globals : TableDatabase<GlobalsData> { }

[System.Serializable]
public class Pet : TableDatabase<PetData> { }

[System.Serializable]
public class Sidemenu : TableDatabase<SidemenuData> { }
