/*
 * Scales an achievement entry up while a touch is held and back down on release, and tells a tap
 * apart from a drag by whether the touch moved more than 5 units on either axis. Press and release
 * arrive through OnPress. Drag events are passed on to the owning UIAchievementsPanel so the whole
 * list scrolls. During a drag, the first step past the threshold shrinks the entry back once, and
 * drag_started guards against repeating it.
 */
using Holoville.HOTween;
using UnityEngine;

public class UIAchievementsItem : MonoBehaviour
{
        public AchievementData achievement_data;
        public GameObject item_object;
        public Vector3 size;
        public Vector3 size_source;
        public Vector3 size_target;

        public Vector3 touch_pos_start;
        public Vector3 touch_pos_end;

        public bool drag_started;

        public UIAchievementsPanel ui_panel;

        /// <summary>
        /// On release the end position is read from the same current touch, so is_dragged compares
        /// the start and end points of this one press.
        /// </summary>
        public void OnPress(bool pressed)
        {
                if (pressed == true) {
                        touch_pos_start = (Vector3)CameraHandler.get.currentTouch.pos;
                        Pressed();
                } else {
                        touch_pos_end = (Vector3)CameraHandler.get.currentTouch.pos;

                        if (is_dragged == true) {
                                Dragged();
                        } else {
                                Unpressed();
                        }
                }
        }

        private void Pressed()
        {
                UI_Button_Pressed_Animation();
        }

        private void Unpressed()
        {
                UI_Select();
                UI_Button_Unpressed_Animation();
        }

        private void Dragged()
        {
                UI_Button_Unpressed_Animation();
        }

        private void UI_Select()
        {

        }

        private void UI_Button_Pressed_Animation()
        {
                HOTween.To(transform, 0.25f, new TweenParms().Prop("localScale", size_target));
        }

        private void UI_Button_Unpressed_Animation()
        {
                HOTween.To(transform, 0.25f, new TweenParms().Prop("localScale", size_source));
        }

        /// <summary>
        /// True when either axis moved strictly more than 5 units; e.g. a start of (100,200) and an
        /// end of (104,206) give a y change of 6, so the touch counts as a drag.
        /// </summary>
        public bool is_dragged {
                get {
                        bool outcome = false;

                        if (touch_pos_end.x > touch_pos_start.x + 5 ||
                                touch_pos_end.x < touch_pos_start.x - 5 ||
                                touch_pos_end.y > touch_pos_start.y + 5 ||
                                touch_pos_end.y < touch_pos_start.y - 5) {
                                outcome = true;
                        }

                        return outcome;
                }
        }

        public void OnDragStart()
        {
                drag_started = false;
                ui_panel.UI_Move_Start();
        }

        public void OnDrag(Vector2 delta)
        {
                // Only the first step that crosses the threshold shrinks the entry; later steps
                // skip the check.
                if (drag_started == false) {
                        touch_pos_end = (Vector3)CameraHandler.get.currentTouch.pos;

                        if (is_dragged == true) {
                                drag_started = true;
                                Dragged();
                        }
                }

                ui_panel.UI_Move((Vector3)delta);
        }

        public void OnDragEnd()
        {
                ui_panel.UI_Move_End();
        }
}
