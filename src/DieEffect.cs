/*
 * A short-lived death pop-up that removes itself after its first animation clip and can be shown
 * at one of two square sizes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DieEffect : MonoBehaviour
{
    public Animator animator;
    public Image[] images;

    void Start()
    {
        AnimatorClipInfo[] info = animator.GetCurrentAnimatorClipInfo(0);
        // A clip must be playing on layer 0 when Start runs.
        Destroy(gameObject, info[0].clip.length);
    }

    public void SetSize(bool size)
    {
        Vector2 v;

        if(size)
        {
            v.x = 200;
            v.y = 200;
        }
        else
        {
            v.x = 150;
            v.y = 150;
        }

        for(int i=0; i<images.Length; i++)
        {
            images[i].rectTransform.sizeDelta = v;
        }
    }

}
