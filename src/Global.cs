/*
 * Static entry point that builds the data managers and loads their tables once. Create runs
 * LoadDataFiles on the first call and then sets the flag; later calls return false without
 * reloading. Other code reaches the tables through the public static manager fields, which stay
 * null until loading has run.
 */
using UnityEngine;
using System.Security.Cryptography;


public static class Global
{
	private static bool isInitialized = false;

	public static FoodDataManager m_FoodDataManager;
	public static SkillDataManager m_SkillDataManager;
	public static GlobalsDataManager m_GlobalsDataManager;
	public static PetDataManager m_PetDataManager;
    public static AvatarDataManager m_AvatarDataManager;
    public static AdvertisingDataManager m_AdvertisingDataManager;
    public static ChatDataManager m_ChatDataManager;

    public static bool IsInitialized
	{
		get { return isInitialized; }
	}

	public static bool Create()
	{
		if(isInitialized)
		{
			return false;
		}
		
		// The flag is set only after loading, so if a loader throws, isInitialized stays false and
		// a later Create tries again.
		LoadDataFiles();

		isInitialized = true;
		return true;
	}


	/// <summary>
	/// Public and unguarded: calling it directly replaces each listed manager with a freshly loaded
	/// one whatever isInitialized says. Every manager is constructed before any table is loaded.
	/// </summary>
	public static void LoadDataFiles()
	{
		m_SkillDataManager = new SkillDataManager();
		m_FoodDataManager = new FoodDataManager();
		m_GlobalsDataManager = new GlobalsDataManager();
		m_PetDataManager = new PetDataManager ();
        m_AvatarDataManager = new AvatarDataManager ();
        m_AdvertisingDataManager = new AdvertisingDataManager();
        m_ChatDataManager = new ChatDataManager();
        m_SkillDataManager.LoadDataFile();
		m_FoodDataManager.LoadDataFile();
		m_GlobalsDataManager.LoadDataFile();
		m_PetDataManager.LoadDataFile ();
        m_AvatarDataManager.LoadDataFile ();
        m_AdvertisingDataManager.LoadDataFile();
        m_ChatDataManager.LoadDataFile();
    }
}
