/*
 * Builds the store once per scene. Do_Load allocates the item dictionary and tab list, creates the
 * tabs before the items that depend on them, and registers the store with the UI handler. Do_Clear
 * only resets the flag, so the next Do_Load rebuilds everything.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIStoreInit : MonoBehaviour
{
  private bool inited;

  #region Load, save and clear
  public void Do_Load()
  {
    if (!inited)
    {
      UIStore.get.UIStoreItemsData = new Dictionary<string, UIStoreType>();
      UIStore.get.UIStoreTabsData = new List<UIStoreTab>();

      UIStore.get.data.UIStore_Create();
      UIStore.get.data.UI_Items_Create();

      UIHanlder.get.UI_Add(UIStore.get);

      inited = true;
    }
  }

  //------------------------------------------
  public void Do_Save()
  {

  }

  //------------------------------------------
  public void Do_Clear()
  {
    if (inited)
    {
      // Anything that has to be reset upon start of a new scene

      inited = false;
    }
  }
  #endregion
}
