/*
 * Do_Load gives the shared AnimationHandler a new dictionary only when not already loaded;
 * Do_Clear empties it and lets the next Do_Load assign a fresh one.
 */
using UnityEngine;
using System.Collections.Generic;
 

 
public class AnimationInit : MonoBehaviour 
{
	 bool inited = false;
	 
	 public void Do_Load()
	 {
		if(inited == false)
		{
		 	AnimationHandler.get.animationsData = new Dictionary<GameObject, AnimationType>();
		 
		 inited = true;
		}
	 }
	 
	 public void Do_Clear()
	 {
	 	if(inited == true)
		{
			AnimationHandler.get.animationsData.Clear();
			
			inited = false;
		}
	 }
	 
	  
}
