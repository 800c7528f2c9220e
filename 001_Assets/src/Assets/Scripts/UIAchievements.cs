/*
 * Shows the achievements window. On show it adds a dark backdrop panel, rebuilds one row per
 * achievement type from AchievementHandler data, has UIHanlder hide every other provider, plays a
 * scale animation and registers itself as visible. Hiding removes the backdrop, collapses the
 * panel and reports back to UIHanlder. Building a row also pays out exp and ruby for achievements
 * flagged LevelUp.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class UIAchievements : MonoBehaviour, IUIProvider {

	public GameObject panel;
	public bool uiResizableByScreenSize;

	public GameObject achievementItemPrefab;
	public GameObject achievementItemsParent;
	public UILabel achvCompletedLabel;
	public UILabel achvFarmScoreLabel;

	public UIAchievementsPanel ui_achievements_panel;

	/// <summary>
	/// Shared instance obtained through Singleton.
	/// </summary>
	public static UIAchievements get {
		get {
			return Singleton<UIAchievements>.Instance;
		}
	}

	public bool inited {
		get;
		set;
	}

	public bool visible {
		get;
		set;
	}

	public bool resizable {
		get {
			return uiResizableByScreenSize;
		}
		set {
			uiResizableByScreenSize = value;
		}
	}

	public string name { 
		get { return transform.name; } 
		set { transform.name = value; } 
	}

	/// <summary>
	/// UI_s the do init.
	/// </summary>
	public void UI_DoInit() {
		if (!inited) {

			inited = true;
		}
	}
	
	/// <summary>
	/// UI_s the do visible.
	/// </summary>
	public void UI_DoVisible() {
		// UI_Close_BesidesThis skips this provider by reference, and UI_DoVisibled comes last so
		// this window ends up at the end of UIHanlder's visible list.
		if (!visible) {
			UI_DarkBackground(true);
			CreateItems();
			UIHanlder.get.UI_Close_BesidesThis(this);

			visible = true;
			VisibleAnimation();
			UIHanlder.get.UI_DoVisibled(this);
		}
	}

	/// <summary>
	/// UI_s the do hide.
	/// </summary>
	public void UI_DoHide() {
		// Removes this window's own backdrop and also asks UIDarkBackground to hide. It then
		// deactivates the panel and zeroes its scale, and UI_Hided lets UIHanlder show the next
		// held window.
		if (visible) {
			UI_DarkBackground(false);
			UIDarkBackground.get.UI_DoHide();
			panel.SetActive(false);
			panel.transform.localScale = new Vector3(0, 0, 0);
	
			visible = false;
			UIHanlder.get.UI_Hided(this);
		}
	}

	/// <summary>
	/// UI_s the do update.
	/// </summary>
	public void UI_DoUpdate() {

	}

	public void UI_DoResizeByScreenSize() {

	}
	
	private void VisibleAnimation() {
		panel.SetActive(true);
		// Integer Random.Range gives 0 to 9999; the string tags the tween and is passed to
		// OnComplete so DestroyAnimatedById kills tweens under that id.
		string id = Random.Range(0, 10000).ToString();
		// Over 0.45 seconds the scale follows a linear path through these points, passing 1.15 and
		// ending at (0.8, 0.8, 1).
		Vector3[] values = new Vector3[] {new Vector3(1.15f, 1.15f, 1.15f), new Vector3(0.8f, 0.8f, 1.0f)};
		HOTween.To(panel.transform, 0.45f, new TweenParms()
		           .Prop("localScale", 
		      new Holoville.HOTween.Plugins.PlugVector3Path(values, PathType.Linear))
		           .Id(id).Ease(EaseType.EaseInOutCubic)
		           .OnComplete(DestroyAnimatedById,id));
	}
	
	private void HideAnimation() {
		string id = Random.Range(0, 10000).ToString();
		HOTween.To(panel.transform, 0.25f, new TweenParms().Prop("localScale", new Vector3(0, 0, 0)).Id(id)
		           .OnComplete(DestroyAnimatedById,id));
	}
	
	/// <summary>
	/// Uis the dark background.
	/// </summary>
	/// <param name="doVisible">If set to <c>true</c> do visible.</param>
	private void UI_DarkBackground(bool doVisible) {
		// The backdrop is created under the panel's parent, so the hide branch can look it up
		// there by name.
		Transform parentHolder = panel.transform.parent;
		if (doVisible) {
			GameObject panelMainObject = GOM.CreateObjectLocal(parentHolder.gameObject, Vector3.zero, 
			                                                   Vector3.one, GameObjectHandler.get.uiDarkBackgroundPanelName);
			panelMainObject.layer = parentHolder.gameObject.layer;
			UIPanel mainPanel = panelMainObject.AddComponent<UIPanel>();
			// One depth below the window's panel so the backdrop draws beneath it.
			mainPanel.depth = panel.GetComponent<UIPanel>().depth - 1;
			
			GameObject darkBackgroundMask = GOM.CreateObjectLocal(panelMainObject, Vector3.zero,
			                                                      Vector3.one, GameObjectHandler.get.uiDarkBackgroundName);
			UI2DSprite darkBackgroundSprite = darkBackgroundMask.AddComponent<UI2DSprite>();
			darkBackgroundSprite.gameObject.layer = mainPanel.gameObject.layer;
			darkBackgroundSprite.sprite2D = ObjectPoolHandler.get.GetSprite(GameObjectHandler.get.uiDarkBackgroundSpriteName);
			darkBackgroundSprite.color = UIHanlder.get.uiDarkBackgroundColor;
			UIStretch uiSratch = darkBackgroundMask.AddComponent<UIStretch>();
			uiSratch.style = UIStretch.Style.Both;
			BoxCollider boxCollider = darkBackgroundMask.AddComponent<BoxCollider>();
			boxCollider.size = new Vector3(ResolutionManager.WidthForBoxCollider, ResolutionManager.HeightForBoxCollider, 2);
		} else {
			GameObject currentDarkBackGround = parentHolder.FindChild(GameObjectHandler.get.uiDarkBackgroundPanelName).gameObject;
			if (currentDarkBackGround != null) {
				Destroy(currentDarkBackGround);
			}
		}
	}
	
	/// <summary>
	/// Takes the id from the first OnComplete parameter and kills every tween registered under it.
	/// </summary>
	private void DestroyAnimatedById(TweenEvent e) {
		if (e.parms != null && e.parms.Length > 0) {
			string parm = e.parms[0].ToString();
			if (parm != null) {
				foreach (Tweener tween in HOTween.GetTweensById(parm, false)) {
					tween.Kill();
				}
			}
		}
	}

	private void CreateItems() {
		StartCoroutine(CreateItemsCoroutine());
	}

	/// <summary>
	/// Destroy in ClearItems takes effect at frame end, so new rows can be added in the same frame;
	/// each CreateItem runs to its yield right away, so the whole list is built inside this call.
	/// </summary>
	private IEnumerator CreateItemsCoroutine() {
		ClearItems();
		for (int i = 0; i < AchievementHandler.get.achievementsTypeData.Count; i++) {
			StartCoroutine(CreateItem(i));
		}
		yield return null;
	}

	private IEnumerator CreateItem(int iteration) {
		// Rows step down 350 units: index 0 sits at y 175, index 1 at y -175 and index 2 at y
		// -525.
		Vector3 startPosition = new Vector3(-38, 175-(350*iteration), 0);
		GameObject achvItem = (GameObject)Instantiate(achievementItemPrefab);
		achvItem.transform.parent = achievementItemsParent.transform;
		achvItem.transform.localPosition = startPosition;
		achvItem.transform.localScale = Vector3.one;
		
		// The index picks from the dictionary's values in enumeration order, and level then
		// indexes the Exp, RubyReward and ActionCount arrays.
		AchievementTypeData achvType = AchievementHandler.get.achievementsTypeData.Values.ToList()[iteration];
		AchievementData achvData = AchievementHandler.get.GetAchievement(achvType.ID);
		int level = achvData.Level;
		
		string name = achvType.Name;
		string description = achvType.DescriptionID;
		string exp = achvType.Exp[level].ToString();
		string ruby = achvType.RubyReward[level].ToString();
		string pbval = achvData.ActionCount.ToString() + "/" + achvType.ActionCount[level].ToString();
		
		UILabel name_label = achvItem.FindInChild<UILabel>("achievement_item_label_name");
		UILabel level_label = achvItem.FindInChild<UILabel>("achievement_item_label_level");
		UILabel desc_label = achvItem.FindInChild<UILabel>("achievement_item_label_description");
		UILabel exp_label = achvItem.FindInChild<UILabel>("achievement_item_label_exp");
		UILabel ruby_label = achvItem.FindInChild<UILabel>("achievement_item_label_ruby");
		
		
		
		GameObject achvItemPB = GOM.FindChild(achvItem, "achievement_progress_bar");
		UILabel pbval_label = achvItemPB.FindInChild<UILabel>("ui_progress_bar_object_label_value");
		UI2DSprite pbval_sprite = achvItemPB.FindInChild<UI2DSprite>("ui_progress_bar_object_foreground");
		
		// Only levels 1 to 3 turn on a shell child, e.g. level 2 shows shell_2.
		if (level > 0 && level < 4) {
			achvItem.transform.FindChild("shell_" + level).gameObject.SetActive(true);
		}
		
		name_label.text = name;
		level_label.text = level.ToString();
		desc_label.text = description;
		exp_label.text = exp;
		ruby_label.text = ruby;
		pbval_label.text = pbval;
		// e.g. 3 actions done of 10 needed gives the label 3/10 and a fill of 0.3.
		pbval_sprite.fillAmount = (float)achvData.ActionCount / (float)achvType.ActionCount[level];
		
		// The reward for the new level is granted while the rows are built, and the flag is
		// cleared so reopening the window does not grant it again.
		if (achvData.LevelUp) {
			achvData.LevelUp = false;
			UILevel.get.UI_Resource_Add(TypesData.TYPE_LEVEL_XP, achvType.Exp[level],
			                            CameraHandler.get.UIToWorld(this.transform.position), false);
			UIResource.get.UI_Resource_Add(TypesData.TYPE_RESOURCE_RUBY, achvType.RubyReward[level],
			                               CameraHandler.get.UIToWorld(this.transform.position), false);
		}
		BoxCollider bc = achvItem.transform.GetOrAddComponent<BoxCollider>();
		bc.center = new Vector3(44.5f, -17.3f, 0f);
		bc.size = new Vector3(1650, 285, 2);
		bc.isTrigger = true;
		
		// Each row's item component gets a scale of 1 and a target of 0.8, plus a reference to the
		// shared panel.
		UIAchievementsItem ach_item = achvItem.transform.GetOrAddComponent<UIAchievementsItem>();
		ach_item.size_source = Vector3.one;
		ach_item.size_target = new Vector3(0.8f, 0.8f, 1f);
		ach_item.ui_panel = ui_achievements_panel;

		yield return null;
	}

	private void ClearItems() {
		foreach (Transform child in achievementItemsParent.transform) {
			Destroy(child.gameObject);
		}
	}
}
