/*
 * Declares an empty component with no fields, methods or behaviour of its own.
 */
using UnityEngine;
using Holoville.HOTween;

public class UICMDragAndDrop : MonoBehaviour {

}
