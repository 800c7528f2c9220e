/*
 * Plays and stops legacy Animation clips on registered GameObjects, each tracked by an
 * AnimationType record in animationsData. Initialization must run first, since it has
 * AnimationInit.Do_Load create the dictionary that the other methods read. Objects are registered
 * with Add. The CrossFade and Play overloads each funnel into one worker that validates the
 * object, component and clip, records the clip names and may queue a return clip. When a return
 * clip or callback is given, ReturnAnimation waits out the clip's length and then calls the
 * callback.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;



public class AnimationHandler : MonoBehaviour 
{
	public AnimationInit animationInit;
	public AnimationDataManager animationDataManager;
	/// <summary>
	/// Null until AnimationInit.Do_Load assigns it, and emptied by Do_Clear; keys are the
	/// registered objects.
	/// </summary>
	public Dictionary<GameObject, AnimationType> animationsData;
	
	public Animation t_animations;
	
	/// <summary>
	/// Shared instance from Singleton&lt;AnimationHandler&gt;; AnimationInit reaches the dictionary
	/// through it.
	/// </summary>
	public static AnimationHandler get
	{
		get
		{
			return Singleton<AnimationHandler>.Instance;
		}
	}
	
	//--------
	
	public void Initialization()
	{
		animationInit.Do_Load();
	}
	
	
	public AnimationDataManager data
	{
		get {return animationDataManager;}
	}
	
	public void Add(GameObject animationObject)
	{
		// Null and already registered objects are ignored, so a second Add keeps the first record.
		if(animationObject == null || animationsData.ContainsKey(animationObject))
			return;
		
		// May be null; both play workers then return without doing anything for this object.
		Animation animationComponent = animationObject.GetComponent<Animation>();
		
		AnimationType animationTypeData = new AnimationType();
		animationTypeData.m_animation = animationComponent;
		
		animationsData.Add(animationObject, animationTypeData);
	}
	
	public void Remove(GameObject animationObject)
	{
		// Removing does not stop a ReturnAnimation coroutine already running for this object, so
		// its callback still fires.
		if(animationsData.ContainsKey(animationObject) == false)
			return;
		
		animationsData.Remove(animationObject);
	}
	
	public void CrossFade(GameObject animationObject, string animationClipName)
	{
		// The overloads only fill in an empty return clip or a null callback.
		CrossFadeAnimation(animationObject, animationClipName, string.Empty, null);
	}
	
	public void CrossFade(GameObject animationObject, string animationClipName, System.Action returnMethod)
	{
		CrossFadeAnimation(animationObject, animationClipName, string.Empty, returnMethod);
	}
	
	public void CrossFade(GameObject animationObject, string animationClipName, string returnAnimation)
	{
		CrossFadeAnimation(animationObject, animationClipName, returnAnimation, null);
	}
	
	public void CrossFade(GameObject animationObject, string animationClipName, string returnAnimation, System.Action returnMethod)
	{
		CrossFadeAnimation(animationObject, animationClipName, returnAnimation, returnMethod);
	}
	
	//---------
	
	public void CrossFadeAnimation(GameObject animationObject, string animationClipName, string returnAnimation, System.Action returnMethod)
	{
		// Unregistered objects, a missing Animation component and unknown clip names all return
		// early; only the unknown clip is logged.
		if(animationsData.ContainsKey(animationObject) == false)
			return;
		
		AnimationType animationTypeData = animationsData[animationObject];
		
		Animation animationComponent =  animationTypeData.m_animation;
		
		if(animationComponent == null)
			return;
		
		if(animationComponent.GetClip(animationClipName) == null)
		{
			Log.get.Set("Animation -> Clip -> Null -> " + animationClipName);
			return;
		}
		
		t_animations = animationComponent;

		// Written before the fade because ReturnAnimation reads it to get the clip length to wait.
		animationTypeData.m_AnimationClipNameCurrent = animationClipName;
	
		animationComponent.CrossFade(animationClipName);
		
		animationTypeData.m_AnimationClipNameLast = animationClipName;
		
		// The coroutine starts if either a return clip or a callback is given; e.g. CrossFade(obj,
		// "walk", "idle") queues idle to fade in after walk and waits walk's length.
		if(string.IsNullOrEmpty(returnAnimation) == false || returnMethod != null)
		{
			if(string.IsNullOrEmpty(returnAnimation) == false)
				animationComponent.CrossFadeQueued(returnAnimation);
			
			// Overwritten on every call; a coroutine already started keeps the callback it
			// captured.
			animationTypeData.m_AnimationClipNameReturn = returnAnimation;
			animationTypeData.m_AnimationReturnMethod = returnMethod;
			
			StartCoroutine(ReturnAnimation(animationObject, animationTypeData));
		}
	}
	
	//-------------------------------
	
	public void Play(GameObject animationObject, string animationClipName, float normalizedTime = 0)
	{
		PlayAnimation(animationObject, animationClipName, string.Empty, null, normalizedTime);
	}
	
	public void Play(GameObject animationObject, string animationClipName, System.Action returnMethod)
	{
		PlayAnimation(animationObject, animationClipName, string.Empty, returnMethod, 0);
	}
	
	public void Play(GameObject animationObject, string animationClipName, string returnAnimation)
	{
		PlayAnimation(animationObject, animationClipName, returnAnimation, null, 0);
	}
	
	public void Play(GameObject animationObject, string animationClipName, string returnAnimation, System.Action returnMethod)
	{
		PlayAnimation(animationObject, animationClipName, returnAnimation, returnMethod, 0);
	}

	//---------
	
	public void PlayAnimation(GameObject animationObject, string animationClipName, string returnAnimation, System.Action returnMethod, float normalizedTime = 0)
	{
		if(animationsData.ContainsKey(animationObject) == false)
			return;
		
		AnimationType animationTypeData = animationsData[animationObject];
		
		Animation animationComponent =  animationTypeData.m_animation;
		
		if(animationComponent == null)
			return;
		
		if(animationComponent.GetClip(animationClipName) == null)
		{
			Log.get.Set("Animation -> Clip -> Null -> " + animationClipName);
			return;
		}
		
		t_animations = animationComponent;
		
		animationTypeData.m_AnimationClipNameCurrent = animationClipName;
		
		// Stopping everything first keeps the new clip from blending with clips that were running.
		if(animationComponent.isPlaying == true)
			animationComponent.Stop();
		
		// A non-zero value is written to every state of the component, not only the requested
		// clip; e.g. 0.5 makes the clip start half way.
		if(normalizedTime != 0)
		{
			foreach(AnimationState state in animationComponent)
			{
				state.normalizedTime = normalizedTime;
			}        
		}
		
		animationComponent.Play(animationClipName);
		
		animationTypeData.m_AnimationClipNameLast = animationClipName;
		
		if(string.IsNullOrEmpty(returnAnimation) == false || returnMethod != null)
		{
			if(string.IsNullOrEmpty(returnAnimation) == false)
				animationComponent.PlayQueued(returnAnimation, QueueMode.CompleteOthers);
			
			animationTypeData.m_AnimationClipNameReturn = returnAnimation;
			animationTypeData.m_AnimationReturnMethod = returnMethod;
			
			StartCoroutine(ReturnAnimation(animationObject, animationTypeData));
		}
	}
	
	//-----
	
	IEnumerator ReturnAnimation(GameObject animationObject, AnimationType animationType)
	{
		// The callback is read before the wait, and the wait is the clip's full length in seconds
		// regardless of normalizedTime, so a clip started at 0.5 still waits its whole length.
		System.Action returnMethod = animationType.m_AnimationReturnMethod;
		
		yield return new WaitForSeconds(animationType.m_animation.GetClip(animationType.m_AnimationClipNameCurrent).length);
		
		if(returnMethod != null)
			returnMethod();
	}
	
	//-----------------------------
	
	public void Stop(GameObject animationObject, string animationClipName)
	{
		StopAnimation(animationObject, animationClipName, null);
	}
	
	public void StopAnimation(GameObject animationObject, string animationClipName, System.Action returnMethod)
	{
		// Returns without invoking the callback when the object is unregistered, has no component
		// or lacks the named clip; only that clip is stopped.
		if(animationsData.ContainsKey(animationObject) == false)
			return;
		
		AnimationType animationTypeData = animationsData[animationObject];
		
		Animation animationComponent =  animationTypeData.m_animation;
		
		if(animationComponent == null)
			return;
		
		if(animationComponent.GetClip(animationClipName) == null)
			return;
		
		animationComponent.Stop(animationClipName);
		
		if(returnMethod != null)
			returnMethod();
	}
	
	
	//---------
	
	public void StopLast(GameObject animationObject)
	{
		StopLastAnimation(animationObject, null);
	}
	
	public void StopLast(GameObject animationObject, System.Action returnMethod)
	{
		StopLastAnimation(animationObject, returnMethod);
	}
	
	public void StopLastAnimation(GameObject animationObject, System.Action returnMethod)
	{
		// Unlike StopAnimation, a registered object's callback runs even when no last clip was
		// recorded to stop.
		if(animationsData.ContainsKey(animationObject) == false)
			return;
		
		AnimationType animationType = animationsData[animationObject];
		
		Animation animationComponent =  animationType.m_animation;
		
		if(string.IsNullOrEmpty(animationType.m_AnimationClipNameLast) == false)
			animationComponent.Stop(animationType.m_AnimationClipNameLast);
		
		if(returnMethod != null)
			returnMethod();
	}
}
