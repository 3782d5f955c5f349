/*
 * Refreshes the side menu when Initializing is called, by asking the assigned SidemenuScrollView
 * to rebuild its items.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuBehaviour : MonoBehaviour
{
    public SidemenuScrollView         SideMenu;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Initializing()
    {
        FoodUpdate();
        SideScrollUpdate();
    }
    
    void FoodUpdate ()
    {

       

    }
    
    void SideScrollUpdate()
    {
        SideMenu.UpdateItems();
    }
}
