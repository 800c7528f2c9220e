/*
 * Shows a progress panel that floats over one building while it produces inventory, with the
 * remaining time, the speed-up cost, a fill bar and an optional helper friend. UI_DoVisible_ByType
 * stores the building and its TimeAction, and every other method reads them until UI_DoHide clears
 * them. The UI handler is expected to call UI_DoUpdate each frame. That call picks the in-progress
 * branch or the one-time done branch and then repositions the panel over the building. A looping
 * scale tween can make the speed-up button pulse when the building's ID matches a target
 * registered through UI_AnimationBlinkSpeedUpButton_Add.
 */
using UnityEngine;

public class UIInventoryProgressBar : MonoBehaviour, IUIProvider
{
    public static UIInventoryProgressBar get
    {
        get { return Singleton<UIInventoryProgressBar>.Instance; }
    }
    public bool inited { get; set; }
    public bool visible { get; set; }
    public bool resizable
    {
        get { return uiResizableByScreenSize; }
        set { uiResizableByScreenSize = value; }
    }
    public string name
    {
        get { return transform.name; }
        set { transform.name = value; }
    }

    public GameObject panel;
    public bool uiResizableByScreenSize;

    public TimeAction buildingTimeAction;
    public BuildingType buildingType;
    public int speedUpMultiple;

    public UI2DSprite uiInventoryTimeProgressSprite;
    public UILabel uiInventoryTimeLabel;
    public UILabel uiInventorySpeedUpCoastLabel;
    public UILabel uiInventoryInformation;
    public GameObject ui_speedup_button;
    /// <summary>
    /// Guards the one-time setup in UI_DoUpdate_Done, so that block runs once per display.
    /// UI_DoHide and UI_Button_SpeedUp reset it so the setup can run again.
    /// </summary>
    public bool ui_load_once;

    public string uiAnimationBlinkTargetID;
    public string uiAnimationHTID;

    /// <summary>
    /// Registers the panel with UIHanlder only on the first call; later calls do nothing.
    /// </summary>
    public void UI_DoInit()
    {
        if (!inited)
        {
            UIHanlder.get.UI_Add(this);
            inited = true;
        }
    }

    /// <summary>
    /// When the panel is hidden, closes every other UI, places the panel over the building and
    /// reports it as visible. When it is already visible, it only repositions. UI_SetPosition reads
    /// buildingType, so a building must already be assigned.
    /// </summary>
    public void UI_DoVisible()
    {
        UI_DoInit();
        if (!visible)
        {
            UIHanlder.get.UI_Close_BesidesThis(this);
            UI_SetPosition();
            panel.SetActive(true);
            visible = true;
            UIHanlder.get.UI_DoVisibled(this);
        }
        else
            UI_SetPosition();
    }

    /// <summary>
    /// Clears the building and action references. Callers that need them must read them before this
    /// runs.
    /// </summary>
    public void UI_DoHide()
    {
        if (visible)
        {
            // If the panel closes while production is unfinished and not sped up, an animal
            // building has its movement lock and queued move cleared. It then re-runs its state
            // handling, so it resumes normal behaviour.
            if (buildingTimeAction != null && buildingTimeAction.PercentageComplete < 1 && !buildingTimeAction.SpeedUp)
            {
                if (buildingType.buildingRoot.GetComponent<BuildingTypeAnimal>() != null)
                {
                    var aBld = buildingType.buildingRoot.GetComponent<BuildingTypeAnimal>();
                    aBld.movingLock = false;
                    aBld.buildingMoveOrStandQueue = false;
                    aBld.Building_State_Handle();
                }
            }
            ui_load_once = false;
            buildingTimeAction = null;
            buildingType = null;
            panel.SetActive(false);
            visible = false;
            UI_AnimationBlinkSpeedUpButton_Stop();
            UIHanlder.get.UI_Hided(this);
        }
    }

    /// <summary>
    /// The done branch runs in three cases: there is no TimeAction, the action has reached 100%, or
    /// it was sped up.
    /// </summary>
    public void UI_DoUpdate()
    {
        if (visible)
        {
            if (buildingTimeAction != null)
            {
                if (buildingTimeAction.PercentageComplete < 1f && !buildingTimeAction.SpeedUp)
                    UI_DoUpdate_InProgress();
                else
                    UI_DoUpdate_Done();
            }
            else
                UI_DoUpdate_Done();

            UI_SetPosition();
        }
    }

    public void UI_DoUpdate_InProgress()
    {
        if (!ui_load_once)
        {
            ui_load_once = false;
            ui_speedup_button.SetActive(true);
        }

        // During the tutorial step that waits for this building's inventory to be ready, the
        // speed-up cost shows as 0. Otherwise it shows the cost computed from the action.
        if (TutorialHandler.get.currentTutorialData != null &&
            TutorialHandler.get.currentTutorialData.EventGame == TypesData.TUTORIAL_EVENT_INVENTORY_READY &&
                TutorialHandler.get.currentTutorialData.TargetID[1].Equals(buildingType.inventoryCurrent.ID))
        {
            uiInventoryTimeLabel.text = TimeActionHandler.get.TimeToString(buildingTimeAction.RemainingTime);
            uiInventorySpeedUpCoastLabel.text = 0 + string.Empty;
            uiInventoryTimeProgressSprite.fillAmount = buildingTimeAction.PercentageComplete;
            uiInventoryInformation.text = buildingType.inventoryCurrent != null ? buildingType.inventoryCurrent.Name : string.Empty;
        }
        else
        {
            uiInventoryTimeLabel.text = TimeActionHandler.get.TimeToString(buildingTimeAction.RemainingTime);
            uiInventorySpeedUpCoastLabel.text = TimeActionHandler.get.SpeedUp_Coast(buildingTimeAction).ToString();
            uiInventoryTimeProgressSprite.fillAmount = buildingTimeAction.PercentageComplete;
            uiInventoryInformation.text = buildingType.inventoryCurrent != null ? buildingType.inventoryCurrent.Name : string.Empty;
        }
    }

    /// <summary>
    /// The setup runs only while ui_load_once is false. It hides the speed-up button, fills the bar
    /// and shows the building's name. For animal buildings it sets the status text to
    /// "readytocollect" or "hungry", depending on HasAddInventory. Other buildings keep their last
    /// time text.
    /// </summary>
    public void UI_DoUpdate_Done()
    {
        if (!ui_load_once)
        {
            ui_load_once = true;
            ui_speedup_button.SetActive(false);
            uiInventoryInformation.text = buildingType.data.Name;
            uiInventoryTimeProgressSprite.fillAmount = 1f;

            if (buildingType.buildingRoot.GetComponent<BuildingTypeAnimal>() != null)
            {
                var aBld = buildingType.buildingRoot.GetComponent<BuildingTypeAnimal>();
                if (aBld.HasAddInventory)
                    uiInventoryTimeLabel.text = LanguageHandler.get.data.GetText("readytocollect");
                else
                    uiInventoryTimeLabel.text = LanguageHandler.get.data.GetText("hungry");
            }
        }
    }

    public void UI_DoResizeByScreenSize()
    {

    }

    /// <summary>
    /// Charges the cost that TimeActionHandler computes, then clears ui_load_once so the next
    /// update redraws the done state. It stops the pulse, refreshes the paddock UI for animal
    /// buildings, and tells GameLogic which building ID was sped up.
    /// </summary>
    public void UI_Button_SpeedUp()
    {
        if (buildingType != null && buildingTimeAction != null)
        {
            buildingType.Inventory_SpeedUp(TimeActionHandler.get.SpeedUp_Coast(buildingTimeAction));
            ui_load_once = false;
            UI_AnimationBlinkSpeedUpButton_Stop();
            AudioHandler.get.AudioPlay("speed_up", gameObject);
            if (buildingType != null)
            {
                if (buildingType.buildingRoot != null)
                    if (buildingType.buildingRoot.GetComponent<BuildingTypeAnimal>() != null)
                        UICMAnimalPaddock.get.UI_DoUpdate();
                GameLogic.get.Update_Building_OnMap_SpeedUp(buildingType.data.ID);
            }
        }
    }

    public GameObject helperObject;

    /// <summary>
    /// The helper row appears only for buildings whose data has exactly 6 slots and the
    /// production-tree type. The friend entry is looked up by the building's HelperID.
    /// </summary>
    public void UI_Helper()
    {
        if (buildingType.data.SlotsCount == 6 && buildingType.data.Type == TypesData.TYPE_PRODUCTION_TREE)
        {
            helperObject.SetActive(true);
            UILabel helperLabel = helperObject.FindInChild<UILabel>(GameObjectHandler.get.uiFriendsItemUserNameLabelObjectName);
            helperLabel.text = buildingType.data.FarmName;
            UIFriendsType _type = UIFriends.get.data.helperFriendsItems[buildingType.data.HelperID];
            GameObject needHelpObject = helperObject.transform.FindChild("ui_friends_need_help").gameObject;
            needHelpObject.SetActive(_type.UserType.needHelp);

            // When Facebook is logged in and the building has a Facebook ID, the name and avatar
            // texture are copied from the matching item in the friends list.
            if (BGFacebook.Instance.isLoggedIn() && !string.IsNullOrEmpty(buildingType.data.FacebookID))
            {
                helperLabel.text = _type.uiItemName.text;
                UITexture uiFriendItemPanelFBIcon = _type.uiItemObject.FindInChild<UITexture>(GameObjectHandler.get.uiFriendsItemAvatarSpriteObjectName);
                UITexture uiFriendItemPanelTextureInBuild = helperObject.FindInChild<UITexture>(GameObjectHandler.get.uiFriendsItemAvatarSpriteObjectName);
                uiFriendItemPanelTextureInBuild.mainTexture = uiFriendItemPanelFBIcon.mainTexture;
            }
        }
        else
        {
            helperObject.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the first helper friend whose login equals the building's HelperID, then closes this
    /// panel.
    /// </summary>
    public void GoToHelper()
    {
        UIFriends.get.PressedOnItem(UIFriends.get.data.helperFriendsData.Find(
            delegate(UserType b) { return b.m_Login == buildingType.data.HelperID; }
            ));
        UI_DoHide();
    }

    /// <summary>
    /// Closes all UIs except this panel and the animal paddock. If the panel is already open, it is
    /// hidden first and the method calls itself once. After the hide, visible is false, so that
    /// second call takes the normal path with the new building.
    /// </summary>
    public void UI_DoVisible_ByType(TimeAction _buildingTimeAction, BuildingType _buildingType)
    {
        if (!visible)
        {
            UI_DoInit();
            UIHanlder.get.UI_Close_BesidesThis_ByName(new System.Collections.Generic.List<string>() { name, "UICMAnimalPaddock" });
            buildingType = _buildingType;
            buildingTimeAction = _buildingTimeAction;
            UI_SetPosition();
            panel.SetActive(true);
            visible = true;
            UI_AnimationBlinkSpeedUpButton_Start();
            UI_Helper();
        }
        else
        {
            UI_DoHide();
            UI_DoVisible_ByType(_buildingTimeAction, _buildingType);
        }
    }

    public void UI_SetPosition()
    {
        // Projects the building's world position to screen space through the main camera, then
        // back into the UI camera's world space. The result is shifted down by 0.075 units.
        Vector3 buildingPosition = CameraHandler.get.uiCamera.ScreenToWorldPoint(CameraHandler.get.mainCamera.WorldToScreenPoint(buildingType.buildingObject.transform.position));
        panel.transform.position = new Vector3(buildingPosition.x, buildingPosition.y - 0.075f, 0);
    }

    public void UI_AnimationBlinkSpeedUpButton_Start()
    {
        // The pulse starts only if all of these hold: a target ID is set, no pulse tween is
        // already running, the building's ID equals the target, and its action is unfinished and
        // not sped up.
        if (string.IsNullOrEmpty(uiAnimationBlinkTargetID)) return;
        if (!string.IsNullOrEmpty(uiAnimationHTID)) return;
        if (buildingType == null) return;
        if (buildingType.data == null) return;
        if (buildingType.data.ID != uiAnimationBlinkTargetID) return;
        if (buildingTimeAction == null) return;
        if (buildingTimeAction.PercentageComplete >= 1 || buildingTimeAction.SpeedUp) return;
        uiAnimationHTID = GOM.RandomString();
        // Scales the button between 1 and 1.15 over 0.5 s and loops forever back and forth. The
        // random ID lets the Stop method kill this exact tween.
        Vector3[] path = new Vector3[2] { new Vector3(1f, 1f, 1f), new Vector3(1.15f, 1.15f, 1.15f) };
        Holoville.HOTween.HOTween.To(ui_speedup_button.transform, 0.5f, new Holoville.HOTween.TweenParms()
                .Prop("localScale", new Holoville.HOTween.Plugins.PlugVector3Path(path, Holoville.HOTween.PathType.Linear))
                .Id(uiAnimationHTID)
                .Loops(-1, Holoville.HOTween.LoopType.YoyoInverse)
                );
    }

    public void UI_AnimationBlinkSpeedUpButton_Stop()
    {
        GOM.HTIDKill(uiAnimationHTID);
        // Clearing the ID lets UI_AnimationBlinkSpeedUpButton_Start create a new pulse later.
        uiAnimationHTID = string.Empty;
    }

    public void UI_AnimationBlinkSpeedUpButton_Add(string targetID) { uiAnimationBlinkTargetID = targetID; }
    public void UI_AnimationBlinkSpeedUpButton_Remove() { uiAnimationBlinkTargetID = string.Empty; }
}
