/*
 * Component with a static instance field that this class itself never assigns.
 */
using UnityEngine;

public class UpgradeBehaviour : MonoBehaviour
{
    public static UpgradeBehaviour instance = null;
}
