/*
 * Marks a paper page and collects its entries. GetAllItems gathers the children of the page's item
 * holder, and UINewspaper uses them to darken visited entries.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;

public class UINewspaperPaper : MonoBehaviour
{
    public Vector3 size;
    public bool locked;

    public List<GameObject> childItems = new List<GameObject>();

    public List<GameObject> GetAllItems()
    {
        var itemsObject = GOM.FindChild(this.gameObject, "paper_item_sell_items_parent");
        // Each call appends to childItems and returns that same list.
        foreach (Transform item in itemsObject.transform)
        {
            childItems.Add(item.gameObject);
        }
        return childItems;
    }

    public void UI_DoInit()
    {

    }

    public Vector3 GetWorldPosition
    {
        set
        {
            transform.position = value;
        }
        get { return transform.position; }
    }

    public Vector3 GetLocalPosition
    {
        set
        {
            transform.localPosition = value;
        }
        get { return transform.localPosition; }
    }
}
