/*
 * Component that only holds a public reference to an AnimationHandler.
 */
using UnityEngine;
 
public class AnimationDataManager : MonoBehaviour 
{
	public AnimationHandler animationHandler;
}
