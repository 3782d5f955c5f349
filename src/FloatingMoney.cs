/*
 * A money-drop pop-up that shows a given text and destroys itself 0.2 seconds before its layer-0
 * clip ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingMoney : MonoBehaviour
{
    public Animator animator;

    void Start()
    {

        AnimatorClipInfo[] info = animator.GetCurrentAnimatorClipInfo(0);
        Destroy(gameObject, info[0].clip.length - 0.2f);
    }

    public void SetText(string text)
    {
        Text t = animator.GetComponentInChildren<Text>();

        t.text = text;
    }
}
