/*
 * Builds a catalogue page in a scroll view as rows of five slots, each showing an unlocked item's
 * sprite or a placeholder. UpdateItems stores the page in PageIndex and starts a coroutine that,
 * one frame later, works out the row count and which positions are unlocked, then passes the row
 * models to OnReceivedNewModels. That callback replaces the children of content with one prefab
 * instance per model, and InitializeItemView fills each row from the sprite array that PageIndex
 * selects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CatalogueScrollView : MonoBehaviour
{
    /// <summary>
    /// Wraps one row prefab, which must have children named Slot0 to Slot4, each with an Img child
    /// holding an Image. Transform.Find returns null for a missing path, so the GetComponent call
    /// after it throws.
    /// </summary>
    public class CatalogueItemView
    {
        public int id = 0;
        public Image SlotImg0;
        public Image SlotImg1;
        public Image SlotImg2;
        public Image SlotImg3;
        public Image SlotImg4;
        public Button Slot0;
        public Button Slot1;
        public Button Slot2;
        public Button Slot3;
        public Button Slot4;
        public CatalogueItemView(Transform rootView)
        {
            SlotImg0 = rootView.Find("Slot0/Img").GetComponent<Image>(); 
            SlotImg1 = rootView.Find("Slot1/Img").GetComponent<Image>(); 
            SlotImg2 = rootView.Find("Slot2/Img").GetComponent<Image>(); 
            SlotImg3 = rootView.Find("Slot3/Img").GetComponent<Image>(); 
            SlotImg4 = rootView.Find("Slot4/Img").GetComponent<Image>();

            Slot0 = rootView.Find("Slot0").GetComponent<Button>();
            Slot1 = rootView.Find("Slot1").GetComponent<Button>();
            Slot2 = rootView.Find("Slot2").GetComponent<Button>();
            Slot3 = rootView.Find("Slot3").GetComponent<Button>();
            Slot4 = rootView.Find("Slot4").GetComponent<Button>();
        }
    }

    /// <summary>
    /// Holds one row. Index j of isbuy and imageindex, together with Id_j, describes slot j. A new
    /// instance marks every slot as not bought, with id 0 and image 0.
    /// </summary>
    public class CatalogueModle
    {
        public int Id_0 = 0;
        public int Id_1 = 0;
        public int Id_2 = 0;
        public int Id_3 = 0;
        public int Id_4 = 0;

        public bool[] isbuy = new bool[5];
        public int[] imageindex = new int[5];


    }

    public ScrollRect scrollView;
    public RectTransform content;

    /// <summary>
    /// Placeholder for a locked item. Reward is used only in a row's fifth slot and unknown in the
    /// other four.
    /// </summary>
    public Sprite Reward;
    public Sprite unknown;

    /// <summary>
    /// Page 0 uses Food, and pages 1 to 9 use Side0 to Side8, one step behind the page number. Each
    /// array is indexed by the item's zero-based position on its page.
    /// </summary>
    public Sprite[] Food;
    public Sprite[] Side0;
    public Sprite[] Side1;
    public Sprite[] Side2;
    public Sprite[] Side3;
    public Sprite[] Side4;
    public Sprite[] Side5;
    public Sprite[] Side6;
    public Sprite[] Side7;
    public Sprite[] Side8;
    /// <summary>
    /// Set by UpdateItems and read again after the coroutine's one-frame wait. If UpdateItems is
    /// called twice within that frame, both pending fetches build the newer page.
    /// </summary>
    int PageIndex;

    private List<CatalogueItemView> views = new List<CatalogueItemView>();

    public void UpdateItems(int _index)
    {
        PageIndex = _index;
        StartCoroutine(FetchItemModelsFromeServer(OnReceivedNewModels));
    }

    /// <summary>
    /// Removes every row under content but leaves views as it is. Destroy takes effect at the end
    /// of the frame, so the rows stay children until then.
    /// </summary>
    public void init()
    {
        foreach (RectTransform child in content)
        {
            Destroy(child.gameObject);
        }
    }

    void OnReceivedNewModels(CatalogueModle[] models)
    {
        // destroy old prefabs
        foreach (RectTransform child in content)
        {
            Destroy(child.gameObject);
        }

        views.Clear();

        int slotIndex = 0;
        GameObject Original = Resources.Load<GameObject>("Prefab/Catalogue");

        foreach (var model in models)
        {
            var itemView = Instantiate(Original);
            // Passing false keeps the prefab's local position and scale under the content rect
            // instead of preserving its world placement.
            itemView.transform.SetParent(content, false);
            var view = InitializeItemView(itemView, model, slotIndex);
            views.Add(view);
            slotIndex++;       
        }
    }

    CatalogueItemView InitializeItemView(GameObject obj, CatalogueModle model, int Slot)
    {
        var view = new CatalogueItemView(obj.transform);
        Sprite[] sprites;
        // A PageIndex outside 0 to 9 is logged and leaves sprites null, so any unlocked slot on
        // that page throws when it indexes the array.
        switch (PageIndex)
        {
            case 0: sprites = Food; break;
            case 1: sprites = Side0; break;
            case 2: sprites = Side1; break;
            case 3: sprites = Side2; break;
            case 4: sprites = Side3; break;
            case 5: sprites = Side4; break;
            case 6: sprites = Side5; break;
            case 7: sprites = Side6; break;
            case 8: sprites = Side7; break;
            case 9: sprites = Side8; break;
            default: Debug.Log("Catalogue Error PageIndex = " + PageIndex); sprites = null; break;
        }

        int i = 0;
        for (i = 0; i < 5; i++)
        {
            switch (i)
            {
                case 0:
                    // A locked slot gets the placeholder and no listener. An unlocked slot shows
                    // its image and opens its item by id when clicked. The delegate captures
                    // model, so it reads Id_0 at click time.
                    if (!model.isbuy[i])
                        view.SlotImg0.sprite = unknown;
                    else
                    {
                        view.SlotImg0.sprite = sprites[model.imageindex[i]];
                        view.Slot0.GetComponent<Button>().onClick.AddListener(delegate { GameManager.instance.ShowCatalogue(model.Id_0); });
                    }
                    break;
                case 1: 
                    if (!model.isbuy[i])
                        view.SlotImg1.sprite = unknown;
                    else
                    {
                        view.SlotImg1.sprite = sprites[model.imageindex[i]];
                        view.Slot1.GetComponent<Button>().onClick.AddListener(delegate { GameManager.instance.ShowCatalogue(model.Id_1); });
                    }
                    break;
                case 2:
                    if (!model.isbuy[i])
                        view.SlotImg2.sprite = unknown;
                    else
                    {
                        view.Slot2.GetComponent<Button>().onClick.AddListener(delegate { GameManager.instance.ShowCatalogue(model.Id_2); });
                        view.SlotImg2.sprite = sprites[model.imageindex[i]];
                    }

                    break;
                case 3:
                    if (!model.isbuy[i])
                        view.SlotImg3.sprite = unknown;
                    else
                    {
                        view.Slot3.GetComponent<Button>().onClick.AddListener(delegate { GameManager.instance.ShowCatalogue(model.Id_3); });
                        view.SlotImg3.sprite = sprites[model.imageindex[i]];
                    }
                    break;
                case 4:
                    if (!model.isbuy[i])
                        view.SlotImg4.sprite = Reward;
                    else
                    {
                        view.Slot4.GetComponent<Button>().onClick.AddListener(delegate { GameManager.instance.ShowCatalogue(model.Id_4); });
                        view.SlotImg4.sprite = sprites[model.imageindex[i]];
                    }
                    break;
            }
        }

        return view;
    }

    // fake request to fetch item list
    IEnumerator FetchItemModelsFromeServer(Action<CatalogueModle[]> onDone)
    {
        yield return null;  // wait a frame, for fetching

        // Rows hold five items each, rounded up. For example, 12 items gives 12 / 5 = 2, plus 1
        // for the remainder of 2, so 3 rows.
        int CatalogueCount = Global.m_FoodDataManager.GetFoodCatalogueType(PageIndex);

        int iCount = CatalogueCount / 5;
        if ((CatalogueCount % 5) > 0)
            iCount = iCount + 1;

        CatalogueModle[] results = new CatalogueModle[iCount];

        int[] Foods = GameDataManager.Getinstance().GetFoodIndex();

        // Puts the highest unlocked item in the same form as the ids built below: page * 1000 plus
        // this page's entry from GetFoodIndex.
        int CurBuyIndex = PageIndex * 1000 + Foods[PageIndex];

        for ( int i = 0; i < iCount; i++ )
        {
            results[i] = new CatalogueModle();
            int endindex = i * 5 + 5;
            int startindex = endindex - 5;

            int j = 0;
               
            // Each row tests all five positions. In the last row this includes positions past
            // CatalogueCount, which go through the same unlock test.
            for (int index = startindex; index < endindex; index++)
            {
                // On page 0 ids start from position 0, while other pages start from 1, so the same
                // stored value unlocks one more item on page 0. With a stored value of 3, page 0
                // unlocks positions 0 to 3 as ids 0 to 3. Page 2 compares 2003 against 2001, 2002,
                // 2003 and 2004, so it unlocks positions 0 to 2 as ids 2001 to 2003.
                if (PageIndex == 0)
                {
                     if (CurBuyIndex < (PageIndex * 1000 + index ))
                        results[i].isbuy[j] = false;
                    else
                    {

                        switch (j)
                        {
                            case 0:
                                results[i].Id_0 = (PageIndex * 1000) + index;
                                
                                break;
                            case 1:
                                results[i].Id_1 = (PageIndex * 1000) + index;
                                break;
                            case 2:
                                results[i].Id_2 = (PageIndex * 1000) + index;
                                break;
                            case 3:
                                results[i].Id_3 = (PageIndex * 1000) + index;
                                break;
                            case 4:
                                results[i].Id_4 = (PageIndex * 1000) + index;
                                break;
                        }

                        results[i].isbuy[j] = true;
                        results[i].imageindex[j] = index;
                    }

                }
                else
                {
                    if (CurBuyIndex < (PageIndex * 1000 + index + 1))
                        results[i].isbuy[j] = false;
                    else
                    {

                        switch (j)
                        {
                            case 0:
                                results[i].Id_0 = (PageIndex * 1000) + index + 1;
                                break;
                            case 1:
                                results[i].Id_1 = (PageIndex * 1000) + index + 1;
                                break;
                            case 2:
                                results[i].Id_2 = (PageIndex * 1000) + index + 1;
                                break;
                            case 3:
                                results[i].Id_3 = (PageIndex * 1000) + index + 1;
                                break;
                            case 4:
                                results[i].Id_4 = (PageIndex * 1000) + index + 1;
                                break;
                        }

                        results[i].isbuy[j] = true;
                        // The sprite index stays the zero-based position even though the id is
                        // offset by one.
                        results[i].imageindex[j] = index;
                    }
                }

                j++;
            }
        }

        // The callback runs synchronously inside the coroutine, on the frame after UpdateItems.
        onDone(results);
    }
}
