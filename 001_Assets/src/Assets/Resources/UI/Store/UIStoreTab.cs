/*
 * Holds the objects and sprites for one store tab and shows a count on the tab's
 * "store_window_count" child.
 */
using UnityEngine;

public class UIStoreTab
{
	public UI2DSprite ButtonPressedSprite;

	public string StoreType;

	public GameObject ItemsParent;

	public GameObject ItemsDragPanel;

	public GameObject ItemTabObject;

	public UI2DSprite ItemTabIconSprite;

	public int Iteration = 0;

	public Sprite ItemIconActive;

	public Sprite ItemIconInactive;

	private GameObject panelStarBoxes;

	private UILabel panelStarBoxLabel;

	/// <summary>
	/// The child is looked up by name once, on first access, then cached.
	/// </summary>
	public GameObject PanelStarBox
	{
		get
		{
			if(panelStarBoxes == null)
			{
				panelStarBoxes = GOM.FindChild(ItemTabObject, "store_window_count");
			}
			return panelStarBoxes;
		}
	}

	/// <summary>
	/// The UILabel is fetched on first call and reused, so the child must already exist.
	/// </summary>
	public void SetNumberStarBox(int count)
	{
		if(panelStarBoxLabel == null)
			panelStarBoxLabel = PanelStarBox.GetComponent<UILabel>();

		panelStarBoxLabel.text = count.ToString();	
	}

}
