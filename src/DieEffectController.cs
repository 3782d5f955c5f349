/*
 * Static spawner for death pop-ups; Initialize must run first to find the PopUpEffect object and
 * load the prefab that each call clones.
 */
using UnityEngine;
using UnityEngine.UI;

public class DieEffectController : MonoBehaviour
{
    private static DieEffect Effect;
    private static GameObject canvas;

    public static void Initialize()
    {
        canvas = GameObject.Find("PopUpEffect");

        Effect = Resources.Load<DieEffect>("Prefab/DieEffect");
    }

    public static void CreatingDieEffect(bool isSize, Transform location)
    {
        DieEffect DieEffect = Instantiate(Effect);

        Vector2 locaition = location.position;

        // Re-parenting before placement keeps the world position set next; the Vector2 drops z to
        // zero.
        DieEffect.transform.SetParent(canvas.transform, false);

        DieEffect.transform.position = locaition;

        DieEffect.SetSize(isSize);

    }
}
