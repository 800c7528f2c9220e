/*
 * Shows a barn or silo capacity gauge: it fades in, counts a number label and rotates an arrow
 * from the last shown fill toward the current one, then fades out. DoVisible_ByType drives the
 * sequence. It first aims the gauge two units below the current size; after half the visible time
 * it plays a sound and aims at the full size. After the full visible time it hides, unless more
 * items arrived, in which case the hide timer restarts. The view fields persist between showings,
 * so each show animates from whatever was last displayed.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class UIInventoryBar : MonoBehaviour, IUIProvider
{
    // Singleton
    public static UIInventoryBar @get
    {
        get { return Singleton<UIInventoryBar>.Instance; }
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
        }
    }

    //Показать юай
    public void UI_DoVisible()
    {
        if (!visible)
        {
            UI_DoVisible_Animation();
            UI_SetPosition();

            visible = true;

            UIHanlder.@get.UI_DoVisibled(this);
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
        }
    }

    //Апдейт юай
    public void UI_DoUpdate() { }

    //Подгонка элементов юая под ширину и высоту
    public void UI_DoResizeByScreenSize()
    {

    }

    // sync apply

    // Специальные методы

    public void DoVisible_ByType(string inventory_type)
    {
        // Resetting this to 3 s on every call sets both the hide delay and the 1.5 s point at
        // which the final count is shown.
        inventory_icon_visible_time = 3.0f;
        inventoryType = inventory_type;

        if (!visible)
        {
            UI_DoVisible();
            UI_Inventory_Type_Handler(inventory_type);

            StartCoroutine(UI_ProgressBar_Update());
            StartCoroutine(UI_Hide_Coroutine_Timer());
        }
        else
        {
            // When the bar is already showing, only the final-count step is scheduled, and it uses
            // the updated inventoryType. The flag tells the running hide timer to wait another
            // full period.
            StartCoroutine(UI_ProgressBar_Update());
            inventory_new_add_visible = true;
        }
    }

    public void UI_SetPosition()
    {

    }

    private void UI_DoVisible_Animation()
    {
        // Stopping the previous fade first keeps a fade-in and a fade-out from driving alpha at
        // the same time. Each fade gets a new id so that its completion callback kills only its
        // own tweens.
        GOM.KillAnimationsByID(animation_id);
        animation_id = GOM.RandomString();

        HOTween.To(ui_panel, 0.5f,
            new TweenParms().Prop("alpha", 1)
            .Id(animation_id)
            .Ease(EaseType.EaseInOutCubic)
            .OnComplete(UI_DoVisible_Animation_Complete, animation_id));
    }
    private void UI_DoVisible_Animation_Complete(TweenEvent e)
    {
        if (e.parms != null)
        {
            string id = e.parms[0].ToString();
            if (!string.IsNullOrEmpty(id))
            {
                List<IHOTweenComponent> copyInList = HOTween.GetTweensById(id, false);
                foreach (Tweener item in copyInList)
                {
                    item.Kill();
                }
            }
        }

        // The panel is set active when the fade-in ends. The fade-out counterpart deactivates it
        // after its 1.75 s fade.
        panel.gameObject.SetActive(true);
    }

    private void UI_DoHide_Animation()
    {
        GOM.KillAnimationsByID(animation_id);
        animation_id = GOM.RandomString();

        HOTween.To(ui_panel, 1.75f,
            new TweenParms().Prop("alpha", 0)
            .Id(animation_id)
            .Ease(EaseType.EaseInOutCubic)
            .OnComplete(UI_DoHide_Animation_Complete, animation_id));
    }
    private void UI_DoHide_Animation_Complete(TweenEvent e)
    {
        if (e.parms != null)
        {
            string id = e.parms[0].ToString();
            if (!string.IsNullOrEmpty(id))
            {
                List<IHOTweenComponent> copyInList = HOTween.GetTweensById(id, false);
                foreach (Tweener item in copyInList)
                {
                    item.Kill();
                }
            }
        }

        panel.gameObject.SetActive(false);
    }

    /// <summary>
    /// With finishState false, the target is two below the stored size: for example, a BarnSize of
    /// 40 first aims the gauge at 38, and the later finish call aims it at 40. A type that is
    /// neither barn nor silo leaves the targets unchanged and shows the silo sprite.
    /// </summary>
    public void UI_Inventory_Type_Handler(string inventory_type, bool finishState = false)
    {
        bool isBarn = false;
        if (inventory_type == TypesData.TYPE_INVENTORY_BARN)
        {
            isBarn = true;

			if (!finishState)
				ui_progress_bar_size = InventoryHandler.@get.BarnSize - 2;
			else
				ui_progress_bar_size = InventoryHandler.@get.BarnSize;

            ui_progress_bar_max_size = InventoryHandler.@get.BarnMaxSize;
        }
        else if (inventory_type == TypesData.TYPE_INVENTORY_SILO)
        {
			if (!finishState)
				ui_progress_bar_size = InventoryHandler.@get.SiloSize - 2;
			else
				ui_progress_bar_size = InventoryHandler.@get.SiloSize;
			
            ui_progress_bar_max_size = InventoryHandler.@get.SiloMaxSize;
        }

        ui_barn_sprite.gameObject.SetActive(isBarn);
        ui_silo_sprite.gameObject.SetActive(!isBarn);

        // Each call starts another stepping coroutine, and all of them move the same view values
        // toward the same targets.
        StartCoroutine(ProgressBar_Update_Coroutine());
    }

    private IEnumerator UI_ProgressBar_Update()
    {
        yield return new WaitForSeconds(inventory_icon_visible_time / 2.0f);

        // Random.Range with int bounds excludes the upper bound, so the clip variant is 1, 2 or 3.
        int randomAudio = Random.Range(1, 4);
        AudioHandler.@get.AudioPlay("crops_into_silo", randomAudio.ToString(), gameObject);

        UI_Inventory_Type_Handler(inventoryType, true);
    }

    private IEnumerator UI_Hide_Coroutine_Timer()
    {
        yield return new WaitForSeconds(inventory_icon_visible_time);

        // The flag is checked only when the timer ends. An arrival flagged during the wait
        // restarts the full wait and clears the flag.
        if (!inventory_new_add_visible)
        {
            UI_DoHide();
        }
        else
        {
            StartCoroutine(UI_Hide_Coroutine_Timer());
            inventory_new_add_visible = false;
        }
    }

    IEnumerator ProgressBar_Update_Coroutine()
    {
        // Runs once per frame until both shown values match their targets. Each step is 1000, 100,
        // 10 or 1, depending on whether the gap exceeds 2000, 200, 20 or 0. Example: going from 0
        // to 250 takes one step of 100, thirteen steps of 10 (reaching 230), then twenty steps of
        // 1.
        while (ui_progress_bar_view_size != ui_progress_bar_size || ui_progress_bar_view_max_size != ui_progress_bar_max_size)
        {
            int difference = ui_progress_bar_view_size - ui_progress_bar_size;
            if (difference > 2000)
            {
                ui_progress_bar_view_size -= 1000;
            }
            else if (difference > 200)
            {
                ui_progress_bar_view_size -= 100;
            }
            else if (difference > 20)
            {
                ui_progress_bar_view_size -= 10;
            }
            else if (difference > 0)
            {
                ui_progress_bar_view_size -= 1;
            }
            else if (difference < -2000)
            {
                ui_progress_bar_view_size += 1000;
            }
            else if (difference < -200)
            {
                ui_progress_bar_view_size += 100;
            }
            else if (difference < -20)
            {
                ui_progress_bar_view_size += 10;
            }
            else if (difference < 0)
            {
                ui_progress_bar_view_size += 1;
            }

            int difference2 = ui_progress_bar_view_max_size - ui_progress_bar_max_size;
            if (difference2 > 2000)
            {
                ui_progress_bar_view_max_size -= 1000;
            }
            else if (difference2 > 200)
            {
                ui_progress_bar_view_max_size -= 100;
            }
            else if (difference2 > 20)
            {
                ui_progress_bar_view_max_size -= 10;
            }
            else if (difference2 > 0)
            {
                ui_progress_bar_view_max_size -= 1;
            }
            else if (difference2 < -2000)
            {
                ui_progress_bar_view_max_size += 1000;
            }
            else if (difference2 < -200)
            {
                ui_progress_bar_view_max_size += 100;
            }
            else if (difference2 < -20)
            {
                ui_progress_bar_view_max_size += 10;
            }
            else if (difference2 < 0)
            {
                ui_progress_bar_view_max_size += 1;
            }

            ui_progress_bar_count_label.text = ui_progress_bar_view_size + " / " + ui_progress_bar_view_max_size;

            // per is -0.3 times the fill percentage, so the arrow sits at 15° when empty, 0° at
            // half and -15° when full.
            float per = (-0.3f) * (ui_progress_bar_view_size / (ui_progress_bar_view_max_size / 100.0f));
            ui_progress_bar_arrow_parent.transform.localRotation = Quaternion.Euler(0, 0, 15.0f + per);

            // Yielding a plain value waits one frame before the next step.
            yield return true;
        }
    }

    // !! Write code ->

    public GameObject panel;
    public bool uiResizableByScreenSize;
    // ui objects
    public string inventoryType;

    public UIPanel ui_panel;

    public UI2DSprite ui_barn_sprite;
    public UI2DSprite ui_silo_sprite;

    /// <summary>
    /// Id of the current fade tween, used to kill that tween before the next fade starts.
    /// </summary>
    public string animation_id;

    public float inventory_icon_visible_time;
    /// <summary>
    /// Set when items arrive while the bar is visible; UI_Hide_Coroutine_Timer reads and clears it.
    /// </summary>
    public bool inventory_new_add_visible;

    public UILabel ui_progress_bar_count_label;
    public GameObject ui_progress_bar_arrow_parent;

    /// <summary>
    /// Target count the gauge moves toward. The view fields below hold the values currently
    /// displayed.
    /// </summary>
    public int ui_progress_bar_size;
    public int ui_progress_bar_max_size;

    public int ui_progress_bar_view_size;
    public int ui_progress_bar_view_max_size;

    // <- !! Write code
}
