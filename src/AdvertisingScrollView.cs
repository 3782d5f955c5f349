/*
 * Builds the boost list. A coroutine reads each slot's level, remaining cooldown and timestamp
 * from GameDataManager, looks up the matching AdvertisingInfo rows, and hands an AdvertisingModle
 * array to OnReceivedNewModels, which destroys the old rows and creates one prefab per model.
 * InitializeItemView maps each model onto an AdvertisingItemView, choosing which buttons and
 * overlays show from cooldown state, ad readiness and gem balance, and wires clicks to
 * GameManager. The images array sets the row count, so every per-slot array read must be at least
 * that long.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;// Action

public class AdvertisingScrollView : MonoBehaviour {

    public RectTransform prefab;
    public Text countText;
    public ScrollRect scrollView;
    public RectTransform content;
    public Sprite[] images;

    /// <summary>
    /// Row wrappers for the list on screen, cleared and refilled on every rebuild in the same order
    /// as the models.
    /// </summary>
    private List<AdvertisingItemView> views = new List<AdvertisingItemView>();

    void Start () {
        UpdateItems();
    }

    /// <summary>
    /// Public entry that rebuilds the whole list. Start calls it once, and callers can call it
    /// again after data changes so the rows show the new state.
    /// </summary>
    public void UpdateItems()
    {
        StartCoroutine(FetchItemModelsFromeServer(results =>
        {
            OnReceivedNewModels(results);
        }));
    }

    //新しい情報を取得所見その情報を採用、画面を更新してくれる
    void OnReceivedNewModels(AdvertisingModle[] models)
    {
        // Destroy is deferred to the end of the frame, so the old rows still sit under content
        // while the new ones are added, and they are gone before the next frame draws.
        foreach (Transform t in content)
        {
            Destroy(t.gameObject);
        }
        views.Clear();
        int i = 0;
        // The row template comes from this Resources path, not from the inspector field.
        GameObject prefab = Resources.Load<GameObject>("Prefab/AdvertisingPrefab");
        foreach (AdvertisingModle model in models)
        {
            //modelのデータとprefabのデータを合わせる所
            var obj = Instantiate(prefab.gameObject);
            obj.transform.SetParent(content, false);
            // i is the model's position, passed as Slot to pick the icon from images.
            AdvertisingItemView view = InitializeItemView(obj, model, i);
            views.Add(view);
            i++;
        }
    }

    //指定されたGameObjectからItemViewコンポーネントの情報を取得
    private AdvertisingItemView InitializeItemView(GameObject obj, AdvertisingModle model,int Slot)
    {
        // Building the wrapper looks up every child by path, so the prefab must contain all of
        // them.
        AdvertisingItemView view = new AdvertisingItemView(obj.transform);
        //광고 활성화,비활성화
        if (model.isCoolTime)
        {
            view.btnDisabled.gameObject.SetActive(true);
            view.ViewCoolTime.gameObject.SetActive(true);
            view.ViewText.gameObject.SetActive(false);
            view.Unlock.gameObject.SetActive(false);
            view.DiabtnDisabled.gameObject.SetActive(true);
        }
        else if (!UnityAdsManager.instance.IsUnityAdsReady())
        {
            view.btnDisabled.gameObject.SetActive(true);
            view.ViewCoolTime.gameObject.SetActive(false);
            view.ViewText.gameObject.SetActive(true);
            view.ViewText.text = "광고 보기";
        }
        else
        {
            view.btnDisabled.gameObject.SetActive(false);
            view.ViewCoolTime.gameObject.SetActive(false);
            view.ViewText.gameObject.SetActive(true);
            view.Unlock.gameObject.SetActive(false);
            view.ViewText.text = "광고 보기";
            //광고를 실행할 델리게이트
            view.ViewBtn.GetComponent<Button>().onClick.AddListener(() => {
                GameManager.instance.AdvertisingView(model.Id);
            });
        }
        //다이아 사용 활성화,비활성화
        if (model.diaCost <=0)
        {
            view.diaUse.gameObject.SetActive(false);
        }
        else
        {
            view.diaUse.gameObject.SetActive(true);
            view.DiaBtn.GetComponent<Button>().onClick.AddListener(() => {
                
                GameManager.instance.useSkill(model.Id);
            });
            
            // A cost of 50 with 50 gems or more enables the button.
            if (model.diaCost <= GameDataManager.Getinstance().GetDia())
            {
                view.DiabtnDisabled.gameObject.SetActive(false);
            }
            else
            {
                view.DiabtnDisabled.gameObject.SetActive(true);
            }
            // This is set again because the balance check above may have cleared the cover that
            // the cooldown branch turned on.
            if (model.isCoolTime)
            {
                view.DiabtnDisabled.gameObject.SetActive(true);
            }

            view.DiaText.text = model.diaCost.ToString();
        }
        //광고 타이틀 이미지
        view.icon.sprite = images[Slot];

        view.Name.text = model.name;
        view.Desc.text = model.desc;

        if (!model.isMax)
        {
            view.LVtext.text = "LV "+ model.lv.ToString();
        }
        else
        {
            view.LVtext.text = "LV MAX"; 
        }
        view.id = model.Id;

        // This is the elapsed time since the stored timestamp, made positive with Abs so a future
        // timestamp also gives a value. For example, a timestamp 5400 seconds away gives 1h30m and
        // the text 01:30. The int cast drops fractional seconds, and hh shows only the hours
        // component.
        TimeSpan t = (DateTime.Now.Subtract(model.time));
        var time = (float)t.TotalSeconds;
        float absTime = Mathf.Abs(time);
        TimeSpan t1 = new TimeSpan(0, 0, ((int)absTime));
        string CoolTimeText = String.Format("{0:hh\\:mm}", t1);
        view.ViewCoolTime.text = CoolTimeText;
        return view;
    }

    /// <summary>
    /// Waits one frame, then builds the models from local data managers and calls onDone once at
    /// the end. No network request happens in this code.
    /// </summary>
    IEnumerator FetchItemModelsFromeServer(System.Action<AdvertisingModle[]> onDone)
    {
        yield return null;
        int iCount = images.Length;
        AdvertisingModle[] results = new AdvertisingModle[iCount];
        int[] AdvertisingList = GameDataManager.Getinstance().GetAdvertistingsLv();
        float[] ReMainCoolTimeList = GameDataManager.Getinstance().GetRemainCoolTime();
        DateTime[] RemainDataTime = GameDataManager.Getinstance().GetRemainDataTime();
        for (int i = 0; i < iCount; i++)
        {
            results[i] = new AdvertisingModle();
           
            //광고
            if (ReMainCoolTimeList[i] < 0)
            {
                results[i].isCoolTime = true;
            }
            else
            {
                results[i].isCoolTime = false;
            }
            AdvertisingInfo advertisingInfo = Global.m_AdvertisingDataManager.GetAdvertisinginfo(AdvertisingList[i]);
            // A missing info row logs an error and skips the rest of the loop body. That model
            // keeps its defaults (Id 0, null texts, level 0) with isCoolTime already set, and a
            // row is still built for it.
            if(advertisingInfo== null)
            {
                Debug.LogError("AdvertisingInfo Null index :"+ AdvertisingList[i]);
                continue;
            }
            results[i].Id = advertisingInfo.id;
            results[i].remainCooltime = ReMainCoolTimeList[i];
            results[i].name = advertisingInfo.name;
            results[i].desc = advertisingInfo.desc;
            results[i].time = RemainDataTime[i];
            // The level is the id's offset within its type block: id 3002 with type 3 gives 3002 -
            // 3000 = 2.
            results[i].lv = advertisingInfo.id - advertisingInfo.type*1000;
            results[i].diaCost = advertisingInfo.diacost;
            // The next level is looked up as id + 1. If no row exists for it, this level is the
            // last.
            AdvertisingInfo advertisingInfo_next = Global.m_AdvertisingDataManager.GetAdvertisinginfo(advertisingInfo.id + 1);
            if(advertisingInfo_next==null)
            {
                results[i].isMax = true;
            }
            else
            {
                results[i].isMax = false;
            }
        }
        onDone(results);
    }

    //광고 클래스
    public class AdvertisingModle
    {
        public bool isCoolTime;
        public int diaCost;
        public int Id;
        public int cooltime;
        public string desc;
        public string name;
        public int lv;
        public bool isMax;
        public float remainCooltime;
        public DateTime time;
    }

    //광고 보여지는 제목 타이틀 바
    public class AdvertisingItemView
    {
        public int id;
        public Text Name;
        public Text Desc;
        public Text ViewText;
        public Text ViewCoolTime;
        public Text LVtext;
        public Text Unlock;
        public Text DiaText;
        public Image icon;
        public Image btnDisabled;
        public Image ListDisabled;
        public Image DiabtnDisabled;
        public Button ViewBtn;
        public Button DiaBtn;

        public Transform diaUse;
        public Transform AdsView;
        /// <summary>
        /// Transform.Find returns null for a missing path, so any renamed child makes the
        /// GetComponent call after it throw.
        /// </summary>
        public AdvertisingItemView(Transform rootView)
        {
            Name = rootView.Find("On/Name").GetComponent<Text>();
            Desc = rootView.Find("On/Desc").GetComponent<Text>();
            ViewText = rootView.Find("On/View/ViewButton/ViewText").GetComponent<Text>();
            ViewCoolTime = rootView.Find("On/View/ViewButton/ViewCoolTime").GetComponent<Text>();
            LVtext = rootView.Find("On/LVtext").GetComponent<Text>();
            Unlock = rootView.Find("Unlock").GetComponent<Text>();
            DiaText = rootView.Find("On/Dia/DiaButton/DiaText").GetComponent<Text>();
            ViewBtn = rootView.Find("On/View/ViewButton").GetComponent<Button>();
            DiaBtn = rootView.Find("On/Dia/DiaButton").GetComponent<Button>();
            icon = rootView.Find("On/Img").GetComponent<Image>();
            btnDisabled = rootView.Find("On/View/btnDisabled").GetComponent<Image>();
            DiabtnDisabled = rootView.Find("On/Dia/DiabtnDisabled").GetComponent<Image>();
            ListDisabled = rootView.Find("ListDisabled").GetComponent<Image>();
            AdsView = rootView.Find("On/View").GetComponent<Transform>();
            diaUse = rootView.Find("On/Dia").GetComponent<Transform>();
        }
    }
}
