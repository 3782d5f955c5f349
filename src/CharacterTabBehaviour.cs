/*
 * Fills the character tab's passive skill rows from saved progress. Each row's skill id is built
 * from its slot and saved level, and whether the next id exists decides if the row is maxed. The
 * row's texts, upgrade button and disabled overlay are then set from the skill data and current
 * gold. Nothing runs by itself, so Initializing must be called again whenever levels or gold
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterTabBehaviour : MonoBehaviour
{
    /// <summary>
    /// One entry per passive slot, in the same order as the saved passive index array; it needs at
    /// least Constants.MaxPassiveCount entries.
    /// </summary>
    public CharacterButtonLink[] CharacterButton;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
     public void Initializing()
    {
        
        int[] index = GameDataManager.Getinstance().GetPassiveIndex();

        for (int i = 0; i < Constants.MaxPassiveCount; i++)
        {
            // Skill ids encode slot and level as slot*1000+level with a 1-based slot, so slot i=1
            // with saved level 7 gives 2007.
            int passiveLevel = ((i + 1) * 1000) + index[i];

            // A missing next-level entry (2008 in that example) marks the maximum; the current
            // entry must exist in both branches.
            SkillInfo next = Global.m_SkillDataManager.GetSkillinfo(passiveLevel + 1);
            if (next == null) //max
            {
                SkillInfo skill = Global.m_SkillDataManager.GetSkillinfo(passiveLevel);
                CharacterButton[i].strDesc.text   = skill.desc;
                CharacterButton[i].strName.text   = skill.name;
                CharacterButton[i].lv.text        = "MAX";      
                CharacterButton[i].cost.text      = "0";           
                CharacterButton[i].btn.gameObject.SetActive(false);
                float AddAbility = 0;
                string Style;
                if (i == 0)
                {
                    // The first slot adds a whole-number damage bonus: the skill value is
                    // truncated before the base is added, so 12.7 over a base of 100 shows 112.
                    AddAbility = (int)skill.addDamage + GameManager.instance.BasicDamage;
                    Style = string.Empty;
                }
                else if(i == 1)
                {
                    AddAbility = skill.addDamage + GameManager.instance.CriticalRate; 
                    Style      = "%";
                }
                else
                {
                    AddAbility = skill.addDamage + GameManager.instance.BasicFeverTime;
                    Style      = "초";
                }
                
                // Here every stat is shown with thousands grouping and no decimals, so 12345
                // becomes 12,345.
                CharacterButton[i].Ability.text   = string.Format("{0:#,##0}",AddAbility) + Style;         
                CharacterButton[i].btnDisabiled.gameObject.SetActive(false);
            }
            else
            {
                SkillInfo skill = Global.m_SkillDataManager.GetSkillinfo(passiveLevel);
                CharacterButton[i].strDesc.text = skill.desc;
                CharacterButton[i].strName.text = skill.name;
                CharacterButton[i].lv.text      = "LV" + skill.lv;
                CharacterButton[i].cost.text    =  string.Format("{0:#,##0}", next.cost);
                float AddAbility = 0;
                string Style;
                if (i == 0)
                {
                    AddAbility = (int)skill.addDamage + GameManager.instance.BasicDamage;
                    Style = string.Empty;
                    CharacterButton[i].Ability.text   = string.Format("{0:#,##0}",AddAbility) + Style;
                }
                else if(i == 1)
                {
                    AddAbility = skill.addDamage + GameManager.instance.CriticalRate; 
                    Style      = "%";
                    // Below max, only the damage row is grouped; the other two rows keep the full
                    // float text.
                    CharacterButton[i].Ability.text   = AddAbility.ToString() + Style;
                }
                else
                {
                    AddAbility = skill.addDamage + GameManager.instance.BasicFeverTime;
                    Style      = "초";
                     CharacterButton[i].Ability.text   = AddAbility.ToString() + Style;
                }


                // The overlay covers the button whenever gold is below the next level's cost.
                if (GameDataManager.Getinstance().GetGold() >= next.cost)
                {
                    CharacterButton[i].btnDisabiled.gameObject.SetActive(false);
                }
                else
                {
                   CharacterButton[i].btnDisabiled.gameObject.SetActive(true);
                }

            }        
        }//for
    }//Initializing

}
