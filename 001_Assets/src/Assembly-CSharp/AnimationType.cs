/*
 * Mutable record that AnimationHandler keeps per registered object: its Animation component, clip
 * names and return callback.
 */
using System;
using UnityEngine;

public class AnimationType
{
	public Animator m_animator;
	public Animation m_animation;
	
	public string m_AnimationClipNameLast;
	public string m_AnimationClipNameCurrent;
	
	public string m_AnimationClipNameReturn;
	public string m_AnimationClipNameNext;
	
	public System.Action m_AnimationReturnMethod;
}
