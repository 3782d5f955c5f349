/*
 * Builds the pet adoption list. UpdateItems starts a coroutine that waits one frame, then builds
 * one model per sprite in images by reading pet table ids 1, 2, 3 and so on, marking each one
 * unlocked or owned from saved progress. The callback clears the content object, clones the
 * PetPrefab resource once per model and binds each clone through InitializeItemView, with the slot
 * number choosing the icon. The images array therefore sets both the row count and the icons, and
 * saved owned-pet flags must follow the same order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PetScrollView : MonoBehaviour
{
    /// <summary>
    /// Holds references to one row's widgets, found by fixed child paths, so the prefab must
    /// contain every path looked up in the constructor.
    /// </summary>
    public class PetItemView
    {
        public	        int id;
        public Text     Name;
        public Text     Desc;
        public Text     AddMoney;
        public Text     Buy;
        public Text     offName;
        public Image    icon;
        public Image    btnDisabled;
        public Image    ListDisabled;
        public Button   btnBuy;

        public Transform On;
        public Transform Off;

        public PetItemView(Transform rootView)
        {
            Name = rootView.Find("On/Name").GetComponent<Text>();
            Desc = rootView.Find("On/Desc").GetComponent<Text>();
            AddMoney = rootView.Find("On/AddMoney").GetComponent<Text>();
            Buy  = rootView.Find("On/Btnbuy/Buy").GetComponent<Text>();
            offName = rootView.Find("Off/Name").GetComponent<Text>();
            btnBuy = rootView.Find("On/Btnbuy").GetComponent<Button>();
            icon = rootView.Find("On/Img").GetComponent<Image>();
            btnDisabled = rootView.Find("On/btnDisabled").GetComponent<Image>();
            On = rootView.Find("On").GetComponent<Transform>();
            Off = rootView.Find("Off").GetComponent<Transform>();
        }
    }

    /// <summary>
    /// Row state: isBuy shows the unlocked panel and closeBuy marks an owned pet; both start false,
    /// which means locked.
    /// </summary>
    public class PetModle
    {
        public int Id;
        public bool closeBuy;
        public int  cost;
        public string desc;
        public string name;
        public string info;
        public int  ability;
        public bool isBuy;
        public string offName;

    }

    public RectTransform prefab          = null;
    public ScrollRect scrollView         = null;
    public RectTransform content         = null;
    public Sprite[]      images          = null;

    private List<PetItemView> views      = new List<PetItemView>();

    // Start is called before the first frame update
    void Start()
    {
        // Builds the list once on its own; later refreshes come through UpdateItems.
        UpdateItems();
    }

    public void UpdateItems()
    {
       this.StartCoroutine(FetchItemModelsFromeServer(results =>
        {
            OnReceivedNewModels(results);
        }));

    }


    void OnReceivedNewModels(PetModle[] models)
    {
         foreach (Transform child in content)
        {
            // Destroy takes effect at the end of the frame, so the old rows stay in the hierarchy
            // until then while the new ones are added.
            Destroy(child.gameObject);
        }

        this.views.Clear();

        int i = 0;

        GameObject prefb = Resources.Load<GameObject>("Prefab/PetPrefab");

        foreach (PetModle modle in models)
        {
            GameObject obj = Instantiate(prefb.gameObject);
            obj.transform.SetParent(content, false);
            PetItemView view = InitializeItemView(obj, modle, i);
            views.Add(view);

            i++;
        }
    }

    PetItemView InitializeItemView(GameObject obj, PetModle model, int Slot)
    {
        PetItemView view = new PetItemView(obj.transform);

        int index = GameDataManager.Getinstance().GetPetSubIndex() + 1;
        
        // Locked pets show only the Off panel with the unlock hint text.
        if(model.isBuy == false)
        {
            view.On.gameObject.SetActive(false);
            view.Off.gameObject.SetActive(true);
            view.offName.text = model.offName;
        }
        else
        {
            view.On.gameObject.SetActive(true);
            view.Off.gameObject.SetActive(false);
        }



        // An owned pet overrides the lock panels, shows the completed-adoption label and has its
        // cost zeroed, so the gold check below always hides the overlay.
        if(model.closeBuy)
        {
            view.On.gameObject.SetActive(true);
            view.Off.gameObject.SetActive(false);
            view.Buy.text    = "입양완료";
            model.cost       = 0;

        }
        else
        {
            view.btnBuy.gameObject.SetActive(true);

            // Each rebuilt row is a fresh object with its own listener; the captured model's id is
            // passed on purchase.
            view.btnBuy.GetComponent<Button>().onClick.AddListener(() => {
            
                    GameManager.instance.BuyPet(model.Id);
            });
        }

        view.icon.sprite      = images[Slot];
        view.Name.text        = model.name;
        view.Desc.text        = model.info;
        view.id               = model.Id;
        view.AddMoney.text    = string.Format("{0:#,##0}",model.ability);

        // The overlay covers the buy button when gold is below cost.
        if (GameDataManager.Getinstance().GetGold() >= (ulong)model.cost)
        {
            view.btnDisabled.gameObject.SetActive(false);
        }
        else
        {
             view.btnDisabled.gameObject.SetActive(true);
        }
        
        return view;
    }
    
    

    IEnumerator FetchItemModelsFromeServer(Action<PetScrollView.PetModle[] > onDone)
    {
        // Waits one frame before reading saved data, so the rows appear on the next frame.
        yield return null;

        int all = images.Length;
        PetModle[] results = new PetModle[all];
        int[] HavePets = GameDataManager.Getinstance().GetHavePetList();

        int i = 0;

        int iPetIndex = 1;        

        
                              
        while (i < all)
        {

            results[i] = new PetModle();

            PetInfo petInfo = Global.m_PetDataManager.GetPetinfo(iPetIndex);

            if (petInfo == null)
            {
                 Debug.Log("Pet Table Miss Math Table id : " + iPetIndex);
                 yield return null;
                 // The slot stays locked and empty, and the list goes on with the next id.
                 i++;
                 iPetIndex++;
                 continue;
            }

            if (petInfo.tabletype == 1) //음식펫 부엉이
            {
                int[] foodIndex = GameDataManager.Getinstance().GetFoodIndex();
                // Food pets: the thousands part of tableid picks the food line, and unlocking
                // needs that line's level to reach it; tableid 2005 with food level 6 gives 2006,
                // which unlocks.
                int tablesid = petInfo.tableid /1000;
                Debug.Log("Pet ScrollView foodindex :" + tablesid);
                int foodlevel = tablesid * 1000 + foodIndex[tablesid];
                //음식 인덱스 만족 시
                if( foodlevel >= petInfo.tableid)
                {
                    results[i].closeBuy = false;
                     results[i].isBuy     = true;
                }
            }
            else if(petInfo.tabletype == 2) //패시브
            {
                int[] passivelindex = GameDataManager.Getinstance().GetPassiveIndex();
                int  passiveFatItem = petInfo.tableid / 1000;
                Debug.Log("Pet ScrollView PassiveIndex : " + passiveFatItem);
                // Passive pets use the 1-based slot scheme of the character tab, hence the minus
                // one: tableid 3004 reads passive index 2, and a level of 4 or more unlocks.
                int psfatitemlevl   = passiveFatItem * 1000 + passivelindex[passiveFatItem-1];
                if(psfatitemlevl >= petInfo.tableid)
                {
                     results[i].closeBuy = false;
                      results[i].isBuy     = true;
                }
            }
            else if(petInfo.tabletype == 3) //아바타 펫
            {
                int [] aAvatars     = GameDataManager.Getinstance().GetAvatars();
                // Avatar pets index the avatar array directly by tableid and unlock once that
                // count is at least one.
                if(aAvatars[petInfo.tableid] >= 1)
                {
                    results[i].closeBuy = false;
                    results[i].isBuy     = true;
                }
            }
            else if(petInfo.tabletype == 4)  //광고펫
            {
                int[] avdlv = GameDataManager.Getinstance().GetAdvertistingsLv();
                int adtype  = petInfo.tableid /1000;
                Debug.Log("Pet ScrollView PassiveIndex : " + adtype);
                // Ad pets compare the saved ad level for the 1-based type straight against the
                // full tableid, so tableid 1002 needs entry 0 at 1002 or more.
                int advattalevl   = avdlv[adtype - 1];
                if(advattalevl >= petInfo.tableid)
                {
                     results[i].closeBuy = false;
                      results[i].isBuy     = true;
                      
                }
            }
            
            results[i].Id       = petInfo.id;
            results[i].desc     = petInfo.desc;
            results[i].name     = petInfo.name;
            results[i].ability  = petInfo.money;
            results[i].offName  = petInfo.unlock; //잠금 상태 텍스트
            results[i].info     = petInfo.info; //정보 설명
           
           // Ownership is checked last, so an owned pet ends as closed rather than merely
           // unlocked, whatever the progress checks set; HavePets needs an entry for every slot.
           if(HavePets[i] == 1) //이미 펫 보유 여부
            {
                results[i].closeBuy = true;
                results[i].isBuy    = false;
            }
                    
           i++;
           iPetIndex ++;

        }//while
      
        // Hands over one model per slot, in slot order.
        onDone(results);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
