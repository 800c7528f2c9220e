/*
 * Handles touch on one store item's sprite. A press shrinks the sprite and, after 0.25 s, shows an
 * info panel if the finger is still down and has not moved. On release the gesture counts as a
 * vertical scroll or a tap. A horizontal drag stops the blink, creates the building at the touch
 * point and hides the store. Locked items ignore presses and drags, HasBeenSeen toggles the
 * star-box marker, and CanInstantiate gates animals on their required building being on the map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class UIStoreItem : MonoBehaviour
{
  public BuildingData building_data;
  public GameObject item_object;

  public Vector3 size;
  public Vector3 size_source;
  public Vector3 size_target;

  public Vector3 touch_pos_start;
  public Vector3 touch_pos_end;

  public bool drag_started;

  public UIStorePanel ui_store_panel;
  public string tabName;
  public bool uiStoreItemLock;
  public bool uiStoreItemInstanced;
  private bool pressed;
  public GameObject uiStoreItemArrowObject;
  private bool hasBeenSeen = true; // Bij opstart van het spel niet knipperen
  public GameObject starBoxes;

  public void UI_DoInit()
  {
    starBoxes = GOM.FindChild(item_object, "store_item_star_boxes");
    HasBeenSeen = true; // Bij UI_DoInit hoef je niet te knipperen
  }

  public bool HasBeenSeen { get { return hasBeenSeen; } 
                           // The setter touches starBoxes, which UI_DoInit assigns, so UI_DoInit
                           // must run before HasBeenSeen is set.
                           set { hasBeenSeen = value; starBoxes.SetActive(!value); } }

  //------------------------------------------
  public void OnPress(bool pressed)
  {
    this.pressed = pressed;
    if (pressed)
    {
      touch_pos_start = CameraHandler.get.currentTouch.pos;
      Pressed();

      // The first press on an unseen item clears its marker and tells the store which tab it
      // belongs to.
      if (!HasBeenSeen)
      {
        HasBeenSeen = true;
        UIStore.get.ObjectHasBeenSeen(tabName);
      }
    }
    else
    {
      touch_pos_end = CameraHandler.get.currentTouch.pos;

      // A release more than 10 units above or below the press point counts as a scroll, which
      // hides the panel and restores the scale. Anything smaller counts as a tap.
      if (is_dragged_y)
      {
        Dragged();
      }
      else
      {
        Unpressed();
      }
    }
  }

  //------------------------------------------
  private void Pressed()
  {
    if (uiStoreItemLock)
    {
      return;
    }

    UI_Button_Pressed_Animation();

    StartCoroutine(ShowInfoPanel());
  }

  //------------------------------------------
  private IEnumerator ShowInfoPanel()
  {
    yield return new WaitForSeconds(0.25f);

    // pressed is checked again after the delay, so releasing within 0.25 s cancels the panel.
    if (!is_dragged_y && pressed && !is_dragged_x)
    {
      string item_name = building_data.Name;
      string item_description = building_data.Description;
      string item_build_time = TimeActionHandler.get.TimeToString(building_data.TimeAction.DurationInSeconds);
      item_build_time = TimeActionHandler.get.GetTimeText(building_data.Type, null) + item_build_time;

      UIInfoPanel.get.DoVisible_ByType(
        item_name,
        item_description,
        item_build_time,
        item_object != null ? item_object : transform.gameObject);
    }

    yield return null;
  }

  //------------------------------------------
  private void Unpressed()
  {
    UI_Select();

    UIInfoPanel.get.UI_DoHide();

    UI_Button_Unpressed_Animation();
  }

  //------------------------------------------
  private void Dragged()
  {
    UIInfoPanel.get.UI_DoHide();
    UI_Button_Unpressed_Animation();
  }

  //------------------------------------------
  private void UI_Select()
  {
  }

  //------------------------------------------
  private void UI_Button_Pressed_Animation()
  {
    HOTween.To(
      transform,
      0.25f,
      new TweenParms().Prop
      ("localScale", size_target));
  }

  //------------------------------------------
  private void UI_Button_Unpressed_Animation()
  {
    HOTween.To(
      transform,
      0.25f,
      new TweenParms().Prop
      ("localScale", size_source));
  }
  //------------------------------------------
  public bool is_dragged_x
  {
    get
    {
      bool result = false;

      // A horizontal drag needs more than 100 units of x movement and more x than y movement. For
      // example, dx 120 with dy 50 is true, while dx 120 with dy 130 is false.
      if ((touch_pos_end.x > touch_pos_start.x + 100) ||
          (touch_pos_end.x < touch_pos_start.x - 100))
      {
        if (Mathf.Abs(touch_pos_end.x - touch_pos_start.x) > Mathf.Abs(touch_pos_end.y - touch_pos_start.y))
        {
          result = true;
        }
      }

      return result;
    }
  }

  //------------------------------------------
  public bool is_dragged_y
  {
    get
    {
      bool result = false;

      // The 10-unit vertical threshold is far smaller than the horizontal one, so a 12-unit
      // vertical move already counts as a vertical drag.
      if (touch_pos_end.y > touch_pos_start.y + 10 ||
          touch_pos_end.y < touch_pos_start.y - 10)
      {
        result = true;
      }

      return result;
    }
  }

  //------------------------------------------
  public void OnDragStart()
  {
    drag_started = false;
  }

  //------------------------------------------
  public void OnDrag(Vector2 delta)
  {
    if (!drag_started && !uiStoreItemLock)
    {
      // Each drag event updates the end point. A vertical move hides the panel, and a horizontal
      // move spawns the building.
      touch_pos_end = CameraHandler.get.currentTouch.pos;

      if (is_dragged_y)
      {
        UIInfoPanel.get.UI_DoHide();
      }

      if (is_dragged_x)
      {
        Dragged();
        UIStore.get.data.UI_AnimationBlinkStop();
        UI_DoInstantiateObject();
      }
    }
  }

  //------------------------------------------
  public void OnDragEnd()
  {
  }

  public void UI_DoInstantiateObject()
  {
    OnDragEnd();

    GameObject building = BuildingHandler.get.data.CreateNewBuildingByData(building_data.ID);

    // The touch's screen position is converted to world space, and the new building is placed at
    // that point after GOM.ZeroY.
    Vector3 p = CameraHandler.get.mainCamera.ScreenToWorldPoint(CameraHandler.get.moveTouchPosition);
    building.transform.localPosition = GOM.ZeroY(p);

    // Hands the new building to the camera handler as the touched object, so the ongoing drag
    // moves it.
    CameraHandler.get.onDraggedFromObject = true;
    CameraHandler.get.SetCurrentTouchObject(building);

    UIStore.get.UI_DoHide();
  }

  public bool CanInstantiate()
  {
    bool result = true;

    var retailInHand = BuildingHandler.get.data.GetBuildingDataByID(building_data.ID);

    // deze checken is nu niet altijd zinnig, want requiredBuilding is in bijna alle retailtype een lijst met alle paddocks
    if (retailInHand.Type == TypesData.TYPE_ANIMAL)
    {
      var list = retailInHand.RequireBuildingID;

      // Each pass checks RequireBuildingID[0], so the result depends only on whether that first
      // building is on the map. An empty list, or any non-animal type, gives true.
      foreach (var requireBuildingID in list)
      {
        BuildingType parentObjectOnmap = 
          BuildingHandler.get.data.Building_OnMap_Get_By_ID(retailInHand.RequireBuildingID[0]);
        result = result && parentObjectOnmap != null;
      }
    }

    return result;
  }
}
