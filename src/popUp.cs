/*
 * Fills in one modal popup and reacts to its buttons. SetPopup picks a PopUpType branch, which
 * usually loads a table row by curTableId, writes its text and textures into the
 * inspector-assigned UI fields, and switches which ability row and buttons are visible. The type
 * and index0 are kept in fields so the button handlers (BtnYesClick, BtnNoClick, BtnDiaClick) can
 * send the choice to the matching GameManager call. SetPopup has to run before any click, because
 * the handlers read UpType and Index0 that it sets. Every handler ends by destroying the popup's
 * GameObject, so each instance serves a single decision.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Script on the popup prefab; the public fields below are assigned in the Unity inspector, and the
/// SetPopup branches write to them directly.
/// </summary>
public class PopUp : MonoBehaviour
{
    public Text Title;
    /// <summary>
    /// Shows the row's level number; pets and avatars clear it, and the Absensce and Exit branches
    /// hide it.
    /// </summary>
    public Text LV;
    public Text Name;
    public Text Desc;
    public Text BtnYesText;
    public Text BtnNoText;
    public Image Img;
    /// <summary>
    /// UpgradeAbility holds the before/after texts and BuyAbility the single price text; buy-style
    /// branches show BuyAbility, upgrade-style branches show UpgradeAbility, and Avatar hides both.
    /// </summary>
    public GameObject UpgradeAbility;
    public GameObject BuyAbility;

    /// <summary>
    /// Shown only by the Catalogue branch, where it replaces the Yes and No buttons.
    /// </summary>
    public GameObject btnExit;
    public GameObject btnYes;
    public GameObject btnNo;

    /// <summary>
    /// btnDia is the Absensce branch's extra option; btnDiasbled is switched on with it when the
    /// player holds fewer than 10 dia.
    /// </summary>
    public GameObject btnDia;
    public GameObject btnDiasbled;

    //UpAB
    public Image AbilityIcon;
    public Text AbilityText;

    //Buy
    public Text BuyAbilityText;

    //Up
    public Text UpgradeBeforeText;
    public Text UpgradeAfterText;

    //Dia
    public Text DiaText;

    /// <summary>
    /// Index0 is what BtnYesClick passes to GameManager; in the Menu branches it also picks the
    /// image size, and in Absensce it is the gold amount shown.
    /// </summary>
    int Index0;
    int Index1;
    /// <summary>
    /// Read by every button handler to decide what a click means.
    /// </summary>
    private PopUpController.PopUpType UpType;
    //curTableId
    //type이 upgrade buy
    //index0 cateory
    //index1 index 
    public void SetPopup(int curTableId, PopUpController.PopUpType type, int index0, int index1 = 0)
    {
        // The sound plays before any lookup, so a popup that destroys itself for lack of data
        // still plays it.
        audioController.instance.playAudio("UI_Popup", false, 1.0f, "oneshot");
        // Stored before the switch, so they are set even when a branch later destroys the popup.
        Index0 = index0;
        Index1 = index1;
        UpType = type;
        // The special buttons start hidden, and only the branches that need them switch them back
        // on.
        btnExit.gameObject.SetActive(false);
        btnDia.gameObject.SetActive(false);
        btnDiasbled.gameObject.SetActive(false);
        switch (type)
        {
            case PopUpController.PopUpType.Menu_buy:
                {
                    //구매
                    FoodInfo tempfood = Global.m_FoodDataManager.GetFoodinfo(curTableId);
                    // With no food row there is nothing to show, so the popup removes itself.
                    // Unity destroys at the end of the frame, so the return is what stops further
                    // writes to the fields.
                    if (tempfood == null)
                    {
                        Destroy(this.gameObject);
                        return;
                    }
                    Title.text = "음식 구매";
                    Name.text = tempfood.name;
                    LV.text = tempfood.upgradeLv.ToString();
                    // The "as" cast gives null if the asset at tempfood.res is missing or is not a
                    // Texture.
                    Texture tex = Resources.Load(tempfood.res) as Texture;
                    Img.material.mainTexture = tex;

                    // Here Index0 acts as the food category: 1 and 2 get a tall 64x128 frame, 9 a
                    // wide 256x128 frame, and any other value a 128x128 square. For example,
                    // index0 = 2 gives 64 wide.
                    if (Index0 == 1 || Index0 == 2)
                    {
                        Img.rectTransform.sizeDelta = new Vector2(64, 128);
                    }
                    else if (Index0 == 9)
                    {
                        Img.rectTransform.sizeDelta = new Vector2(256, 128);
                    }
                    else
                    {
                        Img.rectTransform.sizeDelta = new Vector2(128, 128);
                    }
                    Desc.text = tempfood.desc;
                    AbilityText.text = tempfood.ability;
                    Texture AbIconTex = Resources.Load("UI_Img/money/gold") as Texture;
                    AbilityIcon.material.mainTexture = AbIconTex;

                    UpgradeAbility.gameObject.SetActive(false);
                    BuyAbility.gameObject.SetActive(true);
                    // "#,##0" drops decimals and groups thousands with the current culture's
                    // separator, e.g. 1234567 becomes "1,234,567".
                    BuyAbilityText.text = string.Format("{0:#,##0}", tempfood.money);
                }
                break;
            case PopUpController.PopUpType.Menu_upgrade:
                {
                    //강화
                    FoodInfo tempfood = Global.m_FoodDataManager.GetFoodinfo(curTableId);
                    // The "after" price comes from row curTableId and the "before" price from row
                    // curTableId - 1. For example, curTableId 105 shows row 104's money as before
                    // and row 105's as after. Both rows must exist, or the popup is destroyed.
                    FoodInfo tempfood1 = Global.m_FoodDataManager.GetFoodinfo(curTableId - 1);
                    if (tempfood == null || tempfood1 == null)
                    {
                        Destroy(this.gameObject);
                        return;
                    }
                    Title.text = "음식 Up";
                    Name.text = tempfood.name;
                    LV.text = tempfood.upgradeLv.ToString();
                    Texture tex = Resources.Load(tempfood.res) as Texture;
                    Img.material.mainTexture = tex;


                    if (Index0 == 1 || Index0 == 2)
                    {
                        Img.rectTransform.sizeDelta = new Vector2(64, 128);
                    }
                    else if (Index0 == 9)
                    {
                        Img.rectTransform.sizeDelta = new Vector2(256, 128);
                    }
                    else
                    {
                        Img.rectTransform.sizeDelta = new Vector2(128, 128);
                    }
                    Desc.text = tempfood.desc;
                    AbilityText.text = tempfood.ability;
                    Texture AbIconTex = Resources.Load("UI_Img/money/gold") as Texture;
                    AbilityIcon.material.mainTexture = AbIconTex;
                    UpgradeAbility.gameObject.SetActive(true);
                    BuyAbility.gameObject.SetActive(false);

                    UpgradeAfterText.text = string.Format("{0:#,##0}", tempfood.money);
                    // Both values use the same grouping format as the buy price.
                    UpgradeBeforeText.text = string.Format("{0:#,##0}", tempfood1.money);
                }
                break;
            case PopUpController.PopUpType.Character_Attack:
                {
                    //캐릭터 강화하기
                    SkillInfo tempSkill = Global.m_SkillDataManager.GetSkillinfo(curTableId);
                    // Character rows go the other way: curTableId is the current row and
                    // curTableId + 1 supplies the after value plus the name, level and description
                    // shown. If no next row exists, the popup closes itself.
                    SkillInfo tempSkill1 = Global.m_SkillDataManager.GetSkillinfo(curTableId + 1);
                    if (tempSkill == null || tempSkill1 == null)
                    {
                        Destroy(this.gameObject);
                        return;
                    }
                    Title.text = "캐릭터 강화";
                    Name.text = tempSkill1.name;
                    LV.text = tempSkill1.lv.ToString();
                    Texture tex = Resources.Load("Icon/Character/Icon_muscle") as Texture;
                    Img.material.mainTexture = tex;
                    Desc.text = tempSkill1.desc;
                    AbilityText.text = "탭당 섭취량";
                    Texture AbIconTex = Resources.Load("Icon/Character/DamageIcon") as Texture;
                    AbilityIcon.material.mainTexture = AbIconTex;
                    UpgradeAbility.gameObject.SetActive(true);
                    BuyAbility.gameObject.SetActive(false);
                    // If addDamage has a fractional part, the (int) cast drops it before
                    // BasicDamage is added. For example, 12.7 with BasicDamage 10 displays 22.
                    int aft = (int)tempSkill1.addDamage + GameManager.instance.BasicDamage;
                    int bef = (int)tempSkill.addDamage + GameManager.instance.BasicDamage;
                    UpgradeAfterText.text = string.Format("{0:#,##0}",aft);
                    UpgradeBeforeText.text = string.Format("{0:#,##0}",bef);
                    
                }
                break;
            case PopUpController.PopUpType.Character_Critical:
                {
                    //캐릭터 강화하기
                    SkillInfo tempSkill = Global.m_SkillDataManager.GetSkillinfo(curTableId);
                    SkillInfo tempSkill1 = Global.m_SkillDataManager.GetSkillinfo(curTableId + 1);
                    if (tempSkill == null || tempSkill1 == null)
                    {
                        Destroy(this.gameObject);
                        return;
                    }
                    Title.text = "캐릭터 강화";
                    Name.text = tempSkill1.name;
                    LV.text = tempSkill1.lv.ToString();
                    Texture tex = Resources.Load("Icon/Character/Icon_teeth") as Texture;
                    Img.material.mainTexture = tex;
                    Desc.text = tempSkill1.desc;
                    AbilityText.text = "크리티컬 확률 증가";
                    Texture AbIconTex = Resources.Load("Icon/Character/CriticalIcon") as Texture;
                    AbilityIcon.material.mainTexture = AbIconTex;
                    UpgradeAbility.gameObject.SetActive(true);
                    BuyAbility.gameObject.SetActive(false);
                    // The addDamage column is read here as a rate increment added to CriticalRate.
                    // Plain ToString gives no grouping, e.g. 2.5 + 5 shows "7.5%".
                    float aft = tempSkill1.addDamage + GameManager.instance.CriticalRate;
                    float bef = tempSkill.addDamage + GameManager.instance.CriticalRate;
                    UpgradeAfterText.text = aft.ToString() + "%";
                    UpgradeBeforeText.text = bef.ToString() + "%";
                    
                }
                break;
            case PopUpController.PopUpType.Character_Fever:
                {
                    //캐릭터 강화하기
                    SkillInfo tempSkill = Global.m_SkillDataManager.GetSkillinfo(curTableId);
                    SkillInfo tempSkill1 = Global.m_SkillDataManager.GetSkillinfo(curTableId + 1);
                    if (tempSkill == null || tempSkill1 == null)
                    {
                        Destroy(this.gameObject);
                        return;
                    }
                    Title.text = "캐릭터 강화";
                    Name.text = tempSkill1.name;
                    LV.text = tempSkill1.lv.ToString();
                    Texture tex = Resources.Load("Icon/Character/Icon_guts") as Texture;
                    Img.material.mainTexture = tex;
                    Desc.text = tempSkill1.desc;
                    AbilityText.text = "각성시간 증가";
                    Texture AbIconTex = Resources.Load("Icon/Character/FeverIcon") as Texture;
                    AbilityIcon.material.mainTexture = AbIconTex;
                    UpgradeAbility.gameObject.SetActive(true);
                    BuyAbility.gameObject.SetActive(false);
                    // Same pattern, with addDamage added to BasicFeverTime and a seconds suffix
                    // instead of a percent sign.
                    float aft = tempSkill1.addDamage + GameManager.instance.BasicFeverTime;
                    float bef = tempSkill.addDamage + GameManager.instance.BasicFeverTime;
                    UpgradeAfterText.text = aft.ToString() + "초";
                    UpgradeBeforeText.text = bef.ToString() +"초";

                }
                break;
            case PopUpController.PopUpType.Pet:
                {
                    //펫을 구매한다.
                    PetInfo tempPet = Global.m_PetDataManager.GetPetinfo(curTableId);
                    // A missing pet row closes the popup, as in the other lookup branches.
                    if (tempPet == null)
                    {
                        Destroy(this.gameObject);
                        return;
                    }
                    Title.text = "펫 입양 신청서";
                    Name.text = tempPet.name;
                    Texture tex = Resources.Load(tempPet.iconres) as Texture;
                    Img.material.mainTexture = tex;

                    // Pets show no level, so the text is emptied rather than left with prefab or
                    // earlier content.
                    LV.text = string.Empty;
                    Desc.text = tempPet.desc;
                    AbilityText.text = "초당 획득 골드";
                    Texture AbIconTex = Resources.Load("UI_Img/money/gold") as Texture;
                    AbilityIcon.material.mainTexture = AbIconTex;

                    UpgradeAbility.gameObject.SetActive(false);
                    BuyAbility.gameObject.SetActive(true);
                    BuyAbilityText.text = string.Format("{0:#,##0}", tempPet.money);
                }
                break;
            case PopUpController.PopUpType.Avatar:
                {
                    AvatarInfo tempAvatar = Global.m_AvatarDataManager.GetAvatarinfo(curTableId);
                    if (tempAvatar == null)
                    {
                        Destroy(this.gameObject);
                        return;
                    }
                    Title.text = "영입 신청서";
                    Name.text = tempAvatar.name;
                    Texture tex = Resources.Load(tempAvatar.iconPath) as Texture;
                    Img.material.mainTexture = tex;

                    LV.text = string.Empty;
                    Desc.text = tempAvatar.desc;
                    AbilityText.text = tempAvatar.abilitydesc;
                    // Avatars show only AbilityText with the avatar's ability description; the
                    // icon and both value rows are hidden.
                    AbilityIcon.gameObject.SetActive(false);
                    UpgradeAbility.gameObject.SetActive(false);
                    BuyAbility.gameObject.SetActive(false);
                }
                break;
            case PopUpController.PopUpType.Catalogue:
                {
                    //구매
                    FoodInfo tempfood = Global.m_FoodDataManager.GetFoodinfo(curTableId);
                    if (tempfood == null)
                    {
                        Destroy(this.gameObject);
                        return;
                    }
                    Title.text = "도감";
                    Name.text = tempfood.name;
                    LV.text = tempfood.upgradeLv.ToString();
                    Texture tex = Resources.Load(tempfood.res) as Texture;
                    Img.material.mainTexture = tex;
                    // Unlike the Menu branches, the size is chosen from the row's own type field
                    // rather than index0, using the same 1/2, 9 and other thresholds.
                    if (tempfood.type == 1 || tempfood.type == 2)
                    {
                        Img.rectTransform.sizeDelta = new Vector2(64, 128);
                    }
                    else if (tempfood.type == 9)
                    {
                        Img.rectTransform.sizeDelta = new Vector2(256, 128);
                    }
                    else
                    {
                        Img.rectTransform.sizeDelta = new Vector2(128, 128);
                    }
                    Desc.text = tempfood.desc;
                    AbilityText.text = tempfood.ability;
                    Texture AbIconTex = Resources.Load("UI_Img/money/gold") as Texture;
                    AbilityIcon.material.mainTexture = AbIconTex;

                    UpgradeAbility.gameObject.SetActive(false);
                    BuyAbility.gameObject.SetActive(true);
                    BuyAbilityText.text = string.Format("{0:#,##0}", tempfood.money);

                    // The catalogue entry is view-only: Yes and No are hidden and only btnExit is
                    // offered.
                    btnExit.gameObject.SetActive(true);
                    btnNo.gameObject.SetActive(false);
                    btnYes.gameObject.SetActive(false);
                }
                break;
            // No table lookup here: curTableId is not read, and index0 carries the gold reward
            // shown in BuyAbilityText.
            case PopUpController.PopUpType.Absensce:
                {
                    Title.text = "자리비움 보상";
                    Name.gameObject.SetActive(false);
                    LV.gameObject.SetActive(false);

                    Texture tex = Resources.Load("Icon/ad_icon/money") as Texture;
                    Img.material.mainTexture = tex;

                    Img.rectTransform.sizeDelta = new Vector2(256, 256);

                    Desc.text = "옴마나! 펫들이 돈 벌어왔네?";
                    AbilityText.text = "획득골드";
                    Texture AbIconTex = Resources.Load("UI_Img/money/gold") as Texture;
                    AbilityIcon.material.mainTexture = AbIconTex;

                    UpgradeAbility.gameObject.SetActive(false);
                    BuyAbility.gameObject.SetActive(true);
                    BuyAbilityText.text = string.Format("{0:#,##0}",index0);

                    btnExit.gameObject.SetActive(false);
                    btnNo.gameObject.SetActive(false);
                    btnDia.gameObject.SetActive(true);
                    btnYes.gameObject.SetActive(true);
                    BtnYesText.text = "그냥받기";
                    DiaText.text = "10개로 3배";
                    // btnDiasbled follows the dia count: GetDia() returning 9 shows it, and 10 or
                    // more hides it.
                    if(GameDataManager.Getinstance().GetDia()<10)
                    {
                        btnDiasbled.gameObject.SetActive(true);
                    }
                    else
                    {
                        btnDiasbled.gameObject.SetActive(false);
                    }

                }
                break;
            // In this branch BtnYesClick only closes the popup, while BtnNoClick calls
            // Application.Quit.
            case PopUpController.PopUpType.Exit:
                {
                    Title.text = "종료";
                    Name.gameObject.SetActive(false);
                    LV.gameObject.SetActive(false);

                    Texture tex = Resources.Load("UI_Img/exit") as Texture;
                    Img.material.mainTexture = tex;

                    Img.rectTransform.sizeDelta = new Vector2(256, 256);

                    Desc.text = "게임을 종료하시겠습니까?";
                    AbilityText.gameObject.SetActive(false);
                    AbilityIcon.gameObject.SetActive(false);
                    BuyAbilityText.gameObject.SetActive(false);
                    UpgradeBeforeText.gameObject.SetActive(false);
                    UpgradeAfterText.gameObject.SetActive(false);
                    BtnYesText.text = "실행";
                    BtnNoText.text = "종료";
                    UpgradeAbility.gameObject.SetActive(false);
                }
                break;
            // None, or any value without a branch, leaves nothing to display, so the popup is
            // removed.
            default:
                {
                    Destroy(this.gameObject);
                }
                break;
        }
    }

    //타이틀
    //LV
    //이름
    //내용
    //이미지
    //인덱스
    //팝업 타입
    public void SetPopup(string title, string Lv, string name, string desc, string resourcesPath, int Index, PopUpController.PopUpType Type)
    {
        // Free-form overload: the caller supplies the texts and resource path directly. It does no
        // table lookup and changes no visibility, so the prefab's default layout stays as it is.
        // Index becomes Index0 and Type becomes UpType, so the button handlers route clicks
        // exactly as they do for the other overload.
        Title.text = title;
        Name.text = name;
        Desc.text = desc;
        LV.text = Lv;
        Index0 = Index;
        BtnYesText.text = "예스";
        BtnNoText.text = "노";
        UpType = Type;
        Texture tex = Resources.Load(resourcesPath) as Texture;
        Img.material.mainTexture = tex;
    }

    //확인
    public void BtnYesClick()
    {
        // The confirm sound plays first, then UpType picks the GameManager completion call that
        // receives Index0.
        audioController.instance.playAudio("UI_yes", false, 1.0f, "oneshot");
        switch (UpType)
        {
            case PopUpController.PopUpType.Menu_buy:
                {
                    GameManager.instance.CompleteBuyFood(Index0);
                    Destroy(this.gameObject);
                }
                break;
            case PopUpController.PopUpType.Menu_upgrade:
                {
                    GameManager.instance.CompleteUpgradeFood(Index0);
                    Destroy(this.gameObject);
                }
                break;
            // All three character types share one completion call, and only Index0 tells them
            // apart.
            case PopUpController.PopUpType.Character_Attack:
            case PopUpController.PopUpType.Character_Fever:
            case PopUpController.PopUpType.Character_Critical:
                {
                    GameManager.instance.CompleteUpgradeCharacter(Index0);
                    Destroy(this.gameObject);
                }
                break;
            case PopUpController.PopUpType.Pet:
                {
                    GameManager.instance.CompleteBuyPet(Index0);
                    Destroy(this.gameObject);
                }
                break;
            case PopUpController.PopUpType.Avatar:
                {
                    GameManager.instance.ComplectBuyAvatar(Index0);
                    Destroy(this.gameObject);
                }
                break;
            case PopUpController.PopUpType.Catalogue:
                {
                    Destroy(this.gameObject);
                }
                break;
            // Plain collection of the absence reward; the dia option goes through BtnDiaClick
            // instead.
            case PopUpController.PopUpType.Absensce:
            {
                GameManager.instance.Absensce();
                Destroy(this.gameObject);
            }
            break;
            // Closes the popup and returns; the game keeps running.
            case PopUpController.PopUpType.Exit:
                {
                    Destroy(this.gameObject);
                    return;
                }
            default:
                {
                    Destroy(this.gameObject);
                }
                break;
        }
        Destroy(this.gameObject);
    }
    //취소
    public void BtnNoClick()
    {
        // For the Exit type the No button quits the application; Application.Quit is ignored when
        // running inside the Unity editor.
        if(UpType == PopUpController.PopUpType.Exit)
        {
            audioController.instance.playAudio("UI_yes", false, 1.0f, "oneshot");
            Application.Quit();
            Destroy(this.gameObject);
        }
        audioController.instance.playAudio("UI_no", false, 1.0f, "oneshot");
        Destroy(this.gameObject);
    }

    public void BtnDiaClick()
    {
        
        // Only the Absensce type does anything on the dia button (AbsensceandAds); any other type
        // just closes the popup.
        if (UpType == PopUpController.PopUpType.Absensce)
        {
            audioController.instance.playAudio("UI_yes", false, 1.0f, "oneshot");
            GameManager.instance.AbsensceandAds();
            Destroy(this.gameObject);
        }
        Destroy(this.gameObject);
    }
}
