/// <summary>
/// Shows a modal panel where the player types a farm name, and sends that name to the server.
/// UI_DoVisible fills the label and input from the cached uiFarmName, plays a scale-in tween, puts
/// a dark backdrop behind the panel and reports to UIHanlder. UI_DoHide undoes these steps and
/// closes an assigned TouchScreenKeyboard. Network_UpdateData refreshes uiFarmName from a loading
/// response, so it has to run before the panel is shown for the field to be prefilled.
/// UI_Button_Send escapes quotes in the typed name, sends it, hides the panel and ends the
/// farm-name tutorial step if that step is current.
/// </summary>
public class UIFarmName : UnityEngine.MonoBehaviour, IUIProvider  {

    public UnityEngine.GameObject panel;

    public bool uiResizableByScreenSize;

    public UILabel farmNameField;
    public UIInput inputLabel;

    public UnityEngine.TouchScreenKeyboard keyboard;
    public string keyboardText;
    public bool keyboardVisibleStart;
    public bool keyboardVisible;

    public string uiFarmName;

    /// <summary>
    /// Shared instance taken from Singleton&lt;UIFarmName&gt;, used by other handlers to reach this
    /// panel.
    /// </summary>
    public static UIFarmName get 
	{ 
	 	get 
	 	{ 
	 		return ((global::UIFarmName)global::Singleton<global::UIFarmName>.Instance); 
	 	}
	}

    public bool inited
    {
        get;set;
    }
    public bool visible
    {
        get;set;
    }
    public bool resizable
    {
        get
        {
            return uiResizableByScreenSize;
        }
        set
        {
            uiResizableByScreenSize = value;
        }
    }

    /// <summary>
    /// Hides the inherited name and reads and writes it through the transform.
    /// </summary>
    public new string name
    {
        get
        {
            return transform.name;
        }
        set
        {
            transform.name = value;
        }
    }

    /// <summary>
    /// Only sets the flag; unlike UIFriends it does not register itself with UIHanlder here.
    /// </summary>
    public void UI_DoInit()
    {
        if (!inited)
        {
            inited = true;
        }
    }
    public void UI_DoVisible()
    {
        if (!visible)
        {
            // An empty or null cached name leaves the label text unchanged.
            if (!System.String.IsNullOrEmpty(uiFarmName))
            {
                farmNameField.text = uiFarmName;
            }

            UI_DoVisible_Animation();

            UI_DarkBackground(true);

            keyboardVisible = true;

            visible = true;

            // The UIInput is looked up again on each show, then selected and given the cached
            // name, which may be empty.
            inputLabel = farmNameField.gameObject.GetComponent<UIInput>();
            inputLabel.isSelected = true;
            inputLabel.value = uiFarmName;

            UIHanlder.get.UI_DoVisibled(this);
        }
    }
    /// <summary>
    /// The visible guard keeps a second hide from trying to remove the backdrop again.
    /// </summary>
    public void UI_DoHide()
    {
        if (visible)
        {
            UI_DoHide_Animation();

            UI_DarkBackground(false);

            keyboardVisible = false;

            visible = false;

            // A keyboard is closed only if one has been assigned to the field; nothing in this
            // class assigns it.
            if (keyboard != null)
            {
                keyboard.active = false;
            }

            UIHanlder.get.UI_Hided(this);
        } 
    }
    public void UI_DoUpdate()
    {
    }
    public void UI_DoResizeByScreenSize()
    {
    }

    /// <summary>
    /// Closes other panels first, then scales the panel along the path 1.15 to 1 over 0.45 s, so it
    /// pops slightly large and settles. The random id is also passed to GOM.DestroyAnimatedById on
    /// completion so that callback can find this tween.
    /// </summary>
    public void UI_DoVisible_Animation()
    {
        UIHanlder.get.UI_Close_BesidesThis(this);

        panel.SetActive(true);

        string randomString = GOM.RandomString();
        UnityEngine.Vector3[] targets = {
			new UnityEngine.Vector3 (1.15f, 1.15f, 1.15f),
			new UnityEngine.Vector3 (1f, 1f, 1f)
		};

        Holoville.HOTween.HOTween.To((object)panel.transform, 0.45f, new Holoville.HOTween.TweenParms().
			Prop("localScale", new Holoville.HOTween.Plugins.PlugVector3Path(targets, Holoville.HOTween.PathType.Linear)).
			Id(randomString).
			Ease(Holoville.HOTween.EaseType.EaseInOutCubic).
			OnComplete(new Holoville.HOTween.Core.TweenDelegate.TweenCallbackWParms(GOM.DestroyAnimatedById), randomString));
    }
    /// <summary>
    /// No tween on hide: scale is set to zero and the panel deactivated at once, so the next show
    /// starts cleanly from the first path point.
    /// </summary>
    public void UI_DoHide_Animation()
    {
        panel.transform.localScale = UnityEngine.Vector3.zero;

        panel.gameObject.SetActive(false);
    }

    /// <summary>
    /// True builds the backdrop under the panel's parent; false removes it again by its configured
    /// name.
    /// </summary>
    private void UI_DarkBackground(bool doVisible)
    {
        UnityEngine.Transform localObjectLabelLocationCanvas = panel.transform.parent;

        if (doVisible)
        {
            UnityEngine.GameObject darkBackgroundPanel = GOM.CreateObjectLocal(localObjectLabelLocationCanvas.gameObject, UnityEngine.Vector3.zero, UnityEngine.Vector3.one, GameObjectHandler.get.uiDarkBackgroundPanelName);
            darkBackgroundPanel.layer = localObjectLabelLocationCanvas.gameObject.layer;

            UIPanel darkBackgroundPanelPanel = darkBackgroundPanel.AddComponent<UIPanel>();
            // One depth below the panel so the backdrop draws beneath it, e.g. panel depth 20
            // gives backdrop depth 19.
            darkBackgroundPanelPanel.depth = panel.GetComponent<UIPanel>().depth - 1;

            UnityEngine.GameObject darkBackground = GOM.CreateObjectLocal(darkBackgroundPanel, UnityEngine.Vector3.zero, UnityEngine.Vector3.one, GameObjectHandler.get.uiDarkBackgroundName);
            UI2DSprite darkBackgroundSprite = darkBackground.AddComponent<UI2DSprite>();
            darkBackgroundSprite.gameObject.layer = darkBackgroundPanelPanel.gameObject.layer;
            darkBackgroundSprite.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
            darkBackgroundSprite.color = UIHanlder.get.uiDarkBackgroundColor;

            UIStretch darkBackgroundSpriteStretch = darkBackground.AddComponent<UIStretch>();
            darkBackgroundSpriteStretch.style = UIStretch.Style.Both;

            // The collider, sized from ResolutionManager values with depth 6, lets touches outside
            // the panel land on the backdrop rather than on objects behind it.
            UnityEngine.BoxCollider boxCollider = darkBackground.AddComponent<UnityEngine.BoxCollider>();
            boxCollider.size = new UnityEngine.Vector3(ResolutionManager.WidthForBoxCollider, ResolutionManager.HeightForBoxCollider, 6f);
        }
        else
        {
            // Destroying the backdrop panel also removes its sprite child.
            UnityEngine.GameObject uiDarkBackgroundPanel = localObjectLabelLocationCanvas.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
            if (uiDarkBackgroundPanel != null)
            {
                UnityEngine.Object.Destroy(uiDarkBackgroundPanel);
            }
        }
    }


    /// <summary>
    /// The cached name comes from the input value, while the name sent to the server is read from
    /// the label text.
    /// </summary>
    public void UI_Button_Send()
    {
        uiFarmName = inputLabel.value;

        string userFarmName = farmNameField.text;

        // вставляем новое имя в базу
        BGClientHandler.get.SetFarmName(PrepareForSQL(userFarmName), Network_FarmName_Set_Complete);

        UI_DoHide();

        if (TutorialHandler.get.currentTutorialData != null && TutorialHandler.get.currentTutorialData.UIType == TypesData.TUTORIAL_UI_FARM_NAME)
        {
            TutorialHandler.get.Tutorial_Stop();
        }
    }

    /// <summary>
    /// Doubles each single quote, e.g. Bob's becomes Bob''s.
    /// </summary>
    public string PrepareForSQL(string text)
    {
        text = text.Replace("'", "''");
        return text;
    }

    public void Network_FarmName_Set_Complete(object networkResponseData)
    {

    }

    /// <summary>
    /// Takes the first entry of the response's name array as the cached name.
    /// </summary>
    public void Network_UpdateData(object networkResponseData)
    {
        BGLoadingData.BGLoadingDataResponse DTO = (networkResponseData as BGLoadingData.BGLoadingDataResponse);
        uiFarmName = DTO.data.name[0];
    }

    /// <summary>
    /// Strips every Environment.NewLine sequence from the input and drops focus, so pressing Enter
    /// ends editing without leaving a line break in the name.
    /// </summary>
    public void mOnGUI()
    {
        if (inputLabel != null)
        {
            if (inputLabel.value.Contains(System.Environment.NewLine))
            {
                inputLabel.value = inputLabel.value.Replace(System.Environment.NewLine, System.String.Empty);
                inputLabel.RemoveFocus();
            }
        }
    }

}
