/*
 * Empty MonoBehaviour component with no fields, methods or Unity callbacks.
 */
using UnityEngine;

public class UIAnimationInit : MonoBehaviour {

}
