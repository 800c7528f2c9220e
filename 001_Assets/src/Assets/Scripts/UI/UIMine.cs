/*
 * Shows a purchase popup for building the mine or the Tortuga boat special building at a fixed
 * gold cost, behind a dark click-blocking overlay. On confirmation UI_BuildMine deducts the gold,
 * starts construction for the type named in specialName, and sends the matching build command to
 * the server. If the player lacks gold, it opens the not-enough-gold dialog with BuildOrNot as the
 * callback, which can retry the purchase.
 */
using UnityEngine;

public class UIMine : MonoBehaviour, IUIProvider {

    public static UIMine get
    {
        get { return Singleton<UIMine>.Instance; }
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

    public int buildingCost;
    public UILabel label;
    public UILabel costLabel;
    public GameObject mineObject;

    public GameObject panel;
    public bool uiResizableByScreenSize;

    /// <summary>
    /// Compared against TYPE_BUILDING_MINE and TYPE_BUILDING_TORTUGA_BOAT to choose which building
    /// to construct; any other value spends the gold without starting construction.
    /// </summary>
    public string specialName;
    public BuildingTypeSpecialBuilding specialType;

    /// <summary>
    /// Looks up the mine by its scene object name the first time only. UI_BuildMine also calls this
    /// whenever the reference is missing.
    /// </summary>
    public void UI_DoInit()
    {
        if (!inited)
        {
            inited = true;
            mineObject = GameObject.Find("Mine_[Mine]");
        }
    }

    public void UI_DoVisible()
    {
        if (!visible)
        {
            UI_DarkBackground(true);
            UI_DoVisible_Animation();
            UI_SetPosition();
            visible = true;

            // The localized message is a format string that receives the gold cost.
            label.text = string.Format(LanguageHandler.get.data.GetText("minecostmessage"), buildingCost);
            costLabel.text = buildingCost.ToString();

            UIHanlder.get.UI_DoVisibled(this);
        }
    }

    public void UI_DoHide()
    {
        if (visible)
        {
            UI_DarkBackground(false);
            UI_DoHide_Animation();
            visible = false;
            UIHanlder.get.UI_Hided(this);
        }
    }

    public void UI_DoUpdate()
    {

    }

    public void UI_DoResizeByScreenSize()
    {

    }

    public void DoVisible_ByType()
    {
        UI_DoVisible();
    }

	public void UI_SetPosition()
	{

    }

    private void UI_DoVisible_Animation()
    {
        string _tweenID = UnityEngine.Random.Range(0, 10000).ToString();
        panel.SetActive(true);
        Vector3[] path = new Vector3[2] { new Vector3(1.15f, 1.15f, 1.15f), new Vector3(1f, 1f, 1f) };
        Holoville.HOTween.HOTween.To(panel.transform, 0.45f, new Holoville.HOTween.TweenParms()
                .Prop("localScale", new Holoville.HOTween.Plugins.PlugVector3Path(path, Holoville.HOTween.PathType.Linear))
                .Id(_tweenID)
                .Ease(Holoville.HOTween.EaseType.EaseInOutCubic)
                .OnComplete(GOM.DestroyAnimatedById, _tweenID)
                );
    }

    private void UI_DoHide_Animation()
    {
        panel.transform.localScale = Vector3.zero;
        panel.gameObject.SetActive(false);
    }

    private void UI_DarkBackground(bool doVisible)
    {
        Transform fatherTransform = panel.transform.parent;

        if (doVisible)
        {
            GameObject darkBackgroundPanelObject = GOM.CreateObjectLocal(fatherTransform.gameObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundPanelName);
            darkBackgroundPanelObject.layer = fatherTransform.gameObject.layer;
            UIPanel darkBackgroundPanel = darkBackgroundPanelObject.AddComponent<UIPanel>();
            darkBackgroundPanel.depth = panel.GetComponent<UIPanel>().depth - 1;

            GameObject darkBackgroundObject = GOM.CreateObjectLocal(darkBackgroundPanelObject, Vector3.zero, Vector3.one, GameObjectHandler.get.uiDarkBackgroundName);
            UI2DSprite darkBackground = darkBackgroundObject.AddComponent<UI2DSprite>();
            darkBackground.gameObject.layer = darkBackgroundPanel.gameObject.layer;
            darkBackground.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
            darkBackground.color = UIHanlder.get.uiDarkBackgroundColor;
            darkBackground.width = ResolutionManager.WidthForUI;
            darkBackground.height = ResolutionManager.HeightForUI;
            // Sort order 8999 places this overlay above most panels. The popup's own panel then
            // draws over it through the depth offset.
            darkBackgroundPanel.sortingOrder = 8999;

            darkBackground.autoResizeBoxCollider = true;
            UIStretch stretch = darkBackgroundObject.AddComponent<UIStretch>();
            stretch.style = UIStretch.Style.Both;
            BoxCollider bc = darkBackgroundObject.AddComponent<BoxCollider>();
            bc.size = new Vector3(ResolutionManager.WidthForUI, ResolutionManager.HeightForUI, 3);
        }
        else
        {
            GameObject darkBackgroundPanelObject = fatherTransform.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
            if (darkBackgroundPanelObject != null)
                Destroy(darkBackgroundPanelObject);
        }
    }

    public void UI_BuildMine()
    {
        // Initializing here makes sure mineObject is found even if the popup was never opened
        // through UI_DoInit.
        if (mineObject == null)
        {
            UI_DoInit();
        }
        BuildingTypeMine _mine = mineObject.GetComponent<BuildingTypeMine>();
        int _buildingCost = buildingCost;
        if (ResourceHandler.get.data.GoldCheckPrice(_buildingCost))
        {
            ResourceHandler.get.data.RemoveGold(_buildingCost);
            // The mine is switched to in-progress and rebuilt locally before the server command is
            // sent.
            if (specialName == TypesData.TYPE_BUILDING_MINE)
            {
                _mine.mineState = BuildingTypeMine.STATE.IN_PROGRESS;
                _mine.Building_Construction();
                _mine.Update_Building(null);
                BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, (int)TypesData.ClientCommand.BuildMine, string.Empty, string.Empty, string.Empty, 0, 0);
                BGClientHandler.get.SendCommand(BuildMineCallback);
            }
            else if (specialName == TypesData.TYPE_BUILDING_TORTUGA_BOAT)
            {
                // The boat is marked as built, and its time action is set to in-progress before
                // construction starts.
                specialType.build = true;
                specialType.data.TimeAction.State = TypesData.STATE_IN_PROGRESS;
                specialType.Building_Construction();
                BGClientHandler.get.SetCommand(UserHandler.get.data.GetLogin, (int)TypesData.ClientCommand.BuildSpecialBuilding, string.Empty, string.Empty, string.Empty, 0, 0);
                BGClientHandler.get.SendCommand(BuildMineCallback);
            }
        }
        else
        {
            // The shortfall is the cost minus current gold. For example, a cost of 500 with 320
            // gold passes 180 to the not-enough-gold dialog.
            int deltaCoins = _buildingCost - ResourceHandler.get.Gold;
            UINotEnough.get.NotEnoughGold(deltaCoins, BuildOrNot);
        }
        // Closes the popup in every branch, including when gold is insufficient.
        UI_DoHide();
    }

    /// <summary>
    /// The dialog's answer arrives here. A false value runs UI_BuildMine again.
    /// </summary>
    public void BuildOrNot(bool not)
    {
        if(!not)
        {
            this.UI_BuildMine();
        }
    }

    void BuildMineCallback(object obj)
    {

    }
}
