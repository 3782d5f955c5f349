/*
 * Builds the avatar shop list the same way as the boost list. A coroutine reads owned flags and
 * the equipped index from GameDataManager, joins them with AvatarInfo rows by slot index, and
 * passes the models to OnReceivedNewModels, which replaces all rows. Each row then shows either a
 * buy button, covered when gems run short, or a change button, and sends clicks to GameManager
 * with the avatar's id.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;// Action

public class AvatarScrollView : MonoBehaviour
{

    public RectTransform prefab;
    public Text countText;
    public ScrollRect scrollView;
    public RectTransform content;
    public Sprite[] images;

    private List<AvatarItemView> views = new List<AvatarItemView>();

    void Start()
    {
        UpdateItems();
    }
    /// <summary>
    /// Rebuilds every row. Call it after a purchase or equip so the button states match the new
    /// data.
    /// </summary>
    public void UpdateItems()
    {
        StartCoroutine(FetchItemModelsFromeServer(results =>
        {
            OnReceivedNewModels(results);
        }));
    }
    void OnReceivedNewModels(AvatarModle[] models)
    {
        foreach (Transform t in content)
        {
            Destroy(t.gameObject);
        }
        views.Clear();
        int i = 0;
        // The template comes from Resources. Old rows are destroyed at frame end, so they briefly
        // sit alongside the new ones.
        GameObject prefab = Resources.Load<GameObject>("Prefab/AvatarPrefab");
        foreach (AvatarModle model in models)
        {
            var obj = Instantiate(prefab.gameObject);
            obj.transform.SetParent(content, false);
            AvatarItemView view = InitializeItemView(obj, model, i);
            views.Add(view);
            i++;
        }

    }
    //指定されたGameObjectからItemViewコンポーネントの情報を取得
    private AvatarItemView InitializeItemView(GameObject obj, AvatarModle model, int Slot)
    {
        AvatarItemView view = new AvatarItemView(obj.transform);
        // Owned avatars show only the change button; the others show the buy button, with a cover
        // when the balance is too low.
        if (model.isBuy)//구매
        {
            view.btnChange.gameObject.SetActive(true);
            view.btnBuy.gameObject.SetActive(false);
        }
        else
        {
            view.btnChange.gameObject.SetActive(false);
            view.btnBuy.gameObject.SetActive(true);
            // The check is inclusive: a cost of 300 with exactly 300 gems enables buying.
            if(GameDataManager.Getinstance().GetDia() >= model.cost)
            {
                view.btnDisabled.gameObject.SetActive(false);
            }
            else
            {
                view.btnDisabled.gameObject.SetActive(true);
            }
        }


        view.icon.sprite = images[Slot];

        view.Name.text = model.name;
        view.Desc.text = model.desc;
        view.id = model.Id;
        // Group-separator format: 12500 becomes 12,500 and 0 stays 0.
        view.BuyCost.text = String.Format("{0:#,##0}", model.cost);

        if (model.isEquip)
        {
            view.Change.text = "사용중";
        }
        else
        {
            view.Change.text = "교체";
        }
        if (!model.isBuy)
        {
            view.btnBuy.GetComponent<Button>().onClick.AddListener(() => {//구매시 작동
                GameManager.instance.AvatarBuy(model.Id);
            });
        }
        // isBuy alone satisfies this, so every owned avatar gets the change handler, the equipped
        // one included.
        if (model.isBuy || !model.isEquip)
        {
            view.btnChange.GetComponent<Button>().onClick.AddListener(() => {//교체시 작동
                GameManager.instance.AvatarChange(model.Id);
            });
        }
        


        return view;
    }

    IEnumerator FetchItemModelsFromeServer(System.Action<AvatarModle[]> onDone)
    {
        // Waits one frame, then reads local data. onDone runs once, after every slot is filled.
        yield return null;

        int iCount = images.Length;
        AvatarModle[] results = new AvatarModle[iCount];
        int[] AvatarsBuyList = GameDataManager.Getinstance().GetAvatars();
        int SelectAvatar = GameDataManager.Getinstance().GetSelectAvatar();
        for (int i = 0; i < iCount; i++)
        {
            //アバター
            results[i] = new AvatarModle();
            // Any nonzero entry counts as owned. The list must hold at least images.Length
            // entries.
            if(AvatarsBuyList[i] == 0)
            {
                results[i].isBuy = false;
            }
            else
            {
                results[i].isBuy = true;
            }
            // The equipped avatar is matched by slot index, not by Id.
            if(SelectAvatar == i)
            {
                results[i].isEquip = true;
            }
            else
            {
                results[i].isEquip = false;
            }
         
            // Info is looked up by slot index. A missing row logs an error and leaves that model
            // with Id 0, cost 0 and null texts, and it still gets a row.
            AvatarInfo avatarinfo = Global.m_AvatarDataManager.GetAvatarinfo(i);
            if (avatarinfo == null)
            {
                Debug.LogError("AvatarData Null index :" + i);
                continue;
            }
            results[i].Id = avatarinfo.id;
            results[i].cost = avatarinfo.cost;
            results[i].desc = avatarinfo.abilitydesc;
            results[i].name = avatarinfo.name;
        }
        onDone(results);
    }



    public class AvatarModle
    {
        public bool isEquip;
        public bool isBuy;
        public int Id;
        public int cost;
        public string desc;
        public string name;
    }

    public class AvatarItemView
    {
        public int id;
        public Text Name;
        public Text Desc;
        public Text Buy;
        public Text BuyCost;
        public Text Change;
        public Image icon;
        public Image btnDisabled;
        public Button btnBuy;
        public Button btnChange;

        public AvatarItemView(Transform rootView)
        {
            Name = rootView.Find("On/Name").GetComponent<Text>();
            Desc = rootView.Find("On/Desc").GetComponent<Text>();
            Buy = rootView.Find("On/Btnbuy/Buy").GetComponent<Text>();
            BuyCost = rootView.Find("On/Btnbuy/BuyCost").GetComponent<Text>();
            Change = rootView.Find("On/BtnChange/Change").GetComponent<Text>();
            btnBuy = rootView.Find("On/Btnbuy").GetComponent<Button>();
            btnChange = rootView.Find("On/BtnChange").GetComponent<Button>();
            icon = rootView.Find("On/Img").GetComponent<Image>();
            btnDisabled = rootView.Find("On/btnDisabled").GetComponent<Image>();
        }
    }
}
