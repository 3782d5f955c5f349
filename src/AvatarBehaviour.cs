/*
 * Passes an Initializing call to the assigned AvatarScrollView so the avatar list is rebuilt from
 * current data.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class AvatarBehaviour : MonoBehaviour
{
    public AvatarScrollView AvatarMenu;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Initializing()
    {
        AvatarScrollUpdate();
    }

    void AvatarScrollUpdate()
    {
        AvatarMenu.UpdateItems();
    }


}
