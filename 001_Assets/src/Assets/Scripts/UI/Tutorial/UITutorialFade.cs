/*
 * Shows a full-screen tutorial message with a character. UI_DoVisible closes other UI and the
 * store bar, then fills the label and character either from TutorialHandler's current tutorial
 * data or from values passed to UI_DoVisible_By_Addit_Value. It pops the panel in with a scale
 * tween and places a dark backdrop panel just behind it. GI_Animation_Play chooses the clip from
 * the characterInstancedPrefab field, so that field has to be set before UI_CharacterInstance
 * runs. UI_DoHide removes the panel and backdrop, tells UIHanlder and stops the tutorial.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
 
public class UITutorialFade : MonoBehaviour, IUIProvider
{
    #region Singleton
    public static UITutorialFade get
    {
    	get
    	{
    		return Singleton<UITutorialFade>.Instance;
    	}
    }
    #endregion
	
	// --- UI ---
	public GameObject panel;
	
	public bool uiResizableByScreenSize;
	
     
	// Message
	public UILabel tutorialMessage;
	 
	// Character
	public GameObject tutorialCharacter;
	public GameObject tutorialCharacterObjectParent; 
	
    public string characterInstancedPrefab;
    public CharacterNeighborData characterNeighborData;
	
	/// <summary>
	/// True only during UI_DoVisible_By_Addit_Value's call to UI_DoVisible, so that call keeps the
	/// passed message and prefab instead of reading them from the current tutorial data.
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
		if(!visible)
		{
		    UIHanlder.get.CloseAll(); // And also close all UI as prototype requirements.
            UIStore.get.UI_DoHide(); // Close the store bar.
		   
			if(!showByAdditValue)
			{
				characterInstancedPrefab = TutorialHandler.get.currentTutorialData.UITarget;
				UI_SetMessage(TutorialHandler.get.currentTutorialData.UIMessage);
			}
			
			UI_DoVisible_Animation();
			UI_CharacterInstance(characterInstancedPrefab);
			UI_DarkBackground(true);
			
            visible = true;
			// Reported only on a real hidden-to-visible change; a call while already visible does
			// nothing.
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
			
			// Every successful hide also stops the tutorial through TutorialHandler.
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
		public void UI_DoVisible_By_Addit_Value(string message, string instancedPrefab)
		{
			// The field and label are set before UI_DoVisible, so they change even when the panel
			// is already visible and UI_DoVisible does nothing.
			characterInstancedPrefab = instancedPrefab;
			
			UI_SetMessage(message);
			showByAdditValue = true;
			UI_DoVisible();
			showByAdditValue = false;
		}
	
		public void UI_DoVisible_Animation()
		{
		    UIHanlder.get.UI_Close_BesidesThis(this);
            
			panel.SetActive(true);  
            
            string tempAnimatedId = GOM.RandomString();
			
			// The path runs from 1.15 down to 1 on every axis over 0.45 seconds with an ease-out
			// curve, so the panel starts slightly large and settles; the random id tags this tween
			// and is passed to GOM.DestroyAnimatedById when it completes.
			Vector3[] temp = new Vector3[2]{new Vector3(1.15f, 1.15f, 1.15f),new Vector3(1, 1, 1)}; 
				HOTween.To(panel.transform, 0.45f, new TweenParms().Prop("localScale", new PlugVector3Path(temp, PathType.CatmullRom) ).Id(tempAnimatedId).Ease(EaseType.EaseOutCirc)
            .OnComplete(GOM.DestroyAnimatedById, tempAnimatedId));
		}
		public void UI_DoHide_Animation()
		{
			panel.transform.localScale = Vector3.zero; 
			panel.gameObject.SetActive(false);
		}
		
		void UI_DarkBackground(bool doVisible)
		{ 
			// The backdrop is created as a sibling of the panel under the same parent and is found
			// again by the GameObjectHandler name, so creation and removal have to use the same
			// name.
			Transform targetParent = panel.transform.parent;
			
            if(doVisible)
            {
				#region Create_Dark_Background
  
				GameObject tempPanelDarkBackground = GOM.CreateObjectLocal(targetParent.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundPanelName); 
				tempPanelDarkBackground.layer = targetParent.gameObject.layer; 
				
				UIPanel tempPanelDarkBackgroundPanel = tempPanelDarkBackground.AddComponent<UIPanel>();
				// One depth below the tutorial panel, so the dark sprite draws just behind it; a
				// panel at depth 10 gives the backdrop depth 9.
				tempPanelDarkBackgroundPanel.depth = panel.GetComponent<UIPanel>().depth - 1; 
				
				// -- -- -- -- -- --
				
				GameObject tempObjectDarkBackground = GOM.CreateObjectLocal(tempPanelDarkBackground, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundName);
				UI2DSprite tempSpriteDarkBackground = tempObjectDarkBackground.AddComponent<UI2DSprite>();  
				
				tempSpriteDarkBackground.gameObject.layer = tempPanelDarkBackgroundPanel.gameObject.layer; 
				tempSpriteDarkBackground.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
				tempSpriteDarkBackground.color = UIHanlder.get.uiDarkBackgroundColor; 
				// The sprite is sized to ResolutionManager's UI width and height, stretched on
				// both axes, and given a box collider of that width and height with depth 3, so
				// the backdrop and its collider span the UI area.
				tempSpriteDarkBackground.width = ResolutionManager.WidthForUI;
				tempSpriteDarkBackground.height = ResolutionManager.HeightForUI;
				tempSpriteDarkBackground.autoResizeBoxCollider = true;  
				
				UIStretch tamSpriteStretchDarkBackground = tempObjectDarkBackground.AddComponent<UIStretch>();
				tamSpriteStretchDarkBackground.style = UIStretch.Style.Both;
				
				BoxCollider tempColllierDarkBackground = tempObjectDarkBackground.AddComponent<BoxCollider>();
				tempColllierDarkBackground.size = new Vector3(ResolutionManager.WidthForUI, ResolutionManager.HeightForUI, 3);
				
				#endregion    
			}
			else
			{
				GameObject tempObject = targetParent.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
				if(tempObject != null)
				{    
					Destroy(tempObject);
				}
			}
		} 
		
		// @Character
		// Spesial Character
		public void UI_CharacterInstance(string instancedPrefab)
		{  
		    // A null or empty name leaves the current character as it is, and a character whose
		    // name already equals the request is kept without restarting its animation.
		    if(string.IsNullOrEmpty(instancedPrefab)) { return; }  
			 
		    // Destroy and instance new character character
		    if(tutorialCharacter != null)
		    {  
				if(tutorialCharacter.name == instancedPrefab) { return; }
				
			    Destroy(tutorialCharacter);
		        
				tutorialCharacter = GOM.InstantiatePoolObjectLocal(tutorialCharacterObjectParent, Vector3.zero, Vector3.one, instancedPrefab); 
				GI_Animation_Init();
				GI_Animation_Play();
		    }
		    else
		    {
		        Log.get.Set(instancedPrefab);
		   
		        tutorialCharacter = GOM.InstantiatePoolObjectLocal(tutorialCharacterObjectParent, Vector3.zero, Vector3.one, instancedPrefab); 
				GI_Animation_Init();
				GI_Animation_Play();
		    }
		}
		
		// @Message
		public void UI_SetMessage(string uiMessage)
		{
			tutorialMessage.text = uiMessage;
		}
		
		// --- -- --- -- --- 
		// @Graphics_Effect
		// --- -- --- -- --- 
		// @Animation
        // Init 
        public void GI_Animation_Init()
        {
            AnimationHandler.get.Add(tutorialCharacter);
        }
		public void GI_Animation_Play()
		{
			string animationString = string.Empty;
			
			// Example: "go_character_inventor" with tutorial ID "1" plays the hello clip, and the
			// same prefab with any other ID or no current data plays special idle 2. An unlisted
			// prefab plays nothing.
			if(characterInstancedPrefab == "go_character_inventor")
			{
				
				if(TutorialHandler.get.currentTutorialData != null && TutorialHandler.get.currentTutorialData.ID.Equals("1")) {
					animationString = "animation_clip_character_inventor_hello";
				} else {
					animationString = "animation_clip_character_inventor_special_idle_2";
				} 
			}
			else if(characterInstancedPrefab == "go_character_granddaughter")
			{ 
				animationString = "animation_clip_character_granddaughter_special_idle_2";
			}
			else if(characterInstancedPrefab == "go_character_farmer")
			{
				animationString = "animation_clip_character_farmer_special_Idle_2";
			}
			
			if(string.IsNullOrEmpty(animationString)) { return; }
			
			AnimationHandler.get.Play(tutorialCharacter, animationString, 0);
		}
		// Transition
		public void GI_Animation_Idle_Random()
		{
	        string animationName = GOM.RandomString( new string[]{"", ""} );
            GI_Animation_Play_And_ReturnMethod(animationName, GI_Animation_Idle_Random);
		}
		/// <summary>
		/// Empty names are skipped; otherwise returnMethod is passed along to
		/// AnimationHandler.Play, and GI_Animation_Idle_Random passes itself this way.
		/// </summary>
		public void GI_Animation_Play_And_ReturnMethod(string animationName, System.Action returnMethod)
		{
			if(string.IsNullOrEmpty(animationName)) { return; }
						
            AnimationHandler.get.Play(tutorialCharacter, animationName, returnMethod);
        }
		
	#endregion
}
