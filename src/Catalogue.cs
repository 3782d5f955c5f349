/*
 * Shows or hides the catalogue panel and switches its category tabs. Opening reports a retention
 * event to Adbrix, resets to tab 0 and plays a tap sound; closing resets the scroll view.
 * Switching lights only the chosen tab's On images and asks the scroll view to load that category.
 */
using UnityEngine;
using UnityEngine.UI;

public class Catalogue : MonoBehaviour {

    public GameObject CatalogueUI;
    public CatalogueScrollView CatalogScrollView;

    public Button[] TabButton;

    int curIndex = 0;

    void Start ()
    {
    }

    void Update () {
		
	}

    public void UIVisible(bool _bVisible)
    {
        CatalogueUI.gameObject.SetActive(_bVisible);
        if (_bVisible)
        {
            Debug.Log("Catalogue> UIVisible(True) Catalogue");
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Catalogue");
            // No tab uses this value, so the call below always gets past the same-tab check.
            curIndex = int.MaxValue;
            CatalogueFoodChange(0);
            audioController.instance.playAudio("UI_Tap_tap", false);
        }
        else
        {
            CatalogScrollView.init();
            audioController.instance.playAudio("UI_no", false);
        }

    }
    public void CatalogueFoodChange(int _index)
    {
         // A repeat tap on the current tab does nothing.
         if (curIndex == _index) return;

        for(int i = 0; i < TabButton.Length; i++)
        {
            // Passing true includes inactive children, so hidden On images can be turned back on.
            Image[] im = TabButton[i].GetComponentsInChildren<Image>(true);
            foreach(Image o in im)
            {
                if (o.name.Contains("On"))
                {
                    if(i== _index)
                    {
                        o.gameObject.SetActive(true);
                    }
                    else
                    {
                        o.gameObject.SetActive(false);
                    }
                   
                }

            }

        }

        audioController.instance.playAudio("UI_Tap_tap", false);
        curIndex = _index;
        CatalogScrollView.UpdateItems(_index);
    }

   

}
