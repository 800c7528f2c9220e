/// <summary>
/// Runs the friends side panel, which opens only from player level 5. Showing it slides the panel,
/// tabs and friends button into place with tweens, creates the list items through the data manager
/// and selects the "friends" tab. Hiding slides them out and turns the panel off once the tabsRoot
/// tween finishes. PressedOnItem, called from list entries, routes a tap by login to the player's
/// own map, Facebook login, friend invites or loading another user's map with avatar and name. A
/// looping blink on the open button and a pulse on the Stein item are tracked by tween ids kept in
/// fields.
/// </summary>
public class UIFriends : UnityEngine.MonoBehaviour, IUIProvider  {

    public UIFriendsInit uiFriendsInit;
    public UIFriendsDataManager uiFriendsDataManager;

    public UnityEngine.GameObject panel;

    public bool uiResizableByScreenSize;

    public UnityEngine.GameObject friendsPanel;
    public UnityEngine.GameObject tabsRoot;
    public UnityEngine.GameObject friendsButton;
   
    /// <summary>
    /// Items keyed by login; PressedOnItem and UI_AnimationSteinStart index it directly, so the
    /// requested login must be present.
    /// </summary>
    public System.Collections.Generic.Dictionary<System.String, UIFriendsType> uiItems;

    public UnityEngine.GameObject[] uiFriendsContentPanels;

    public UnityEngine.GameObject[] uiFriendsTabs;
    
    public UnityEngine.GameObject[] uiFriendsContentViewParents;
    
    public UnityEngine.Sprite[] uiFriendsTabsIconSpriteActive;

    public UnityEngine.Sprite[] uiFriendsTabsIconSpriteUnactive;

    public System.Collections.Generic.List<UIFriendsTab> uiFriendsTabData;

    public UnityEngine.GameObject uiFriendsButtonOpen;
    public UnityEngine.GameObject ui_friends_button_open_source_position_object;
    public UnityEngine.GameObject ui_friends_button_open_target_position_object;
    /// <summary>
    /// Both positions are filled in by UI_DoResizeByScreenSize.
    /// </summary>
    public UnityEngine.Vector3 ui_friends_button_open_source_position;
    public UnityEngine.Vector3 ui_friends_button_open_target_position;
    public UnityEngine.GameObject ui_friends_button_open;

    /// <summary>
    /// Set to "ok" or emptied by the Add and Remove methods; the send-button blink only starts
    /// while it is non-empty.
    /// </summary>
    public System.String uiAnimationBlinkTargetID;
    /// <summary>
    /// Id of the running send-button blink, empty when none runs; Start checks it to avoid stacking
    /// tweens.
    /// </summary>
    public System.String uiAnimationHTID;
    /// <summary>
    /// Id of the looping Stein item pulse, cleared by UI_AnimationBlinkSteinButton_Stop.
    /// </summary>
    public System.String uiAnimationHTID2;

    public bool facebooked = true;


    /// <summary>
    /// Shared instance taken from Singleton&lt;UIFriends&gt;.
    /// </summary>
    public static UIFriends get 
	{ 
	 	get 
	 	{ 
	 		return ((global::UIFriends)global::Singleton<global::UIFriends>.Instance); 
	 	}
	}

    /// <summary>
    /// загружаем ресурсы на сцену
    /// данный метод запускаем в любой момент когда нам нужна эта панелька
    /// </summary>
    public void Initialization()
    {
        // Loading is delegated to uiFriendsInit.
        uiFriendsInit.Do_Load();
    }

    /// <summary>
    /// Возвращаем компонент в котором хранится данные друзей
    /// </summary>
    public UIFriendsDataManager data
    {
        get
        {
            return uiFriendsDataManager;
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
    /// Registers with UIHanlder once; later calls only see the flag.
    /// </summary>
    public void UI_DoInit()
    {
        if (!inited)
        {
            UIHanlder.get.UI_Add(this);
            
            inited = true;
        }
    }
    public void UI_DoVisible()
    {
        // Below level 5 nothing happens here; the level message is shown by UI_OpenClose.
        if (LevelHandler.get.Level >= 5)
        {
            // Init runs before the visible check so the panel is registered before UIHanlder is
            // notified.
            UI_DoInit();
            if (!visible)
            {
                UITutorialSpeech.get.FriendsOpen();

                UIHanlder.get.UI_Close_BesidesThis(this);

                UI_DoVisible_Animation();

                // сразу же создаем панельки, чтоб дальше меньше заморачиваться по поводу параллельных запросов к базе
                data.UI_Create_Items();

                visible = true;

                // уведомляем что панелька реально стала видимой
                UIHanlder.get.UI_DoVisibled(this);

                // по умолчанию открываем таб-панель с друзями
                UI_DoVisible_OpenTab("friends");

                // проверяем, есть ли у нас запущена туториал, если ес и тип соответствует, то удаляем
                if (TutorialHandler.get.currentTutorialData != null)
                     if (TutorialHandler.get.currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_FRIENDS)
                     {
                         TutorialHandler.get.Tutorial_Stop();
                         UI_AnimationBlinkSendButton_Stop();
                        
                         // мигаем у Штайна   
                         UI_AnimationSteinStart();
                     }
            }
        }
    }
    public void UI_DoHide()
    {
        if (visible)
        {
            // friendsPanel stays active until the tabsRoot hide tween's callback turns it off.
            UI_DoHide_Animation();

            visible = false;

            // уведомляем что панелька реально стала скрытой
            UIHanlder.get.UI_Hided(this);
        }
    }
    public void UI_DoUpdate()
    {
    }
    public void UI_DoResizeByScreenSize()
    {
        if (!uiResizableByScreenSize)
        {
            return;
        }

        UI_DoInit();

        // x and y of the open button's scale go through ResolutionManager.DPIByValueFloat; z is
        // forced to 1.
        UnityEngine.Vector3 tempScaleUIIconOpen = uiFriendsButtonOpen.transform.localScale;

        float tempDPIScaleIconX = ResolutionManager.DPIByValueFloat(tempScaleUIIconOpen.x);
        float tempDPIScaleIconY = ResolutionManager.DPIByValueFloat(tempScaleUIIconOpen.y);

        uiFriendsButtonOpen.transform.localScale = new UnityEngine.Vector3(tempDPIScaleIconX, tempDPIScaleIconY, 1f);

        uiResizableByScreenSize = true;


        UnityEngine.Vector3 size = ui_friends_button_open.GetComponent<UnityEngine.BoxCollider>().size;
        UnityEngine.Vector3 source = ui_friends_button_open_source_position_object.transform.localPosition;
        UnityEngine.Vector3 target = ui_friends_button_open_target_position_object.transform.localPosition;
        // Positions are offset by half the collider size, e.g. source (100, 50) with size (80, 60)
        // gives (140, 80, 0).
        ui_friends_button_open_source_position = new UnityEngine.Vector3(source.x + size.x / 2f, source.y + size.y / 2f, 0f);
        ui_friends_button_open_target_position = new UnityEngine.Vector3(target.x + size.x / 2f, target.y + size.y / 2f, 0f);
    }

    /// <summary>
    /// Toggles the panel; below level 5 a popup explains the lock instead of opening.
    /// </summary>
    public void UI_OpenClose()
    {
         if (!visible)
         {

          if (LevelHandler.get.Level >= 5)
          {
              UI_DoVisible();
          }
          else
          {
              UIPopupMessage.get.UI_DoVisible("Unlocks at level 5");
          }

         }
         else
         {
             UI_DoHide();
         }
    }

    /// <summary>
    /// Over 0.25 s the panel slides to (0, 0, 0), the tabs to (0, 111, 0) and the friends button to
    /// (-300, 0, 0). The empty second parameter means the callback only kills the tween.
    /// </summary>
    public void UI_DoVisible_Animation()
    {
        friendsPanel.gameObject.SetActive(true);

        string randomString = UnityEngine.Random.Range(0, 10000).ToString();
       
        Holoville.HOTween.HOTween.To((object)friendsPanel.transform, 0.25f, new Holoville.HOTween.TweenParms().Prop("localPosition", new UnityEngine.Vector3(0f, 0f, 0f))
				.Id(randomString)
				.OnComplete(new Holoville.HOTween.Core.TweenDelegate.TweenCallbackWParms(this.DestroyAnimatedById), randomString, string.Empty));

        randomString = UnityEngine.Random.Range(0, 10000).ToString();
        Holoville.HOTween.HOTween.To((object)tabsRoot.transform, 0.25f, new Holoville.HOTween.TweenParms().Prop("localPosition", new UnityEngine.Vector3(0f, 111f, 0f))
				.Id(randomString)
				.OnComplete(new Holoville.HOTween.Core.TweenDelegate.TweenCallbackWParms(this.DestroyAnimatedById), randomString, string.Empty));

        randomString = UnityEngine.Random.Range(0, 10000).ToString();
        Holoville.HOTween.HOTween.To((object)friendsButton.transform, 0.25f, new Holoville.HOTween.TweenParms().Prop("localPosition", new UnityEngine.Vector3(-300f, 0f, 0f))
				.Id(randomString)
				.OnComplete(new Holoville.HOTween.Core.TweenDelegate.TweenCallbackWParms(this.DestroyAnimatedById), randomString, string.Empty));

    }
    /// <summary>
    /// Slides panel and tabs to x = 760 and the button back to the origin. Only the tabsRoot tween
    /// carries the "tabsRoot" tag, so the panel is deactivated once that tween completes.
    /// </summary>
    public void UI_DoHide_Animation()
    {
        string randomString = UnityEngine.Random.Range(0, 10000).ToString();
        Holoville.HOTween.HOTween.To((object)friendsPanel.transform, 0.25f, new Holoville.HOTween.TweenParms().Prop("localPosition", new UnityEngine.Vector3(760f, 0f, 0f))
				.Id(randomString)
				.OnComplete(new Holoville.HOTween.Core.TweenDelegate.TweenCallbackWParms(this.DestroyAnimatedById), randomString, string.Empty));

        randomString = UnityEngine.Random.Range(0, 10000).ToString();
        Holoville.HOTween.HOTween.To((object)tabsRoot.transform, 0.25f, new Holoville.HOTween.TweenParms().Prop("localPosition", new UnityEngine.Vector3(760f, 111f, 0f))
				.Id(randomString)
				.OnComplete(new Holoville.HOTween.Core.TweenDelegate.TweenCallbackWParms(this.DestroyAnimatedById), randomString, "tabsRoot"));

        randomString = UnityEngine.Random.Range(0, 10000).ToString();
        Holoville.HOTween.HOTween.To((object)friendsButton.transform, 0.25f, new Holoville.HOTween.TweenParms().Prop("localPosition", new UnityEngine.Vector3(0f, 0f, 0f))
				.Id(randomString)
				.OnComplete(new Holoville.HOTween.Core.TweenDelegate.TweenCallbackWParms(this.DestroyAnimatedById), randomString, string.Empty));
    }
    
    /// <summary>
    /// parms[0] is a tween id and parms[1] an optional tag. For example, ("4821", "tabsRoot") kills
    /// every tween with id 4821 and then deactivates friendsPanel.
    /// </summary>
    private void DestroyAnimatedById(Holoville.HOTween.TweenEvent e)
    {
        if (e.parms != null)
        {
            if (e.parms.Length > 0)
            {
                string id = e.parms[0].ToString();
                if (id != null)
                {
                    // Each component returned for the id is cast to Tweener and killed.
                    using (System.Collections.Generic.List<Holoville.HOTween.IHOTweenComponent>.Enumerator enumerator = Holoville.HOTween.HOTween.GetTweensById(id, false).GetEnumerator())
                    {
                        Holoville.HOTween.Tweener component;
                        while (enumerator.MoveNext())
                        {
                            component = (Holoville.HOTween.Tweener)((Holoville.HOTween.IHOTweenComponent)enumerator.Current);
                            component.Kill();
                        }
                    }
                }
            }

            if (e.parms.Length > 1 && !string.IsNullOrEmpty(e.parms[1].ToString()))
            {
                string dataType = e.parms[1].ToString();

          
                if (dataType.Equals("tabsRoot"))
                {
                    friendsPanel.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Визульно отображаем таб, т.е. на кнопке ставим активный спрайт
    /// </summary>
    /// <param name="tabType"></param>
    public void UI_DoVisible_OpenTab(string tabType)
    {
        // The tab whose Type matches gets a white pressed sprite at depth 99, its active icon and
        // visible content. Every other tab is tinted (225, 225, 225) at depth 15 with its inactive
        // icon and hidden content. An unknown type hides every tab's content.
        for (int i = 0; i < uiFriendsTabData.Count; i++)
        {
            if (uiFriendsTabData[i].Type == tabType)
            {
                uiFriendsTabData[i].ButtonPressedSprite.color = UnityEngine.Color.white;

                uiFriendsTabData[i].ButtonPressedSprite.depth = 99;

                uiFriendsTabData[i].ButtonIconSprite.sprite2D = uiFriendsTabData[i].ButtonIconActive;

                uiFriendsTabData[i].ButtonTargetContentView.SetActive(true);
            }
            else
            {
                uiFriendsTabData[i].ButtonPressedSprite.color = new UnityEngine.Color32(225, 225, 225, 255);

                uiFriendsTabData[i].ButtonPressedSprite.depth = 15;

                uiFriendsTabData[i].ButtonIconSprite.sprite2D = uiFriendsTabData[i].ButtonIconUnactive;

                uiFriendsTabData[i].ButtonTargetContentView.SetActive(false);
            }
        }
    }

    public void OpenTab(int number)
    {

    }

    public void PressedOnItem(UserType userType)
    {
        // The Stein icon is hidden on every tap and shown again only in the Stein branch below.
        UIUserMap.get.userSteinIcon.gameObject.SetActive(false);

        if (userType.m_Login.Equals("Me"))
        {
            // The player's own map is reloaded only when UIRoadsideShop reports that a friend's
            // map is showing.
            if (UIRoadsideShop.get.isFriend)
            {
                UserHandler.get.Network_LoadMainUserMap();
            }
        }
        else if (userType.m_Login.Equals("Facebook"))
        {
            BGFacebook.Instance.Login();
        }
        else if (userType.m_Login.Equals("AddFriends"))
        {
            BGFacebook.Instance.InviteFriends();
        }
        else // все остальные
        {
            // Tapping the user whose map is already shown, per UIUserMap.friendId, does nothing.
            if (!UIUserMap.get.friendId.Equals(userType.m_Login))
            {

                // проверяем, удаляем значек на штайне
                if (TutorialHandler.get.currentTutorialData != null && TutorialHandler.get.currentTutorialData.ID == "56")
                {
                    UI_AnimationBlinkSteinButton_Stop();
                    UI_AnimationBlinkSendButton_Stop();
                }

                    if (userType.GetType.Equals(TypesData.FRIEND_TYPE_FRIEND))
                    {
                        UIUserMap.get.isFriend = true;
                    }
                    else
                    {
                        UIUserMap.get.isFriend = false;
                    }

                    // передаем на главную панельку имя пользователя
                    if (BGFacebook.Instance.isLoggedIn() && !System.String.IsNullOrEmpty(userType.facebookID))
                    {
                        // Передаем FB аватарку
                        UIFriendsType friendsItemType = null;

                        if (userType.m_Type.Equals(TypesData.FRIEND_TYPE_FRIEND) ||
                            userType.m_Type.Equals(TypesData.FRIEND_TYPE_FOLLOWER))
                        {
                            friendsItemType = UIFriends.get.uiItems[userType.m_Login];
                        }
                        else if (userType.m_Type.Equals(TypesData.FRIEND_TYPE_HELPER))
                        {
                            friendsItemType = UIFriends.get.data.helperFriendsItems[userType.m_Login];
                        }
                        else if (userType.m_Type.Equals(TypesData.FRIEND_TYPE_NEED_HELP))
                        {
                            friendsItemType = UIFriends.get.data.needHelpFriendsItems[userType.m_Login];
                        }

                        // The avatar texture is read from the item's child object found by the
                        // configured name.
                        UITexture tempFriendsPhotoTextureFB = GOM.FindInChild<global::UITexture>(friendsItemType.uiItemObject, GameObjectHandler.get.uiFriendsItemAvatarSpriteObjectName);
                        UIUserMap.get.userFBIcon.mainTexture = tempFriendsPhotoTextureFB.mainTexture;
                        UIRoadsideShop.get.friendsName = userType.name;
                    }
                    // эта часть добавлена для вывода анимации Штайна на соседской ферме
                    else if (userType.m_Login.Equals("CL1:I01:Stein"))
                    {
                        UnityEngine.Sprite temp = ObjectPoolHandler.get.GetSprite(userType.m_URLImage);
                        UIUserMap.get.userSteinIcon.gameObject.SetActive(true);
                        UIRoadsideShop.get.friendsName = "Stein";
                        UIUserMap.get.userFBIcon.mainTexture = null;
                    }
                    else
                    {
                        UIUserMap.get.userFBIcon.mainTexture = null;
                        UIRoadsideShop.get.friendsName = string.Empty;
                    }

                // отправляем запрос на получение данных о пользователе
                UserHandler.get.Network_LoadUserMap(userType.m_Login, false);
            }
        }
    }

    /// <summary>
    /// Pulses the Stein item between scale 1 and 1.15 every 0.5 s, looping without end as a yo-yo.
    /// The id is stored so UI_AnimationBlinkSteinButton_Stop can kill it.
    /// </summary>
    public void UI_AnimationSteinStart()
    {
        uiAnimationHTID2 = GOM.RandomString();
        UnityEngine.Vector3[] targets = {
			new UnityEngine.Vector3 (1f, 1f, 1f),
			new UnityEngine.Vector3 (1.15f, 1.15f, 1.15f),
		};

        UnityEngine.GameObject targetObject = uiItems["CL1:I01:Stein"].uiItemObject;
        UnityEngine.Debug.Log(targetObject);

        Holoville.HOTween.HOTween.To((object)targetObject.transform, 0.5f, new Holoville.HOTween.TweenParms().
			Prop("localScale", new Holoville.HOTween.Plugins.PlugVector3Path(targets, Holoville.HOTween.PathType.Linear)).Id(uiAnimationHTID2).Loops(-1, Holoville.HOTween.LoopType.YoyoInverse));
    }

    /// <summary>
    /// Starts only while the blink flag is set and no blink is already running, so repeated calls
    /// create one tween at most.
    /// </summary>
    public void UI_AnimationBlinkSendButton_Start()
    {
        if (System.String.IsNullOrEmpty(uiAnimationBlinkTargetID))
        {
            return;
        }

        if (!System.String.IsNullOrEmpty(uiAnimationHTID))
        {
            return;
        }

        uiAnimationHTID = GOM.RandomString();
        UnityEngine.Vector3[] targets = {
			new UnityEngine.Vector3 (1f, 1f, 1f),
			new UnityEngine.Vector3 (1.15f, 1.15f, 1.15f),
		};

        Holoville.HOTween.HOTween.To((object)ui_friends_button_open.transform, 0.5f, new Holoville.HOTween.TweenParms().
			Prop("localScale", new Holoville.HOTween.Plugins.PlugVector3Path(targets, Holoville.HOTween.PathType.Linear)).Id(uiAnimationHTID).Loops(-1, Holoville.HOTween.LoopType.YoyoInverse));
    }
    /// <summary>
    /// Kills the blink by id and clears it, which lets Start run again.
    /// </summary>
    public void UI_AnimationBlinkSendButton_Stop()
    {
        GOM.HTIDKill(uiAnimationHTID);
        uiAnimationHTID = System.String.Empty;
    }
    public void UI_AnimationBlinkSteinButton_Stop()
    {
        GOM.HTIDKill(uiAnimationHTID2);
        uiAnimationHTID2 = System.String.Empty;
    }
    public void UI_AnimationBlinkSendButton_Add()
    {
        uiAnimationBlinkTargetID = "ok";
    }

    public void UI_AnimationBlinkSendButton_Remove()
    {
        // Clearing the flag blocks future starts but does not stop a blink already running.
        uiAnimationBlinkTargetID = System.String.Empty;
    }
}
