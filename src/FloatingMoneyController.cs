/*
 * Static spawner for money and gem drop pop-ups under the PopUpEffect object. Initialize must run
 * before either Creating call, since both clone the prefabs it loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingMoneyController : MonoBehaviour
{
    private static FloatingMoney popupMoney;
    private static FloatingMoney popupDia;
    private static GameObject canvas;

    public static void Initialize()
    {
        canvas = GameObject.Find("PopUpEffect");

        popupMoney = Resources.Load<FloatingMoney>("Prefab/MoneyDrop");
        popupDia   = Resources.Load<FloatingMoney>("Prefab/DiaDrop");
    }

    public static void CreatingFloatingMoneyText(string text, Transform location)
    {
        FloatingMoney floatingText = Instantiate(popupMoney);

        Vector2 screenPos = location.position;

        floatingText.transform.SetParent(canvas.transform, false);

        // Only the money drop is moved to the source's x and y; z becomes zero.
        floatingText.transform.position = screenPos;

        floatingText.SetText(text);
    }

     public static  void CreatingFloatingDia()
     {
        FloatingMoney floatingText = Instantiate(popupDia);

        // The gem drop keeps the prefab's own local placement under the canvas.
        floatingText.transform.SetParent(canvas.transform, false);
     }
}
