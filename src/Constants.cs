/*
 * Holds one static flag, AttackCheck, which starts false.
 */
using UnityEngine;

public class Constants : MonoBehaviour {

    public static bool AttackCheck = false;

}
