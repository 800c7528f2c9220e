/*
 * Scrolls a child container vertically under drag input, with damped movement past its limits, a
 * spring back to the crossed limit and a gliding slowdown after release. Drag events, from this
 * panel or passed on by items, run UI_Move_Start, then UI_Move for each step, then UI_Move_End.
 * Each step moves the container through UI_Move_Delta, which also sets the out-of-border flags
 * that UI_Move_End reads. touchAnimationID ties the running tween to these calls so a new touch or
 * a border hit can stop it.
 */
using Holoville.HOTween;
using UnityEngine;
using UnityEngine.UI;

public class UIAchievementsPanel : MonoBehaviour
{
        public Vector3 size;
        public bool locked;

        public GameObject ui_panel_dragged;

        public Vector3 touchPos;
        public Vector3 touchPosition;
        public Vector3 touchDelta;
        public Vector3 touchLastPosition;

        public string touchAnimationID;

        public bool touchDragEnd;

        public bool outOfBorderTop;
        public bool outOfBorderBottom;

        public float borderMin;
        public float borderMax;

        public void UI_DoInit()
        {

        }

// events

        public void OnDragStart()
        {
                UI_Move_Start();
        }
        
        public void OnDrag(Vector2 delta)
        {
                UI_Move((Vector3)delta);
        }
        
        public void OnDragEnd()
        {
                UI_Move_End();
        }

// getters, setters

        public Vector3 GetWorldPosition {
                get {
                        return transform.position;
                } set {
                        transform.position = value;
                }
        }

        public Vector3 GetLocalPosition {
                get {
                        return transform.localPosition;
                } set {
                        transform.localPosition = value;
                }
        }

// move

        public void UI_Move_Start()
        {
                // Stops any glide or spring-back still running so the finger takes over at once.
                GOM.KillAnimationsByID(touchAnimationID);

                touchDragEnd = false;
                touchPosition = touchPos = CameraHandler.get.uiCamera.ScreenToWorldPoint((Vector3)CameraHandler.get.currentTouch.pos);
        }

        public void UI_Move(Vector3 delta)
        {
                // The passed vector goes through the UI camera, and its change from the previous
                // stored point becomes this step's movement.
                touchPos = CameraHandler.get.uiCamera.ScreenToWorldPoint(delta);

                touchLastPosition = touchPos;
                touchDelta = touchLastPosition - touchPosition;
                touchPosition = touchLastPosition;

                UI_Move_Delta();
        }

        public void UI_Move_Delta()
        {
                // Past either limit only 35 percent of the movement is applied, so the list drags
                // with resistance.
                if (outOfBorderTop == true) {
                        touchDelta *= 0.35f;
                } else if (outOfBorderBottom == true) {
                        touchDelta *= 0.35f;
                }

                ui_panel_dragged.transform.position += touchDelta;
                ui_panel_dragged.transform.position = new Vector3(ui_panel_dragged.transform.position.x, ui_panel_dragged.transform.position.y, ui_panel_dragged.transform.position.z);

                float local_pos_minus_y = 0;

                float items_count = ui_panel_dragged.transform.childCount;

                local_pos_minus_y = ui_panel_dragged.transform.localPosition.y;
                // x and z are reset to zero so the container moves only along y.
                ui_panel_dragged.transform.localPosition = new Vector3(0, local_pos_minus_y, 0);
                
                borderMin = 0;
                // Each child is counted as 350 units tall with 950 units visible; e.g. 5 children
                // give 5*350-950 = 800.
                borderMax = (items_count * 350) - 950;
                
                if (ui_panel_dragged.transform.localPosition.y < borderMin) {
                        outOfBorderTop = true;
                        outOfBorderBottom = false;

                        // During the glide after release, crossing a limit ends the glide and
                        // starts the spring-back at once.
                        if (touchDragEnd == true) {
                                GOM.KillAnimationsByID(touchAnimationID);
                                UI_Move_End();
                        }
                } else if (ui_panel_dragged.transform.localPosition.y > borderMax) {
                        outOfBorderTop = false;
                        outOfBorderBottom = true;

                        if (touchDragEnd == true) {
                                GOM.KillAnimationsByID(touchAnimationID);
                                UI_Move_End();
                        }
                } else {
                        outOfBorderTop = false;
                        outOfBorderBottom = false;
                }


        }

        public void UI_Move_End()
        {
                touchAnimationID = GOM.RandomString();
                touchDragEnd = true;

                // Out of bounds, the container eases back to the crossed limit in 0.25 seconds.
                if (outOfBorderTop == true) {
                        Vector3 pos = ui_panel_dragged.transform.localPosition;
                        HOTween.To(ui_panel_dragged.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(pos.x, borderMin, pos.z)).Id(touchAnimationID).OnComplete(GOM.DestroyAnimatedById, touchAnimationID));
                } else if (outOfBorderBottom == true) {
                        Vector3 pos = ui_panel_dragged.transform.localPosition;
                        HOTween.To(ui_panel_dragged.transform, 0.25f, new TweenParms().Prop("localPosition", new Vector3(pos.x, borderMax, pos.z)).Id(touchAnimationID).OnComplete(GOM.DestroyAnimatedById, touchAnimationID));
                } else {
                        // Otherwise touchDelta eases to zero over |touchDelta.y| seconds while
                        // UI_Move_Delta runs on each update, so the list keeps drifting and slows;
                        // e.g. a last step of 0.4 on y glides for 0.4 seconds.
                        HOTween.To(this, Mathf.Abs(touchDelta.y), new TweenParms().Prop("touchDelta", Vector3.zero).Id(touchAnimationID).OnComplete(GOM.DestroyAnimatedById, touchAnimationID).OnUpdate(UI_Move_Delta));
                }
        }
}
