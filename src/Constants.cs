/*
 * Holds count limits and setting names; the names can be passed to
 * GlobalsDataManager.GetGlobalsInfo, which returns 0 for a name not in the loaded table.
 */
using UnityEngine;

public static class Constants
{
	public static int MaxPassiveCount = 3;
	public static int MaxFoodCount = 10;
	public static int MaxSideFoodCount = 9;
	public static int MaxPetCount = 13;
	public static int MaxAvatarCount = 20;
	public static int MaxAdvertistings = 10;

	public static string Global_Basic_Damage = "Basic_Damage";
	public static string Global_Fever_Time = "Basic_Fever_Time";
	public static string Global_Fever_Count = "Basic_Fever_Count";
    public static string Global_Basic_Critical_Pro = "Basic_Critical_Pro";
}
