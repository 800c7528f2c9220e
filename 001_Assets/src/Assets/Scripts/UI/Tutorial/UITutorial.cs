/*
 * Tracks tutorial UI state for the IUIProvider interface without drawing anything: init, show and
 * hide only flip the inited and visible flags, each guarded so a repeated call does nothing, and
 * the update and resize hooks are empty.
 */
using UnityEngine;

public class UITutorial : MonoBehaviour, IUIProvider
{
    #region Singleton
    public static UITutorial get
    {
    	get
    	{
    		return Singleton<UITutorial>.Instance;
    	}
    }
    #endregion
		
	public GameObject panel;

	public bool uiResizableByScreenSize;
    
	#region IUIProvider
	
    public bool inited { get; set; }
	
    public bool visible { get; set; }
    
    public bool resizable { get { return uiResizableByScreenSize; } set { uiResizableByScreenSize = value; } }
    
    /// <summary>
    /// Reads and writes the GameObject's name through its transform.
    /// </summary>
    public string name { get { return transform.name; } set { transform.name = value; } }

    public void UI_DoInit()
    {  
		if(!inited)
		{
            inited = true;
        }
    }
    
    public void UI_DoVisible()
    { 
		if(!visible)
		{
			visible = true;
		}
    }
    
    public void UI_DoHide()
    {
		if(visible)
		{
		    visible = false;
        }
    }
    
    public void UI_DoUpdate()
    {
    }
	
	public void UI_DoResizeByScreenSize()
	{
		// This function for resize UI by Screen size
	}
	
	#endregion
}
