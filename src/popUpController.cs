/*
 * Creates popups on demand. Initialize caches the scene object named "UI" and the PopUp prefab in
 * static fields, and must run before CreatingPopup, which instantiates the prefab under that
 * object and forwards its arguments to the matching SetPopup.
 */
using UnityEngine;

public class PopUpController : MonoBehaviour
{
    /// <summary>
    /// The value picks both the SetPopup branch and the button routing in PopUp.
    /// </summary>
    public enum PopUpType
    {
        None,
        Menu_buy,
        Menu_upgrade,
        Character_Attack,
        Character_Fever,
        Character_Critical,
        Pet,
        Avatar,
        Catalogue,
        Absensce,
        Exit,
    }

    static PopUp popup;
    static GameObject canvas;

    public static void Initialize()
    {
        canvas = GameObject.Find("UI");
        popup = Resources.Load<PopUp>("Prefab/popUp");
    }

    //curTableId
    //type이 upgrade buy
    //index0 cateory
    //index1 index 
    public static void CreatingPopup(int curTableId, PopUpController.PopUpType type, int index0, int index1 = 0)
    {
        PopUp newpopUp = Instantiate(popup);
        // Passing false keeps the prefab's local layout instead of preserving its world position
        // under the canvas.
        newpopUp.transform.SetParent(canvas.transform, false);
        newpopUp.SetPopup(curTableId, type, index0, index1);
    }

    //타이틀
    //LV
    //이름
    //내용
    //이미지
    //인덱스
    //팝업 타입
    public static void CreatingPopup(string title, string Lv, string name, string desc, string resourcesPath, int Index, PopUpController.PopUpType Type)
    {
        PopUp newpopUp = Instantiate(popup);
        newpopUp.transform.SetParent(canvas.transform, false);
        newpopUp.SetPopup(title, Lv, name, desc, resourcesPath, Index, Type);
    }
}
