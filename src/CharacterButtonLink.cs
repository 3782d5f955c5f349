using UnityEngine;
using UnityEngine.UI;

public class CharacterButtonLink : MonoBehaviour
{

    public Text lv;
    public Text cost;
    public Text strName;
    public Text strDesc;
    public Button btn;
    public GameObject btnDisabiled;
    public Text Ability;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
