/*
 * Shows a tutorial character next to a speech bubble that can sit on either side of the screen.
 * The panel and the bubble are shown and hidden separately and tracked by visible and
 * uiSpeechVisible. UI_DoVisible registers with UIHanlder on first use and pops in both the panel
 * and the bubble; later calls only bring back a hidden bubble. FriendsOpen and StoreOpen move the
 * character and bubble between the centerLeft and centerRight anchors, and both pop tweens read
 * friendsOpen to keep the bubble mirrored.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
 
public class UITutorialSpeech : MonoBehaviour, IUIProvider
{
    #region Singleton
    public static UITutorialSpeech get
    {
    	get
    	{
    		return Singleton<UITutorialSpeech>.Instance;
    	}
    }
    #endregion
	 
	public GameObject centerLeft; 
	public GameObject centerRight;
	
	/// <summary>
	/// True while the layout sits at centerLeft with the bubble mirrored; only FriendsOpen and
	/// StoreOpen change it.
	/// </summary>
	public bool friendsOpen;
	
	// --- UI ---
	public GameObject panel;
	
	public bool uiResizableByScreenSize;
	
     
	// Message
	public UILabel tutorialMessage;
	 
	// Character
	public GameObject tutorialCharacter;
	public GameObject tutorialCharacterObjectParent;
	public ViewTool tutorialCharacterViewTool;
	
    public string characterInstancedPrefab;
    public CharacterNeighborData characterNeighborData;
	
	// UI_Speech
	public GameObject uiSpeechObject; 
	/// <summary>
	/// Tracks the bubble apart from the panel's visible flag, so the bubble can close and reopen
	/// while the panel stays up.
	/// </summary>
	public bool uiSpeechVisible; 
	
	// Position
	public Vector3 storeCharLocalPos;
	public Vector3 storeBubleLocalPos;
	
	public Vector3 friendsCharLocalPos;
	public Vector3 friendsBubleLocalPos;
	
	#region IUIProvider
	
    public bool inited { get; set; }
	
    public bool visible { get; set; }
    
    public bool resizable { get { return uiResizableByScreenSize; } set { uiResizableByScreenSize = value; } }
    
    public string name { get { return transform.name; } set { transform.name = value; } }

    public void UI_DoInit()
    {  
		if(!inited)
		{
		    UIHanlder.get.UI_Add(this); // Proto requirements.
			inited = true;
        }
    }
    
    public void UI_DoVisible()
    { 
		if(!visible)
		{  
		    // Registration happens only once, and UI_DoInit is called here first, so showing
		    // without an explicit init still registers this UI.
		    UI_DoInit();
		    
			UI_DoVisible_Animation();
			
            visible = true;
			
			// This method for second menu call
			UI_DoVisible_Animation_Speech();
			uiSpeechVisible = true;
		    UIHanlder.get.UI_DoVisibled(this);
		}
		else
		{
			// The panel is already up, so only a hidden bubble is popped back in, with no second
			// UIHanlder notification.
			if(!uiSpeechVisible)
			{
				UI_DoVisible_Animation_Speech();
				uiSpeechVisible = true;
			}
		}
    }
	
	public void UpdateMessage()
	{
	    UI_SetMessage(TutorialHandler.get.currentTutorialData.UIMessage);
	}
	
    /// <summary>
    /// Does nothing; the bubble is hidden through UI_DoHideSpecial and the panel through
    /// UI_DoHide_.
    /// </summary>
    public void UI_DoHide()
    {  
       
    }
    
    public void UI_DoHideSpecial()
    {  
		if(uiSpeechVisible)
		{
			UI_DoHide_Animation_Speech();
			uiSpeechVisible = false;
			// Only the bubble is hidden, yet UIHanlder is told this UI has hidden; visible stays
			// true, so a later UI_DoVisible takes the bubble-only branch.
			UIHanlder.get.UI_Hided(this);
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
			// Set first because GI_Animation_Play, which runs inside UI_CharacterInstance, picks
			// the clip from this field and not from its argument.
			characterInstancedPrefab = instancedPrefab;
			
			UI_CharacterInstance(instancedPrefab);
			UI_SetMessage(message);
			// The character and message are applied before UI_DoVisible, so they hold whether the
			// panel is opening or already up.
			UI_DoVisible();
		}
	
		public void UI_DoVisible_Animation()
		{  
		    UIHanlder.get.UI_Close_BesidesThis(this);
            
			panel.SetActive(true);  
            
            string tempAnimatedId = GOM.RandomString();
			 
			// -- -- -- -- -- --
			
			Vector3[] temp;
			
			if(friendsOpen)
			{
			    // With friendsOpen set, the path runs from -1.15 to -1 on x, so the pop keeps the
			    // mirror that FriendsOpen set; otherwise it runs from 1.15 to 1.
			    temp = new Vector3[2]{new Vector3(-1.15f, 1.15f, 1.15f),new Vector3(-1, 1, 1)}; 
			}
			else
			{
			    temp = new Vector3[2]{new Vector3(1.15f, 1.15f, 1.15f),new Vector3(1, 1, 1)}; 
			}
			
			
				HOTween.To(panel.transform, 0.45f, new TweenParms().Prop("localScale", new PlugVector3Path(temp, PathType.CatmullRom) ).Id(tempAnimatedId).Ease(EaseType.EaseOutCirc)
            .OnComplete(GOM.DestroyAnimatedById, tempAnimatedId));
		}
		public void UI_DoHide_Animation()
		{
			panel.transform.localScale = Vector3.zero; 
			panel.gameObject.SetActive(false);
		}
		
		// Spesial Character
		public void UI_CharacterInstance(string instancedPrefab)
		{   
		    // Destroy and instance new character character
		    if(tutorialCharacter != null)
		    {  
				// A character whose name already equals the request is kept as it is.
				if(tutorialCharacter.name == instancedPrefab) { return; }
				
			    Destroy(tutorialCharacter);
		        
				tutorialCharacter = GOM.InstantiatePoolObjectLocal(tutorialCharacterObjectParent, Vector3.zero, Vector3.one, instancedPrefab); 
				// The new character is reset to its parent's origin and then gets a ViewTool,
				// depth -100 and its idle clip, in that order, because SetDepth needs the ViewTool
				// added just before it.
				tutorialCharacter.transform.localPosition = Vector3.zero;
				
				GI_Init_ViewTool();
				GI_Object_SetDepth();
				GI_Animation_Init();
				GI_Animation_Play();
		    }
		    else
		    {
		        tutorialCharacter = GOM.InstantiatePoolObjectLocal(tutorialCharacterObjectParent, Vector3.zero, Vector3.one, instancedPrefab); 
				tutorialCharacter.transform.localPosition = Vector3.zero;
				
				GI_Init_ViewTool();
				
				GI_Object_SetDepth();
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
        // @ViewTool
		public void GI_Init_ViewTool()
		{
			if(tutorialCharacter != null)
			{ 
				tutorialCharacterViewTool = tutorialCharacter.AddComponent<ViewTool>();
			}
		}
		public void GI_Object_SetDepth()
		{  
			if(tutorialCharacterViewTool != null)
			{  
				int depth = -100 ;
				tutorialCharacterViewTool.SetDepth(depth);
			}
		}
        // @Animation
        // Init 
        public void GI_Animation_Init()
        {
            AnimationHandler.get.Add(tutorialCharacter);
        }
		public void GI_Animation_Play()
		{
			string animationString = string.Empty;
			
			// --- --- --- --- ---
			if(characterInstancedPrefab == "go_tutorial_inventor")
			{
				animationString = "animation_clip_character_inventor_special_idle_2";
			}
			else if(characterInstancedPrefab == "go_tutorial_granddaughter")
			{ 
				animationString = "animation_clip_character_granddaughter_special_idle_2";
			}
			// --- --- --- --- ---
			
			if(string.IsNullOrEmpty(animationString)) { return; }
			
			AnimationHandler.get.Play(tutorialCharacter, animationString, 0);
		}


		public void UI_DoHide_()
		{
		   // Hides the panel alone and leaves uiSpeechVisible and UIHanlder untouched.
		   if(visible)
		   {
				UI_DoHide_Animation();
				visible = false;
            }
		}

		// Speech
		public void UI_DoVisible_Animation_Speech()
		{
			// Showing the bubble also asks UIHanlder to close every other UI except this one.
			UIHanlder.get.UI_Close_BesidesThis(this);
            
			uiSpeechObject.SetActive(true);  
            
            string tempAnimatedId = GOM.RandomString();
			
			Vector3[] temp;
			
			if(friendsOpen)
			{
			    temp = new Vector3[2]{new Vector3(-1.15f, 1.15f, 1.15f),new Vector3(-1, 1, 1)}; 
			}
			else
			{
			    temp = new Vector3[2]{new Vector3(1.15f, 1.15f, 1.15f),new Vector3(1, 1, 1)}; 
			}
			
			
				HOTween.To(uiSpeechObject.transform, 0.45f, new TweenParms().Prop("localScale", new PlugVector3Path(temp, PathType.CatmullRom) ).Id(tempAnimatedId).Ease(EaseType.EaseOutCirc)
            .OnComplete(GOM.DestroyAnimatedById, tempAnimatedId));
		}
		
		public void FriendsOpen()
		{
			if(!friendsOpen)
			{  
				// Running bubble tweens are killed first, because a scale tween still in progress
				// would overwrite the mirrored scale set below.
				KillTweeners();
				
				// Both objects snap to the anchor's world position before the local offsets are
				// added, so switching sides again and again does not drift; the character always
				// ends at centerLeft plus (110, 75, 0) locally.
				tutorialCharacterObjectParent.transform.position = centerLeft.transform.position; 
				uiSpeechObject.transform.position = centerLeft.transform.position;
				
				uiSpeechObject.transform.localScale = new Vector3(-1, 1, 1); 				
				
			    ButtonsHandler tempButtonsHandler = GOM.FindChild(uiSpeechObject, "speech_bubble_sprite").GetComponent<ButtonsHandler>();
				// The bubble sprite's first ButtonsHandler parameter gets mirrored source and
				// target scales, (-1,1,1) and (-0.75,0.75,0.75), to match the flip.
				tempButtonsHandler.param[0].source = new Vector3(-1, 1, 1);
				tempButtonsHandler.param[0].target = new Vector3(-0.75f, 0.75f, 0.75f);
				
				string tempAnimatedId = GOM.RandomString();	
						
				tutorialCharacterObjectParent.transform.localPosition = tutorialCharacterObjectParent.transform.localPosition + new Vector3(110, 75, 0);
				uiSpeechObject.transform.localPosition = uiSpeechObject.transform.localPosition + new Vector3(590f, 300, 0);
				
				// The label's x scale is set to match the bubble's side: -1 here and 1 in
				// StoreOpen.
				tutorialMessage.gameObject.transform.localScale = new Vector3(-1, 1, 1);
				
				friendsOpen = true;
			}
		}
		
		public void KillTweeners()
		{
			// Collects every HOTween tweener that targets the bubble's transform and kills each
			// one.
			List<Tweener> temp = HOTween.GetTweenersByTarget(uiSpeechObject.transform, false);
			foreach(Tweener tweener in temp) 
			{
				HOTween.Kill(tweener);
			}
		}
		
		public void StoreOpen()
		{
		    if(friendsOpen)
			{ 
				KillTweeners();
				
				tutorialCharacterObjectParent.transform.position = centerRight.transform.position; 
				uiSpeechObject.transform.position = centerRight.transform.position;
				
				uiSpeechObject.transform.localScale = new Vector3(1, 1, 1); 
				
				string tempAnimatedId = GOM.RandomString();				
				ButtonsHandler tempButtonsHandler = GOM.FindChild(uiSpeechObject, "speech_bubble_sprite").GetComponent<ButtonsHandler>();
				tempButtonsHandler.param[0].source = new Vector3(1, 1, 1);
				tempButtonsHandler.param[0].target = new Vector3(0.75f, 0.75f, 0.75f);
				
				// Mirrors FriendsOpen: the x offsets are negated, y is still +75, and the scales
				// go back to positive.
				tutorialCharacterObjectParent.transform.localPosition = tutorialCharacterObjectParent.transform.localPosition + new Vector3(-110, 75, 0);
				uiSpeechObject.transform.localPosition = uiSpeechObject.transform.localPosition + new Vector3(-590, 300, 0);
				
				tutorialMessage.gameObject.transform.localScale = new Vector3(1, 1, 1);
				
				friendsOpen = false;
            }
		}
		
		// IUI_EX_Tutorial
		public void UI_DoHide_Animation_Speech()
		{
			uiSpeechObject.transform.localScale = Vector3.zero; 
			uiSpeechObject.gameObject.SetActive(false);
		}
		
		public void UI_DoVisible_DoHide()
		{
			// Toggles only the bubble, without notifying UIHanlder.
			if(uiSpeechVisible)
			{
				UI_DoHide_Animation_Speech();
				uiSpeechVisible = false;
			}
			else
			{
				UI_DoVisible_Animation_Speech();
				uiSpeechVisible = true;
			}
		}
		
	#endregion
}
