/*
 * A damage-number pop-up that removes itself 0.2 seconds before its layer-0 clip ends and turns
 * red for critical hits.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour
{
    public Animator animator;

    private UnityEngine.UI.Text damageText;
    void Start()
    {

        AnimatorClipInfo[] info = animator.GetCurrentAnimatorClipInfo(0);
        Destroy(gameObject, info[0].clip.length - 0.2f);

        damageText = animator.GetComponent<Text>();
    }

    public void SetText(string text, bool isCritical)
    {
        // Looked up here rather than cached, because SetText is called right after Instantiate,
        // before Start runs.
        Text t = animator.GetComponent<Text>();

        if(isCritical)
        {
            t.color = new Color(1.0f, 0.0f, 0.0f);
        }

        t.text = text;
    }
}
