/*
 * Builds a scrollable list of food rows. On Start, a coroutine waits one frame, then builds one
 * model per entry of the images array from game data and the food table. It hands the models to a
 * callback that destroys the old rows and creates a prefab row for each model. Each row's texts,
 * icon, overlays and buttons come from its model, the current gold and the game data's submenu
 * index. Its visible button calls the game manager to buy or upgrade that slot. Food IDs are built
 * as slot times 1000 plus that slot's entry from GetFoodIndex, so every slot needs an entry in
 * that array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SidemenuScrollView : MonoBehaviour
{
    /// <summary>
    /// One row's data, filled by FetchItemModelsFromeServer. isBuy true means the slot is already
    /// owned. max true means the food table has no entry for the next level, and cost then keeps
    /// whatever value was set before.
    /// </summary>
    public class SideMenuModle
    {
        public bool isBuy;
        public int Id;
        public ulong cost;
        public string desc;
        public string name;
        public int addmoney;
        public int lv;
        public bool max;
        public string texturepath;
        public int unlockTableID;
        public string unlockStaring;
    }

    public class SidemenuItemView
    {
        public int id;
        public Text Name;
        public Text Desc;
        public Text AddMoney;
        public Text Buy;
        public Text Upgrade;
        public Text BuyCost;
        public Text UpgradeCost;
        public Text Unlock;
        public Image btnDisabled;
        public Image ListDisabled;
        public RawImage icon;
        public Button btnBuy;
        public Button btnUpgrade;

        /// <summary>
        /// Looks up child objects by fixed relative paths, so the row prefab must contain every one
        /// of them; if a path is missing, Find returns null and the GetComponent call on it throws.
        /// </summary>
        public SidemenuItemView(Transform rootView)
        {
            this.Name = rootView.Find("On/Name").GetComponent<Text>();
            this.Desc = rootView.Find("On/Desc").GetComponent<Text>();
            this.AddMoney = rootView.Find("On/AddMoney").GetComponent<Text>();
            this.Buy = rootView.Find("On/Btnbuy/Buy").GetComponent<Text>();
            this.Upgrade = rootView.Find("On/BtnUpgrade/Upgrade").GetComponent<Text>();
            this.BuyCost = rootView.Find("On/Btnbuy/BuyCost").GetComponent<Text>();
            this.UpgradeCost = rootView.Find("On/BtnUpgrade/UpgradeCost").GetComponent<Text>();
            this.Unlock = rootView.Find("Unlock").GetComponent<Text>();
            this.btnBuy = rootView.Find("On/Btnbuy").GetComponent<Button>();
            this.btnUpgrade = rootView.Find("On/BtnUpgrade").GetComponent<Button>();
            this.icon = rootView.Find("On/Img").GetComponent<RawImage>();
            this.btnDisabled = rootView.Find("On/btnDisabled").GetComponent<Image>();
            this.ListDisabled = rootView.Find("ListDisabled").GetComponent<Image>();
        }
    }

    public RectTransform prefab;
    public Text countText;
    public ScrollRect scrollView;
    public RectTransform content;
    public Sprite[] images;

    /// <summary>
    /// Rebuilt on every refresh, with one view per model in slot order.
    /// </summary>
    private List<SidemenuItemView> views = new List<SidemenuItemView>();

    private void Start()
    {
        UpdateItems();
    }

    /// <summary>
    /// Can be called again to refresh the list; each call starts a new coroutine, and its callback
    /// replaces all existing rows.
    /// </summary>
    public void UpdateItems()
    {
        StartCoroutine(FetchItemModelsFromeServer((results) =>
        {
            OnReceivedNewModels(results);
        }));
        
    }

    private void OnReceivedNewModels(SideMenuModle[] models)
    {
        // Destroy only takes effect at the end of the frame, so the old rows are still children
        // while the new rows are added after them.
        foreach (Transform t in content)
        {
            Destroy(t.gameObject);
        }
        views.Clear();
        int Slot = 0;
        GameObject Menutem = Resources.Load<GameObject>("Prefab/MenutemPrefab");
        foreach (SideMenuModle item in models)
        {
            GameObject obj = Instantiate<GameObject>(Menutem.gameObject);
            obj.transform.SetParent(content, false);
            SidemenuItemView view = InitializeItemView(obj,item, Slot);
            views.Add(view);
            Slot++;
        }
    }

    /// <summary>
    /// Sets the lock state and button visibility from isBuy, fills the texts, greys the button when
    /// gold is short, and then either stops at the MAX state or wires a buy or upgrade click. The
    /// later Id check overrides the button visibility chosen from isBuy.
    /// </summary>
    private SidemenuItemView InitializeItemView(GameObject obj, SideMenuModle model, int Slot)
    {
        SidemenuItemView view = new SidemenuItemView(obj.transform);
        int SubMenuMaxID = GameDataManager.Getinstance().GetFoodSubmenu();

        if (model.isBuy == false)
        {
            view.btnBuy.gameObject.SetActive(true);
            view.btnUpgrade.gameObject.SetActive(false);

            int[] foodarray = GameDataManager.Getinstance().GetFoodIndex();
            // Example: an unlockTableID of 2005 gives n = 2; if foodarray[2] is 7, NextFoodId is
            // 2007, which is at least 2005, so the row is unlocked. An unlockTableID of zero or
            // less always shows the lock overlay with the unlock text.
            int n = model.unlockTableID / 1000;
            int NextFoodId = (n * 1000) + foodarray[n];

            if (model.unlockTableID > 0 && NextFoodId >= model.unlockTableID)
            {
                view.Unlock.gameObject.SetActive(false);
                view.ListDisabled.gameObject.SetActive(false);
            }
            else
            {
                view.Unlock.gameObject.SetActive(true);
                view.Unlock.text = model.unlockStaring;
                view.ListDisabled.gameObject.SetActive(true);
            }

        }
        else
        {
            view.btnBuy.gameObject.SetActive(false);
            view.btnUpgrade.gameObject.SetActive(true);
            view.ListDisabled.gameObject.SetActive(false);
            view.Unlock.gameObject.SetActive(false);
        }

        view.Name.text = model.name;
        view.Desc.text = model.desc;
        view.AddMoney.text = string.Format("{0:#,##0}",model.addmoney);
        view.id = model.Id;
        // When current gold is below the model's cost, the disabled overlay is shown over the
        // buttons.
        if(GameDataManager.Getinstance().GetGold()>= model.cost)
        {
            view.btnDisabled.gameObject.SetActive(false);
        }
        else
        {
            view.btnDisabled.gameObject.SetActive(true);
        }

        // MAX rows show a cost of "0" and return before any click listener is added, so their
        // upgrade button triggers nothing from this code.
        if (model.max == true)      //최대치
        {
            view.UpgradeCost.text = "0";
            view.Upgrade.text = "MAX";
            view.btnUpgrade.gameObject.SetActive(true);
            view.btnBuy.gameObject.SetActive(false);
            view.icon.texture = Resources.Load(model.texturepath)as Texture;
            return view;
        }

        view.BuyCost.text = string.Format("{0:#,##0}",model.cost);
        view.UpgradeCost.text = string.Format("{0:#,##0}", model.cost);
        int nextLv = model.lv + 1;
        // For example, lv 3 gives "LV 3 > 4".
        view.Upgrade.text = "LV "+model.lv.ToString() + " > " + nextLv.ToString();
        view.icon.texture = Resources.Load(model.texturepath)as Texture;

        // Id equals the slot index. Slots above the submenu index get a buy button and the rest
        // get an upgrade button. Every refresh creates new row objects, so listeners do not pile
        // up across refreshes.
        if (model.Id > SubMenuMaxID )
        {
            view.btnUpgrade.gameObject.SetActive(false);
            view.btnBuy.gameObject.SetActive(true);
            view.btnBuy.GetComponent<Button>().onClick.AddListener(() => 
            {
                GameManager.instance.BuyFood(model.Id);
            });
        }
        else
        {
            view.btnUpgrade.gameObject.SetActive(true);
            view.btnBuy.gameObject.SetActive(false);
            view.btnUpgrade.GetComponent<Button>().onClick.AddListener(() => 
            {
                GameManager.instance.UpgradeFood(model.Id);
            });
        }
        return view;
    }

    /// <summary>
    /// Reads GameDataManager and the food table locally, builds one model per image, and passes the
    /// array to onDone.
    /// </summary>
    IEnumerator FetchItemModelsFromeServer(System.Action<SideMenuModle[]> onDone)
    {
        // Waits one frame before it reads the game data.
        yield return null;
        int iCount = images.Length;
        SideMenuModle[] results = new SideMenuModle[iCount];
        int[] Food= GameDataManager.Getinstance().GetFoodIndex();
        int SubMenuIndex = GameDataManager.Getinstance().GetFoodSubmenu();

        for (int i = 0; i < iCount; ++i)
        {
            // Example: slot 2 with Food[2] = 5 gives FoodId 2005, and 2006 is the next level's
            // entry.
            int FoodId = (i * 1000) + Food[i];
            results[i] = new SideMenuModle();
            // Slot 0 is always treated as owned and never gets unlock data.
            if (i == 0)
            {
                results[i].isBuy = true;
                FoodInfo TableInfo= Global.m_FoodDataManager.GetFoodinfo(FoodId);
                if (TableInfo!=null)
                {
                    results[i].Id = i;
                    results[i].desc = TableInfo.ability;
                    results[i].name = TableInfo.name;
                    results[i].lv = TableInfo.upgradeLv;
                    results[i].addmoney = TableInfo.money;
                    results[i].texturepath = TableInfo.catalogueicon;
                    results[i].max = false;
                }

                // If the table has no next level, the row is marked max and cost stays at its
                // default of 0; otherwise cost is the next level's upgradecost.
                FoodInfo TableInfo2 = Global.m_FoodDataManager.GetFoodinfo(FoodId + 1);
                if (TableInfo2==null)      //최대치 일때
                {
                    TableInfo = Global.m_FoodDataManager.GetFoodinfo(FoodId);
                        results[i].Id = i;
                        results[i].desc = TableInfo.ability;
                        results[i].name = TableInfo.name;
                        results[i].addmoney = TableInfo.money;
                        results[i].texturepath = TableInfo.catalogueicon;
                        results[i].max = true;
                }
                else
                {
                    results[i].cost = TableInfo2.upgradecost;
                }
            }

            else
            {
                // Slots above the submenu index are not owned yet, so their row shows the FoodId +
                // 1 entry; owned slots show their current level.
                if (SubMenuIndex < i)
                {
                    results[i].isBuy = false;
                    }
                else
                {
                    results[i].isBuy = true;
                }
                FoodInfo TableInfo;
                if (results[i].isBuy == false)
                {
                    TableInfo = Global.m_FoodDataManager.GetFoodinfo(FoodId + 1);
                }
                else
                {
                    TableInfo = Global.m_FoodDataManager.GetFoodinfo(FoodId);
                }

                // If no table entry is found, the model keeps its defaults: Id 0, null strings and
                // cost 0.
                if (TableInfo != null)
                {
                    results[i].Id = i;
                    results[i].cost = TableInfo.upgradecost;
                    results[i].desc = TableInfo.ability;
                    results[i].name = TableInfo.name;
                    results[i].lv = TableInfo.upgradeLv;
                    results[i].addmoney = TableInfo.money;
                    results[i].texturepath = TableInfo.catalogueicon;
                    results[i].unlockTableID = TableInfo.unlockID;
                    results[i].unlockStaring = TableInfo.unlocktext;
                }

                if ( results[i].isBuy == true)
                {
                    // Runs the same max check as slot 0, but only for owned slots.
                    FoodInfo TableInfo2 = Global.m_FoodDataManager.GetFoodinfo(FoodId + 1);
                    if (TableInfo2 == null)      //최대치 일때
                    {
                        TableInfo = Global.m_FoodDataManager.GetFoodinfo(FoodId);
                        results[i].Id = i;
                        results[i].desc = TableInfo.ability;
                        results[i].name = TableInfo.name;
                        results[i].max = true;
                        results[i].isBuy = true;
                        results[i].addmoney = TableInfo.money;
                        results[i].texturepath = TableInfo.catalogueicon;
                    }
                    else
                    {
                        results[i].cost = TableInfo2.upgradecost;
                    }
                }
             
            }
        }

        // Invokes the callback directly at the end of the coroutine, in the same frame as the
        // table reads.
        onDone(results);
    }
}
