/*
 * Refreshes the pet tab when Initializing is called, by having the assigned PetScrollView fetch
 * and rebuild its rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetBehaviour : MonoBehaviour
{
    public PetScrollView        Pet;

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
        PetScrollUpdate();
    }

    void PetScrollUpdate()
    {
         Pet.UpdateItems();
    }



}
