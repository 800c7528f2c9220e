/*
 * Adds a legacy Animation component to its own GameObject on the first Initialization call and
 * configures it.
 */
using UnityEngine;
using System;
 

 
public class AnimationTool : MonoBehaviour
{
	Animation m_Animation;
	
	public void Initialization()
	{
		// The null check keeps repeated calls from adding a second component.
		if(m_Animation == null)
		{
			m_Animation = transform.gameObject.AddComponent<Animation>();
			
			// Clips do not start on their own, and BasedOnRenderers culling pauses animation while
			// its renderers are not visible.
			m_Animation.playAutomatically = false;
			
			m_Animation.cullingType = AnimationCullingType.BasedOnRenderers;
		}
	}
	
	public void Play(string animationState)
	{
	
	}
	
	public void Stop(string animationState)
	{
		
	}
	
	public void PlayAnimation(AnimationClip animationClip)
	{
		
	}
	
	public void PlayAnimation(AnimationClip animationClip, System.Action returnMethod)
	{
		
	}
	
	public void StopAnimation(AnimationClip animationClip)
	{
		
	}
	
	public void StopAnimation(AnimationClip animationClip, System.Action returnMethod)
	{
		
	}
}
