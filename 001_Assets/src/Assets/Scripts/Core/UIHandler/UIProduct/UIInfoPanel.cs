/*
 * Shows a floating info window with name, description and build-time text, placed 200 units up and
 * to the right of a target object or of the current touch. On first show it computes two world
 * heights from the UI root's bounds. While the window is visible, a coroutine checks it each
 * frame: it pulls the window back to local y 0 when it reaches the top limit, and re-anchors it to
 * the target when it drops to the lower threshold. Hiding deactivates the panel and stops that
 * coroutine.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class UIInfoPanel : MonoBehaviour, IUIProvider
{
    // Info panel window points
    private float infoPanelMaxTop;
    private float infoPanelThresholdTop;

    // Singleton
    public static UIInfoPanel @get
    {
        get { return Singleton<UIInfoPanel>.Instance; }
    }

    // Inherited by IUIProvider
    //Инициализация
    public bool inited { get; set; }

    //Переменная видимости
    public bool visible { get; set; }

    //Использовать изменения ресолюшена по признаку юай контролов
    public bool resizable { get { return uiResizableByScreenSize; } set { uiResizableByScreenSize = value; } }

    //Имя юай объекта
    public string name { get { return transform.name; } set { transform.name = value; } }

    //Инициализация
    public void UI_DoInit()
    {
        if (!inited)
        {
            inited = true;

            CalculatePoints();
        }
    }

    //Показать юай
    public void UI_DoVisible()
    {
        if (!visible)
        {
            if (!inited)
            {
                UI_DoInit();
            }

            UI_DoVisible_Animation();
            UI_SetPosition();

            visible = true;

            UIHanlder.@get.UI_DoVisibled(this);

            // Started by name so that UI_DoHide can stop it with the matching string.
            StartCoroutine("TrackPosition");
        }
	}

    //Скрыть юай
	public void UI_DoHide()
    {
        if (visible)
        {
            UI_DoHide_Animation();

            visible = false;

            UIHanlder.@get.UI_Hided(this);

            StopCoroutine("TrackPosition");
        }
    }

    // !!! Обзорная панель информации
    public void CalculatePoints()
    {
        var uiroot = UIRoot.list.First();
        var parent_panel = uiroot.GetComponent<UIPanel>();

        var ui_table_background_object = GOM.FindChild(ui_info_panel_window, "ui_info_panel_table_background");
        var ui_table_background = ui_table_background_object.GetComponent<UI2DSprite>();
        // NGUI worldCorners run bottom-left, top-left, top-right, bottom-right, so index 1 is a
        // top corner and index 3 a bottom one. The indent is the height of the background sprite
        // above its center.
        float ui_contol_top_indent = ui_table_background.worldCorners[1].y - ui_table_background.worldCenter.y;

        Vector3 bounder_top = parent_panel.worldCorners[1];
        Vector3 bounder_bottom = parent_panel.worldCorners[3];

        infoPanelMaxTop = bounder_top.y - ui_contol_top_indent;
        float fix_infoPanelMinDown = bounder_bottom.y;

        float alt_infoPanelDelta = infoPanelMaxTop - fix_infoPanelMinDown;

        float fixed_height = alt_infoPanelDelta * 0.9f;

        // Worked example: a root top of 1, a bottom of -1 and an indent of 0.3 give a max top of
        // 0.7 and a span of 1.7. The threshold is then 0.7 - 1.53 = -0.83, which sits a tenth of
        // the span above the bottom. These values are computed once, at first init.
        infoPanelThresholdTop = infoPanelMaxTop - fixed_height;
    }

    //    Updating
    public IEnumerator TrackPosition()
    {
        while (true)
        {
            if (ui_info_panel_window.transform.position.y >= infoPanelMaxTop)
            {
                ui_info_panel_window.transform.localPosition = new Vector3(ui_info_panel_window.transform.localPosition.x, 0, ui_info_panel_window.transform.localPosition.z);
            }
            else if (ui_info_panel_window.transform.position.y <= infoPanelThresholdTop)
            {
                UI_SetPosition();
            }

            yield return null;
        }
    }

    // Inherited by IUIProvider
    //Апдейт юай
    public void UI_DoUpdate() { }

    //Подгонка элементов юая под ширину и высоту
    public void UI_DoResizeByScreenSize()
    {

    }

    // sync apply

    // Специальные методы
    public void DoVisible_ByType(string _name, string _description, string _build_time, GameObject _ui_target_object)
    {
        ui_info_panel_name.text = _name;
        ui_info_panel_description.text = _description;
        ui_info_panel_description.enabled = false;

        // Any build-time text that contains "Complete" is blanked.
        ui_info_panel_build_time.text = _build_time.Contains("Complete") ? string.Empty : _build_time;

        ui_target_object = _ui_target_object;

        // If the window is already visible, this call only swaps the texts and the target; the
        // position is not recomputed here.
        UI_DoVisible();
    }

    public void UI_SetPosition()
    {
        // With no target, the current touch's screen position is converted to world space through
        // the UI camera.
        Vector3 position = ui_target_object != null ? ui_target_object.transform.position : CameraHandler.@get.uiCamera.ScreenToWorldPoint(CameraHandler.@get.currentTouch.pos);
        ui_info_panel_window.transform.position = position;

        // The 200-unit offset is applied in local space, after the world placement.
        ui_info_panel_window.transform.localPosition = ui_info_panel_window.transform.localPosition + new Vector3(200, 200, 0);
    }

    private void UI_DoVisible_Animation()
    {
        panel.gameObject.SetActive(true);
    }

    private void UI_DoHide_Animation()
    {
        panel.gameObject.SetActive(false);
    }

    // !! Write code ->

    public GameObject panel;
    public bool uiResizableByScreenSize;
    // ui objects
    public GameObject ui_info_panel_window;

    public UILabel ui_info_panel_name;
    public UILabel ui_info_panel_description;
    public UILabel ui_info_panel_build_time;

    // caching data
    public GameObject ui_target_object;
    // <- !! Write code
}
