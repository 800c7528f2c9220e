/*
 * Runs a tutorial popup. Showing it closes other UI and the store bar, scales the panel in with a
 * tween and puts a dark background behind it. It then sets a message and spawns an animated clip
 * prefab; when that animation finishes, a check button appears with the same tween. Content comes
 * either from the tutorial handler's current data or from the values passed to
 * UI_DoVisible_By_Addit_Value. Hiding removes the panel, background and button, and stops the
 * tutorial.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
 
public class UITutorialWindow : MonoBehaviour, IUIProvider
{
    #region Singleton
    /// <summary>
    /// Static access to the shared instance held by Singleton&lt;UITutorialWindow&gt;.
    /// </summary>
    public static UITutorialWindow get
    {
    	get
    	{
    		return Singleton<UITutorialWindow>.Instance;
    	}
    }
    #endregion
	
	// --- UI ---
	public GameObject panel;
	
	public bool uiResizableByScreenSize;
	
    // --- -- --- -- --- 
	// widget Object
    // --- -- --- -- --- 
	
	// Tutorial check button
	public GameObject tutorialCheckButton;
	
	
	// Message
	public UILabel tutorialMessage;

	// Clip
	public GameObject tutorialClip;
	public GameObject tutorialClipObjectParent;
	public ViewTool tutorialClipObjectViewTool;	
	
	/// <summary>
	/// True only during the UI_DoVisible call made inside UI_DoVisible_By_Addit_Value, so
	/// UI_DoVisible does not overwrite the passed message or clip with the current tutorial data.
	/// </summary>
	private bool showByAdditValue;
	
	#region IUIProvider
	
    public bool inited { get; set; }
	
    public bool visible { get; set; }
    
    public bool resizable { get { return uiResizableByScreenSize; } set { uiResizableByScreenSize = value; } }
    
    public string name { get { return transform.name; } set { transform.name = value; } }

    public void UI_DoInit()
    {  
		if(!inited)
		{
            inited = true;
        }
    }
    
    public void UI_DoVisible()
    { 
		// Calls while already visible do nothing, so the dark background is created only once per
		// showing.
		if(!visible)
		{
		    UIHanlder.get.CloseAll(); // And also close all UI as prototype requirements.
            UIStore.get.UI_DoHide(); // Close the store bar.
		   
			if(!showByAdditValue)
			{
				UI_SetMessage(TutorialHandler.get.currentTutorialData.UIMessage);
			}
			UI_DoVisible_Animation();
			UI_DarkBackground(true);
			
            visible = true;
			
			if(!showByAdditValue)
			{
				// Shows the clip prefab and animation named by the current tutorial data; the
				// check button appears only after that animation reports completion.
				UI_AnimationClip_Instance(TutorialHandler.get.currentTutorialData.UITarget, TutorialHandler.get.currentTutorialData.UITargetValue);
			}
			
			UIHanlder.get.UI_DoVisibled(this);
		}
    }
    
    public void UI_DoHide()
    {
		if(visible)
		{
			UI_DoHide_Animation();
			UI_DarkBackground(false);
			
		    visible = false;
			UIHanlder.get.UI_Hided(this);
			
			// Any hide of this window also stops the running tutorial.
			TutorialHandler.get.Tutorial_Stop();
        }
    }
    
    public void UI_DoUpdate()
    {
    }
	
	public void UI_DoResizeByScreenSize()
	{
		// This function for resize UI by Screen size
	}
	
	#endregion
	
	#region Core
	
		// This function based on const value 😥
		public void UI_DoVisible_By_Addit_Value(string message, string instancedPrefab, string instancedPrefabAnimation)
		{
			UI_SetMessage(message);
			// The flag is reset right after the call, so later plain UI_DoVisible calls read the
			// tutorial data again.
			showByAdditValue = true;
			UI_DoVisible();
			showByAdditValue = false;
			
			// This runs even if the window was already visible and UI_DoVisible did nothing, so
			// the clip is still replaced.
			UI_AnimationClip_Instance(instancedPrefab, instancedPrefabAnimation);
		}
	
		public void UI_DoVisible_Animation()
		{
		    UIHanlder.get.UI_Close_BesidesThis(this);
            
			panel.SetActive(true);  
            
            string tempAnimatedId = GOM.RandomString();
			
			// Tween path: scale 1.15 down to 1 along a Catmull-Rom path over 0.45 seconds with
			// EaseOutCirc; the random id is handed to OnComplete so that exact tween can be
			// destroyed by id.
			Vector3[] temp = new Vector3[2]{new Vector3(1.15f, 1.15f, 1.15f),new Vector3(1, 1, 1)}; 
				HOTween.To(panel.transform, 0.45f, new TweenParms().Prop("localScale", new PlugVector3Path(temp, PathType.CatmullRom) ).Id(tempAnimatedId).Ease(EaseType.EaseOutCirc)
            .OnComplete(GOM.DestroyAnimatedById, tempAnimatedId));
		}
		public void UI_DoHide_Animation()
		{
			// Hiding is instant, not animated: scale goes to zero and the object is deactivated.
			panel.transform.localScale = Vector3.zero; 
			panel.gameObject.SetActive(false);
			
			// Closeing tutorial check button
			tutorialCheckButton.transform.localScale = Vector3.zero;
			tutorialCheckButton.gameObject.SetActive(false);
		}
		
		void UI_DarkBackground(bool doVisible)
		{
			// The background is made a sibling of the panel under the panel's parent, so hiding
			// can find it again by name there.
			Transform targetParent = panel.transform.parent;
			
            if(doVisible)
            {
				#region Create_Dark_Background
  
				GameObject tempPanelDarkBackground = GOM.CreateObjectLocal(targetParent.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundPanelName); 
				tempPanelDarkBackground.layer = targetParent.gameObject.layer; 
				
				UIPanel tempPanelDarkBackgroundPanel = tempPanelDarkBackground.AddComponent<UIPanel>();
				// One depth step below the panel, so it is drawn directly behind it.
				tempPanelDarkBackgroundPanel.depth = panel.GetComponent<UIPanel>().depth - 1; 
				
				// -- -- -- -- -- --
				
				GameObject tempObjectDarkBackground = GOM.CreateObjectLocal(tempPanelDarkBackground, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundName);
				UI2DSprite tempSpriteDarkBackground = tempObjectDarkBackground.AddComponent<UI2DSprite>();  
				
				tempSpriteDarkBackground.gameObject.layer = tempPanelDarkBackgroundPanel.gameObject.layer; 
				tempSpriteDarkBackground.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
				tempSpriteDarkBackground.color = UIHanlder.get.uiDarkBackgroundColor;  
				
				UIStretch tamSpriteStretchDarkBackground = tempObjectDarkBackground.AddComponent<UIStretch>();
				tamSpriteStretchDarkBackground.style = UIStretch.Style.Both;
				
				BoxCollider tempColllierDarkBackground = tempObjectDarkBackground.AddComponent<BoxCollider>();
				// The collider is sized from the resolution manager's values so the dark sprite
				// receives input across that area instead of widgets behind it.
				tempColllierDarkBackground.size = new Vector3(ResolutionManager.WidthForBoxCollider, ResolutionManager.HeightForBoxCollider, 3);
				
				#endregion    
			}
			else
			{
				// Looks up one child by the background panel name, so each hide removes only one
				// background.
				GameObject tempObject = targetParent.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
				if(tempObject != null)
				{    
					Destroy(tempObject);
				}
			}
		}
		
		// --- -- --- -- --- 
		// widget Object
		// --- -- --- -- --- 
		public void UI_AnimationClip_Instance(string instancedPrefab, string instancedPrefabAnimation)
		{
			// The previous clip is destroyed first, so only the newest clip remains under the clip
			// parent.
			Destroy(tutorialClip);
		        
			tutorialClip = GOM.InstantiatePoolObjectLocal(tutorialClipObjectParent, Vector3.zero, Vector3.one, instancedPrefab);
			
			GI_Init_ViewTool();
			
			GI_Object_SetDepth(100);
			
			GI_Animation_Init();
			// UI_Button_DoVisible is passed as the callback; with an empty animation name nothing
			// plays and the button is never shown.
			GI_Animation_Play_And_ReturnMethod(instancedPrefabAnimation, UI_Button_DoVisible);
		}	
			
			
			// --- -- --- -- ---
			// ViewTool
			public void GI_Init_ViewTool()
			{
				// Each new clip gets its own ViewTool, and the field is repointed to it so
				// GI_Object_SetDepth acts on the current clip.
				tutorialClipObjectViewTool = tutorialClip.AddComponent<ViewTool>();
			}
			public void GI_Object_SetDepth(int depth) 
			{  
				tutorialClipObjectViewTool.SetDepth(depth);
			}
			
		// @Message
		public void UI_SetMessage(string uiMessage)
		{
			tutorialMessage.text = uiMessage;
		}
		
		// Animation
        // Init 
        public void GI_Animation_Init()
        {
            AnimationHandler.get.Add(tutorialClip);
        }
		// Transition
		public void GI_Animation_Play_And_ReturnMethod(string animationName, System.Action returnMethod)
		{
		    // A null or empty name skips the crossfade and the completion callback.
		    if(string.IsNullOrEmpty(animationName)) { return; }
					
			AnimationHandler.get.CrossFade(tutorialClip, animationName, returnMethod);
		}
		
		// Button
		public void UI_Button_DoVisible()
		{
			// Same 1.15-to-1 scale tween as the panel, with its own random id.
			tutorialCheckButton.SetActive(true);  
            string tempAnimatedId = GOM.RandomString();
			
			Vector3[] temp = new Vector3[2]{new Vector3(1.15f, 1.15f, 1.15f),new Vector3(1, 1, 1)}; 
				HOTween.To(tutorialCheckButton.transform, 0.45f, new TweenParms().Prop("localScale", new PlugVector3Path(temp, PathType.CatmullRom) ).Id(tempAnimatedId).Ease(EaseType.EaseOutCirc)
            .OnComplete(GOM.DestroyAnimatedById, tempAnimatedId));
		}
		
	#endregion
}
