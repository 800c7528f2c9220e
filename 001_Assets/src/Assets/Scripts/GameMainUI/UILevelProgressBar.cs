/*
 * Unity component that implements IUIProvider for a level progress bar panel, tracking init and
 * visibility flags and reporting show and hide changes to UIHanlder.get. Show and hide notify the
 * handler only when the visibility flag actually changes. Resizing scales the panel through
 * ResolutionManager when uiResizableByScreenSize is set.
 */
using UnityEngine;


public class UILevelProgressBar : MonoBehaviour,IUIProvider
    {
        public GameObject panel;

        public bool inited { get; set; }
        public bool visible { get; set; }
        /// <summary>
        /// Backed by the uiResizableByScreenSize field, so setting either one changes both.
        /// </summary>
        public bool resizable { get { return uiResizableByScreenSize; } set { uiResizableByScreenSize = value; } }
        public string name { get { return transform.name; } set { transform.name = value; } }
        
        public UI2DSprite levelProgressBarWindow;
        
        /// <summary>
        /// doinit.
        /// </summary>
        public void UI_DoInit()
        {
            if (!this.inited){
                this.inited = true;
            }
            
        }
        /// <summary>
        /// dovisible.
        /// </summary>
        public void UI_DoVisible()
        {
          	if (!visible){
                this.visible = true;
                // The flag is set before notifying, so the handler already sees visible as true.
                UIHanlder.get.UI_DoVisibled(this);
                }
        }
        /// <summary>
        /// dohide.
        /// </summary>
        public void UI_DoHide()
        {
            if (visible)
            {
                this.visible = false;
                UIHanlder.get.UI_Hided(this);
            }
        }
        /// <summary>
        /// doupdate.
        /// </summary>
        public void UI_DoUpdate()
        {

        }
        public bool uiResizableByScreenSize=false;
        public void UI_DoResizeByScreenSize()
        {
            if (!uiResizableByScreenSize) return;
            UI_DoInit();
            // Scales are derived from the panel's current localScale, so the result builds on any
            // earlier resize.
            var localScale = panel.transform.localScale;
            float xScale = ResolutionManager.DPIByValueFloat(localScale.x);
            float yScale = ResolutionManager.DPIByValueFloat(localScale.y);
            // Z scale is always reset to 1.
            panel.transform.localScale = new Vector3(xScale, yScale, 1f);
            uiResizableByScreenSize = true;
        }
    }
