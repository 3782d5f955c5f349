/*
 * Indexes and kinds shared by the scripts: the passive slots in SkillData order, the ad reward
 * kinds (an ad slot is its type minus one), the tab that ScrollUpdate refreshes, and the three
 * sound channels of audioController.
 */
public enum e_SkillType
{
    attack,
    critical,
    fever,
}

public enum e_AdsRewardType
{
    Dmg = 1,
    Auto,
    FreeGold,
    FreeDia,
    Close,
}

public enum eMenuTabClick
{
    Single,
    Other,
}

public enum eUpgradeTabClick
{
    Cost = 1,
}

public enum sGameSoundType
{
    background,
    foreground,
    oneshot,
}
