/*
 * Singleton that switches between five panels. Each tab method activates one panel, calls its
 * Initializing, stores the given index in lastTabClick, and shows the highlight image only on the
 * tab button at that index. UIUpdate and CoolTimeRenewal later refresh the panel that lastTabClick
 * names. This works only if the index each button passes matches the 0 to 4 order that UIUpdate
 * expects.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; a second instance overwrites it, and destroying
    /// either instance clears it.
    /// </summary>
    public static UIManager instance = null;

    public MenuBehaviour Menu;
    public CharacterTabBehaviour CharacterTab;
    public PetBehaviour Pet;
    public AvatarBehaviour Avatar;
    public AdvertisingBehaviour Advertising;
    public UnityEngine.UI.Button[] TabButton;

    /// <summary>
    /// Starts at 0 and is set again by every tab method; it picks the panel that UIUpdate
    /// refreshes.
    /// </summary>
    private int lastTabClick;

    public int GetLastTabclick()
    {
        return lastTabClick;
    }

    void Awake()
    {
        instance = this;
    }
    void OnDestroy()
    {
        instance = null;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Opens the menu tab at startup, so exactly one panel is active and its highlight is
        // shown.
        MenuTabClick(0);
    }

    public void SoundPlay()
    {
        // Besides playing the tap sound, every call also asks Tapjoy for the currency balance.
        audioController.instance.playAudio("UI_Tap_tap", false, 1.0f, "oneshot");
        TapjoyManager.Getinstance().GetCurrencyBalance();
    }

    /// <summary>
    /// Sends an Adbrix retention event named after the tab for indices 1 to 4; the menu tab (0) and
    /// any other index send nothing.
    /// </summary>
    private void LogMenu(int index)
    {
        switch (index)
        {
            case 1:
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("MenuCharacter");
                    Debug.Log("UIManager> LogMenu() MenuCharacter");
                }
                break;

            case 2:
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("MenuPet");
                    Debug.Log("UIManager> LogMenu() MenuPet");
                }
                break;
            case 3:
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("MenuAvatar");
                    Debug.Log("UIManager> LogMenu() MenuAvatar");
                }
                break;
            case 4:
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("MenuShop");
                    Debug.Log("UIManager> LogMenu() MenuShop");
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Unlike the other tab methods, it sends no retention event.
    /// </summary>
    public void MenuTabClick(int index)
    {
        Menu.gameObject.SetActive(true);
        CharacterTab.gameObject.SetActive(false);
        Pet.gameObject.SetActive(false);
        Avatar.gameObject.SetActive(false);
        Advertising.gameObject.SetActive(false);
        Menu.Initializing();
        lastTabClick = index;

        for (int i = 0; i < TabButton.Length; i++)
        {
            // Passing true includes inactive children, so hidden highlight images can be found and
            // turned back on.
            UnityEngine.UI.Image[] image = TabButton[i].GetComponentsInChildren<UnityEngine.UI.Image>(true);
            foreach(UnityEngine.UI.Image item in image)
            {
                // Any child Image whose name contains "On" (case-sensitive) counts as a highlight,
                // and only the button at index keeps its highlight visible.
                if (item.name.Contains("On"))
                {
                    if (i == index)
                    {
                        item.gameObject.SetActive(true);
                    }
                    else
                    {
                        item.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    public void MenuCostUpdate()
    {
        GameManager.instance.NextFoodCostSet();
    }


    /// <summary>
    /// The panel shown is fixed, but index sets lastTabClick and the highlight, so it must be 1 for
    /// UIUpdate to refresh this panel.
    /// </summary>
    public void CharacterTabOnClick(int index)
    {
        LogMenu(1);
        Menu.gameObject.SetActive(false);
        CharacterTab.gameObject.SetActive(true);
        Pet.gameObject.SetActive(false);
        Avatar.gameObject.SetActive(false);
        Advertising.gameObject.SetActive(false);
        CharacterTab.Initializing();
        lastTabClick = index;

        for (int i = 0; i < TabButton.Length; i++)
        {
            UnityEngine.UI.Image[] image = TabButton[i].GetComponentsInChildren<UnityEngine.UI.Image>(true);
            foreach (UnityEngine.UI.Image item in image)
            {
                if (item.name.Contains("On"))
                {
                    if (i == index)
                    {
                        item.gameObject.SetActive(true);
                    }
                    else
                    {
                        item.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Calls Pet.Initializing before the remaining panels are hidden; the panels end in the same
    /// state as in the other tab methods.
    /// </summary>
    public void PetTabOnClick(int index)
    {
        LogMenu(2);
        Menu.gameObject.SetActive(false);
        CharacterTab.gameObject.SetActive(false);
        Pet.gameObject.SetActive(true);
        Pet.Initializing();
        Avatar.gameObject.SetActive(false);
        Advertising.gameObject.SetActive(false);
        lastTabClick = index;

        for (int i = 0; i < TabButton.Length; i++)
        {
            UnityEngine.UI.Image[] image = TabButton[i].GetComponentsInChildren<UnityEngine.UI.Image>(true);
            foreach (UnityEngine.UI.Image item in image)
            {
                if (item.name.Contains("On"))
                {
                    if (i == index)
                    {
                        item.gameObject.SetActive(true);
                    }
                    else
                    {
                        item.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    public void AvatarTapClick(int index)
    {
        LogMenu(3);
        Menu.gameObject.SetActive(false);
        CharacterTab.gameObject.SetActive(false);
        Pet.gameObject.SetActive(false);
        Avatar.gameObject.SetActive(true);
        Advertising.gameObject.SetActive(false);
        Avatar.Initializing();
        lastTabClick = index;

        for (int i = 0; i < TabButton.Length; i++)
        {
            UnityEngine.UI.Image[] image = TabButton[i].GetComponentsInChildren<UnityEngine.UI.Image>(true);
            foreach (UnityEngine.UI.Image item in image)
            {
                if (item.name.Contains("On"))
                {
                    if (i == index)
                    {
                        item.gameObject.SetActive(true);
                    }
                    else
                    {
                        item.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    public void AdvertisingTapClick(int index)
    {
        LogMenu(4);
        Menu.gameObject.SetActive(false);
        CharacterTab.gameObject.SetActive(false);
        Pet.gameObject.SetActive(false);
        Avatar.gameObject.SetActive(false);
        Advertising.gameObject.SetActive(true);
        Advertising.Initializing();
        lastTabClick = index;

        for (int i = 0; i < TabButton.Length; i++)
        {
            UnityEngine.UI.Image[] image = TabButton[i].GetComponentsInChildren<UnityEngine.UI.Image>(true);
            foreach (UnityEngine.UI.Image item in image)
            {
                if (item.name.Contains("On"))
                {
                    if (i == index)
                    {
                        item.gameObject.SetActive(true);
                    }
                    else
                    {
                        item.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Refreshes only the panel that is currently open; any value outside 0 to 4 refreshes nothing.
    /// </summary>
    public void UIUpdate()
    {
        if (lastTabClick == 0)
        {
            Menu.Initializing();
        }
        else if (lastTabClick == 1)
        {
            CharacterTab.Initializing();
        }
        else if (lastTabClick == 2)
        {
            Pet.Initializing();
        }
        else if (lastTabClick == 3)
        {
            Avatar.Initializing();
        }
        else if (lastTabClick == 4)
        {
            Advertising.Initializing();
        }
    }

    /// <summary>
    /// Refreshes the advertising panel only while tab 4 is the current one.
    /// </summary>
    public void CoolTimeRenewal() {
        if (lastTabClick == 4) {
            Advertising.Initializing();
        }
    }
}
