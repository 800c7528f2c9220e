/*
 * Shows a short floating text message. UI_DoVisible instantiates popupPrefab under windowPanel
 * with the message in upper case, and UI_DoHide tweens it up by distance while fading its label to
 * zero alpha over time seconds. Each tween gets a random id, and the fade tween's id is stored in
 * popupObjects against the popup, so DestroyAnimatedById can destroy the object and kill the
 * tweens when a step completes. worked is set just before creation and cleared once the tweens
 * start, and SetWork lets other code set it directly.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class UIPopupMessage : MonoBehaviour
{

		#region vars
		
		private bool inited;
		private bool worked;
		
		public Transform windowPanel;
		public GameObject popupPrefab;
	
		public float time = 3.0f;
		public float distance = 200;
		
		private Dictionary<string, GameObject> popupObjects;
		
		#endregion
		
		#region funcs
		
		public void SetWork(bool value)
		{
			worked = value;
		}
		
		public static UIPopupMessage get
		{
			get
			{
				return Singleton<UIPopupMessage>.Instance;
			}
		}
		
		private void Init()
		{
			inited = true;
			popupObjects = new Dictionary<string, GameObject>();
		}
		public void UI_DoVisible(string message)
		{
			// popupObjects is created lazily here, so the Add in UI_DoHide relies on a
			// UI_DoVisible call having come first.
			if (!inited) 
			{
				Init();
			}
		
			if (!worked)
			{
				worked = true;
				CreatePopupMessage(message);
			}
		}
		private void CreatePopupMessage(string message)
		{
			GameObject obj = Instantiate(popupPrefab) as GameObject;
			obj.transform.parent = windowPanel;
			obj.transform.localScale = windowPanel.localScale;
			obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			
			obj.GetComponent<UILabel>().text = message.ToUpper();
			
			UI_DoHide (obj);
		}
		
		public void UI_DoHide(GameObject popupObject)
		{
			if (worked)
			{
				//Position animation
				string id = Random.Range(0, 10000).ToString();
				HOTween.To (popupObject.transform, time, new TweenParms().Prop("localPosition", new Vector3(0.0f, distance, 0.0f))
				         .Id(id)
				         .OnStepComplete(UI_Close, popupObject)
				        .OnStepComplete(DestroyAnimatedById, id));
				
				//Alpha animation
				id = Random.Range(0, 10000).ToString();
				Tweener t = HOTween.To (popupObject.transform.GetComponent<UILabel>(), time, new TweenParms().Prop ("alpha", 0)
				         .Id(id)
				        .OnStepComplete(DestroyAnimatedById, id));
				// Only the fade tween's id is stored; DestroyAnimatedById destroys the popup
				// through this entry once and then removes the entry.
				popupObjects.Add(t.id, popupObject);
				
				worked = false;
			}
		}
		
		private void UI_Close(TweenEvent e)
		{
			if (e.parms != null)
			{
				GameObject obj = e.parms[0] as GameObject;
				
				Destroy (obj);
			}
		}
		
		private void DestroyAnimatedById(TweenEvent e) 
		{     
			if (e.parms != null)
			{
				string id = (string)e.parms[0];
				if (id != null)
				{
					List<IHOTweenComponent> l = HOTween.GetTweensById (id, false);
					if (l != null)
					{
						foreach (var tween in l)
						{
							Tweener t = tween as Tweener;
							if (popupObjects.ContainsKey (t.id))
							{
								GameObject o = popupObjects[t.id];
								Destroy (o);
								popupObjects.Remove(t.id);
							}
							
							t.Kill ();
						}
					}
				}
			}
		}
		
		
		private void UI_DoUpdateData()
		{
		
		}
		
		#endregion
		

}
