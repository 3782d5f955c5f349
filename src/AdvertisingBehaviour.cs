/*
 * Passes an Initializing call to the assigned AdvertisingScrollView so the boost list is rebuilt
 * from current data.
 */
using UnityEngine;

public class AdvertisingBehaviour : MonoBehaviour
{
    public AdvertisingScrollView AdvertisingMenu;

    public void Initializing()
    {
        AdvertisingScrollUpdate();
    }

    void AdvertisingScrollUpdate()
    {
        AdvertisingMenu.UpdateItems();
    }
}
