/*
 * Drives eating: TouchScreen handles a manual touch, and Update calls AutoTouch once AutoEat
 * seconds pass without one. Both set an eat trigger on the player's Animator, using FeverEat while
 * isFever is set, then call GameManager.instance.Eat.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TouchBehaviour : MonoBehaviour
{
	public bool isFever { get; set; }
	/// <summary>
	/// Points at the most recently awoken instance and is set to null when that object is
	/// destroyed.
	/// </summary>
	public static TouchBehaviour instance = null;

	private void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

	void Start ()
    {
        Debug.Log("TouchBehaviour Start");
	}

    float AutoEatTime = 0f;
    public float AutoEat = 1;
	/// <summary>
	/// With AutoEat = 1 and 0.4 s frames, the timer reads 0.4, 0.8, then 1.2 and fires on the third
	/// frame; resetting to 0 drops the 0.2 s excess.
	/// </summary>
	void Update ()
    {
        AutoEatTime += Time.deltaTime;
        if(AutoEatTime > AutoEat)
        {
            AutoEatTime = 0;
            AutoTouch();
        }
	}

    public void TouchScreen()
    {
        // Resetting here postpones the next automatic eat for a full AutoEat interval after each
        // touch.
        AutoEatTime = 0;
        // Needs GameManager.instance and its PlayerBehaviour; if no Animator is found, Eat still
        // runs without an animation.
        Animator ani = GameManager.instance.PlayerBehaviour.GetComponentInChildren<Animator>();
        if(null != ani)
        {
            if (isFever)
            {
                ani.SetTrigger("FeverEat");
            }
            else
             ani.SetTrigger("Eat");
        }
        GameManager.instance.Eat();
    }

    void AutoTouch()
    {
        Animator ani = GameManager.instance.PlayerBehaviour.GetComponentInChildren<Animator>();
        if (null != ani)
        {
            if (isFever)
            {
                ani.SetTrigger("FeverEat");
            }
            else
                ani.SetTrigger("AutoEat");
        }
        GameManager.instance.Eat();
    }
}
