/*
 * Extension helpers for components, transforms and game objects; child searches forward to GOM.
 */
using UnityEngine;

public static class MethodExtensionForMonoBehaviourTransform
{
	public static T GetOrAddComponent<T>(this Component child) where T : Component
	{
		// An existing T is reused; one is added only if none is found.
		T result = child.GetComponent<T>();
		if (result == null)
		{
		    result = child.gameObject.AddComponent<T>();	
		}
		return result;
	}
	
	public static void ResetTransform(this Transform trans)
	{
		// Position is reset in world space while rotation and scale are reset locally.
		trans.position = Vector3.zero;
		trans.localRotation = Quaternion.identity;
		trans.localScale = new Vector3(1, 1, 1);
	}

	public static T FindInChild<T>(this GameObject go, string name) where T : Component
	{
		return GOM.FindInChild<T>(go, name);
	}

	public static GameObject FindChild(this GameObject go, string name)
	{
		return GOM.FindChild(go, name);
	}
}
