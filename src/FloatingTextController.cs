/*
 * Static spawner for damage number pop-ups under the PopUpEffect object; Initialize must run
 * first. Both create calls clone the same normal prefab and differ only in placement.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingTextController : MonoBehaviour
{
    private static FloatingText popupText;
    private static FloatingText Critical;
    private static GameObject canvas;

    public static void Initialize()
    {
        canvas = GameObject.Find("PopUpEffect");
        
        popupText = Resources.Load<FloatingText>("Prefab/PopupText");
        Critical = Resources.Load<FloatingText>("Prefab/Critical");
    }

    public static void CreatingFloatingText(string text, bool isCritical, Transform location)
    {
        FloatingText floatingText = Instantiate(popupText);

        // Parented without moving, so the text appears where the prefab places it under the
        // canvas.
        floatingText.transform.SetParent(canvas.transform, false);

        floatingText.SetText(text, isCritical);
    }

     public static  void CreatingFloatingPetText(string text, Transform location, bool isCritical = false)
     {
        FloatingText floatingText = Instantiate(popupText);

        Vector2 screenPos = location.position;

        floatingText.transform.SetParent(canvas.transform, false);
        // Pet hits appear at the source's x and y with z set to zero; critical defaults to false.
        floatingText.transform.position = screenPos;

        floatingText.SetText(text, isCritical);
     }

}
