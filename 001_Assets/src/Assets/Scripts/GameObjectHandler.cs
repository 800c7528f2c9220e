/*
 * Holds references to scene roots and names of child objects, plus one delayed-destroy helper,
 * reached through Singleton<GameObjectHandler>.Instance. Nothing here assigns the GameObject
 * fields; as public fields of a MonoBehaviour they are serialized, so they can be set in the
 * inspector and are otherwise null. The string fields start with the defaults written here, but
 * values serialized on a scene or prefab instance take their place. The only behavior is
 * DestroyAfterTime, which starts a coroutine on this component that waits and then destroys the
 * target.
 */
using System.Collections;
using UnityEngine;

public class GameObjectHandler : MonoBehaviour
{
    public static GameObjectHandler get
    {
        get { return Singleton<GameObjectHandler>.Instance; }
    }

    /// <summary>
    /// Scene root objects; each reads null until something assigns it.
    /// </summary>
    public GameObject mapRoot;
    public GameObject uiRoot;

    public GameObject buildingsRootField;
    public GameObject buildingsRootBuilding;
    public GameObject buildingsRootProductionBuilding;
    public GameObject buildingsRootProductionTree;
    public GameObject buildingsRootAnimalPaddock;
    public GameObject buildingsRootDecor;
    public GameObject buildingsRootDecorTiled;
    public GameObject buildingsRootStaticBuilding;
    public GameObject buildingsRootObstacle;
    public GameObject buildingsRootNewTerritory;

    public GameObject characterObjectsParent;
    public GameObject characterCourierObjectsParent;

    public GameObject uiAnimationRoot;
    public GameObject uiGoldSpriteObject;
    public GameObject uiRubySpriteObject;
    public GameObject uiXpSpriteObject;

    public GameObject VFXObjectParent;

    public GameObject UIRootObject;
    public GameObject animationWorldItemsRoot;

    /// <summary>
    /// Names of child objects inside building prefabs, kept as strings so they can be edited
    /// without code changes.
    /// </summary>
    public string buildingObjectParent = "ObjectRoot";
    public string buildingObjectInventoryParent = "InventoryRoot";
    public string buildingObjectChildsParent = "BuildingChilds";

    public string buildingObjectAnimalRear = "paddock_back";
    public string buildingObjectAnimalFront = "paddock_front";

    public string uiDarkBackgroundPanelName = "UI_dark_background_panel";
    public string uiDarkBackgroundName = "UI_dark_background";
    public string uiDarkBackgroundSpriteName = "ui_dark_background";

    /// <summary>
    /// These store item names default to empty strings rather than null.
    /// </summary>
    public string uiStoreItemPrefabName = string.Empty;
    public string uiStoreItemArrowObject = string.Empty;
    public string uiStoreItemNameObject = string.Empty;
    public string uiStoreItemGoldObject = string.Empty;
    public string uiStoreItemRubyObject = string.Empty;
    public string uiStoreItemCountObject = string.Empty;
    public string uiStoreItemDescriptionObject = string.Empty;

    public string uiFriendsItemName = "ui_friends_item_prefab";
    public string uiFriendsItemWindowSpriteObjectName = "ui_friends_window_sprite";
    public string uiFriendsItemAvatarSpriteObjectName = "ui_friends_avatar_sprite";
    public string uiFriendsItemXpLabelObjectName = "ui_friends_xp_label";
    public string uiFriendsItemUserNameLabelObjectName = "ui_friends_user_name_label";

    /// <summary>
    /// Four tree state names that follow the numbered pattern "state_1" to "state_4".
    /// </summary>
    public string buildingProductionTreeState_One = "state_1";
    public string buildingProductionTreeState_Two = "state_2";
    public string buildingProductionTreeState_Three = "state_3";
    public string buildingProductionTreeState_Four = "state_4";

    /// <summary>
    /// The coroutine runs on this handler, so deactivating or destroying the handler's GameObject
    /// before the time passes leaves the target alive.
    /// </summary>
    public void DestroyAfterTime(GameObject targetObject, float time)
    {
        StartCoroutine(DestroyAfterTimeCoroutine(targetObject, time));
    }

    private IEnumerator DestroyAfterTimeCoroutine(GameObject targetObject, float time)
    {
        // WaitForSeconds uses scaled time, so changing Time.timeScale stretches or shortens the
        // delay.
        yield return new WaitForSeconds(time);
        Destroy(targetObject);
    }
}
