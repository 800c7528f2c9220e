/*
 * Gathers helpers for building and placing scene objects, most of them static. Prefabs are fetched
 * by name from ObjectPoolHandler, instantiated, parented, then positioned and scaled in world or
 * local space. Other groups turn cell and serializable vectors into Unity vectors, pick random
 * items or outcomes, walk or search the transform hierarchy, broadcast SendMessage calls, and stop
 * HOTween tweens by id. Several of the tween helpers are event callbacks whose first event
 * parameter is that id. The only shared state is materialMap, filled lazily on the first
 * MaterialBySpriteName call; WaitForSecond and CheckVectorX are instance members, and
 * WaitForSecond needs a live, active component because it starts a coroutine on it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GOM : MonoBehaviour
{
    public static int nullInt = -1234567;
    #region Materials

    /// <summary>
    /// Maps an atlas texture name, optionally suffixed, to the Resources path of its material; it
    /// stays null until MaterialBySpriteName first calls InitMap.
    /// </summary>
    private static Dictionary<string, string> materialMap;

    #endregion




    /// <summary>
    /// Spawns a pooled prefab by name and hands it back through the ref argument, placed at a world
    /// position under the parent. If the pool has no such prefab, the ref variable is left as it
    /// was, so callers cannot rely on it being reset. The parent is assigned before the position,
    /// so the final world position is exactly instantiatedPosition whatever the parent's transform,
    /// while the scale is local to the parent. instantiatedParent must be non-null.
    /// </summary>
    public static void InstantiatePoolObject(ref GameObject instantiatedGameObject, GameObject instantiatedParent,
        Vector3 instantiatedPosition, Vector3 instantiatedScale, string instantiatedName)
    {
        GameObject prefab = ObjectPoolHandler.@get.GetPrefab(instantiatedName);

        if (prefab == null)
            return;

        instantiatedGameObject = GameObject.Instantiate(prefab) as GameObject;

        if (instantiatedGameObject == null)
            return;

        instantiatedGameObject.transform.parent = instantiatedParent.transform;
        instantiatedGameObject.transform.position = instantiatedPosition;
        instantiatedGameObject.transform.localScale = instantiatedScale;
    }


    /// <summary>
    /// Performs the same spawn as InstantiatePoolObject, but instantiatedGameObject is passed by
    /// value, so the caller never sees the new object through it. The object is reachable only
    /// through the returned component's gameObject. Returns null when the prefab is missing or
    /// instantiation yields nothing.
    /// </summary>
    public static ViewTool InstantiatePoolObjectWithViewTool(GameObject instantiatedGameObject,
        GameObject instantiatedParent, Vector3 instantiatedPosition, Vector3 instantiatedScale, string instantiatedName)
    {
        GameObject prefab = ObjectPoolHandler.@get.GetPrefab(instantiatedName);

        if (prefab == null)
            return null;

        instantiatedGameObject = GameObject.Instantiate(prefab) as GameObject;

        if (instantiatedGameObject == null)
            return null;

        instantiatedGameObject.transform.parent = instantiatedParent.transform;
        instantiatedGameObject.transform.position = instantiatedPosition;
        instantiatedGameObject.transform.localScale = instantiatedScale;

        return instantiatedGameObject.AddComponent<ViewTool>();
    }

    /// <summary>
    /// Returns the spawned object placed in world space, or null when the pool lacks the prefab.
    /// When the instance itself comes back null, a fresh empty GameObject at the scene root is
    /// returned instead, so a non-null result does not prove the prefab was used.
    /// </summary>
    public static GameObject InstantiatePoolObjectWorld(GameObject instantiatedParent,
       Vector3 instantiatedPosition, Vector3 instantiatedScale, string instantiatedName)
    {
        GameObject prefab = ObjectPoolHandler.@get.GetPrefab(instantiatedName);

        if (prefab == null)
            return null;

        var GO = GameObject.Instantiate(prefab) as GameObject;

        if (GO == null)
            return new GameObject();

        GO.transform.parent = instantiatedParent.transform;
        GO.transform.position = instantiatedPosition;
        GO.transform.localScale = instantiatedScale;

        return GO;
    }
    /// <summary>
    /// Works like InstantiatePoolObject, but the position is applied as localPosition after
    /// parenting, so it is an offset in the parent's space. With the parent at (5,0,0) and unit
    /// scale, (1,2,0) ends at world (6,2,0).
    /// </summary>
    public static void InstantiatePoolObjectLocal(ref GameObject instantiatedGameObject, GameObject instantiatedParent,
        Vector3 instantiatedPosition, Vector3 instantiatedScale, string instantiatedName)
    {
        GameObject prefab = ObjectPoolHandler.@get.GetPrefab(instantiatedName);

        if (prefab == null)
            return;

        instantiatedGameObject = GameObject.Instantiate(prefab) as GameObject;

        if (instantiatedGameObject == null)
            return;

        instantiatedGameObject.transform.parent = instantiatedParent.transform;
        instantiatedGameObject.transform.localPosition = instantiatedPosition;
        instantiatedGameObject.transform.localScale = instantiatedScale;
    }

    /// <summary>
    /// Returning variant of the local placement: null when the prefab is missing, and an empty
    /// root-level GameObject when the instance is null.
    /// </summary>
    public static GameObject InstantiatePoolObjectLocal(GameObject instantiatedParent,
         Vector3 instantiatedPosition, Vector3 instantiatedScale, string instantiatedName)
    {
        GameObject prefab = ObjectPoolHandler.@get.GetPrefab(instantiatedName);

        if (prefab == null)
            return null;

        var GO = GameObject.Instantiate(prefab) as GameObject;

        if (GO == null)
            return new GameObject();

        GO.transform.parent = instantiatedParent.transform;
        GO.transform.localPosition = instantiatedPosition;
        GO.transform.localScale = instantiatedScale;

        return GO;
    }

    /// <summary>
    /// Builds an empty named object rather than a pooled one and places it at a position relative
    /// to the parent.
    /// </summary>
    public static GameObject CreateObjectLocal(GameObject instantiatedParent, Vector3 instantiatedPosition,
        Vector3 instantiatedScale, string instantiatedName)
    {
        GameObject prefab = new GameObject();

        if (prefab == null)
            return new GameObject();

        prefab.name = instantiatedName;

        prefab.transform.parent = instantiatedParent.transform;
        prefab.transform.localPosition = instantiatedPosition;
        prefab.transform.localScale = instantiatedScale;

        return prefab;
    }

    /// <summary>
    /// Places an empty named object under the parent at a world position; the parent is set first,
    /// so the position is not reinterpreted by the reparenting.
    /// </summary>
    public static GameObject CreateObjectWorld(GameObject instantiatedParent, Vector3 instantiatedPosition,
        Vector3 instantiatedScale, string instantiatedName)
    {
        GameObject prefab = new GameObject();

        if (prefab == null)
            return new GameObject();

        prefab.name = instantiatedName;

        prefab.transform.parent = instantiatedParent.transform;
        prefab.transform.position = instantiatedPosition;
        prefab.transform.localScale = instantiatedScale;

        return prefab;
    }

    /// <summary>
    /// Instantiates a prefab passed in directly, bypassing the pool, and places it locally under
    /// the parent.
    /// </summary>
    public static GameObject InstantiateObjectLocal(GameObject instantiatedPrefab, GameObject instantiatedParent, Vector3 instantiatedPosition,
        Vector3 instantiatedScale, string instantiatedName)
    {
        var GO = GameObject.Instantiate(instantiatedPrefab) as GameObject;

        if (GO == null)
            return new GameObject();

        GO.transform.parent = instantiatedParent.transform;
        GO.transform.localPosition = instantiatedPosition;
        GO.transform.localScale = instantiatedScale;

        return GO;
    }

    /// <summary>
    /// Returns null rather than throwing when no child matches, so callers must check the result.
    /// </summary>
    public static GameObject FindChild(GameObject objectParent, string objectName)
    {
        Transform transform = objectParent.transform.FindChild(objectName);

        if (transform != null)
            return transform.gameObject;

        return null;
    }

    /// <summary>
    /// A null argument is ignored; Unity defers the actual destruction to the end of the current
    /// frame, so the object is still present for the rest of this frame.
    /// </summary>
    public static void DestroyObject(GameObject targetobject)
    {
        if (targetobject != null)
        {
            UnityEngine.Object.Destroy(targetobject);
        }
    }

    /// <summary>
    /// Copies each cell's x and y into a Vector2 in list order; an empty list yields an empty
    /// array.
    /// </summary>
    public static Vector2[] CellToVector(List<CellVector> cellVectorList)
    {
        Vector2[] vectorList = new Vector2[cellVectorList.Count];

        for (int i = 0; i < cellVectorList.Count; i++)
        {
            vectorList[i] = new Vector2(cellVectorList[i].x, cellVectorList[i].y);
        }

        return vectorList;
    }

    /// <summary>
    /// Keeps x and y only; any z in the source is dropped.
    /// </summary>
    public static Vector2[] SerializableVectorToVector(List<SerializableVector> cellVectorList)
    {
        Vector2[] vectorList = new Vector2[cellVectorList.Count];

        for (int i = 0; i < cellVectorList.Count; i++)
        {
            vectorList[i] = new Vector2(cellVectorList[i].x, cellVectorList[i].y);
        }

        return vectorList;
    }

    /// <summary>
    /// Single-value conversion carrying all three components.
    /// </summary>
    public static Vector3 SerializableVectorToVector3(SerializableVector inValue)
    {
        Vector3 vectorList = new Vector3(inValue.x, inValue.y, inValue.z);

        return vectorList;
    }

    /// <summary>
    /// List form of the Vector3 conversion, keeping the list's order.
    /// </summary>
    public static Vector3[] SerializableVectorToVector3(List<SerializableVector> cellVectorList)
    {
        Vector3[] vectorList = new Vector3[cellVectorList.Count];

        for (int i = 0; i < cellVectorList.Count; i++)
        {
            vectorList[i] = new Vector3(cellVectorList[i].x, cellVectorList[i].y, cellVectorList[i].z);
        }

        return vectorList;
    }

    /// <summary>
    /// AddComponent adds another collider each time, so calling this twice on one object leaves two
    /// PolygonCollider2D components; path 0 receives the outline points.
    /// </summary>
    public static void CreateAndAddPolygonCollider(GameObject targetGO, Vector2[] colliderPolygons)
    {
        if (targetGO == null || colliderPolygons == null)
        {
            return;
        }

        PolygonCollider2D polygonCollider = targetGO.AddComponent<PolygonCollider2D>();
        polygonCollider.SetPath(0, colliderPolygons);
    }

    /// <summary>
    /// Returns the collider so callers can adjust it further, or null when either argument is null;
    /// path 0 is overwritten with the given points.
    /// </summary>
    public static PolygonCollider2D CreatePolygonCollider(GameObject targetGO, Vector2[] colliderPolygons)
    {
        if (targetGO == null || colliderPolygons == null)
        {
            return null;
        }

        PolygonCollider2D polygonCollider = targetGO.transform.GetOrAddComponent<PolygonCollider2D>();
        polygonCollider.SetPath(0, colliderPolygons);

        return polygonCollider;
    }

    /// <summary>
    /// Only the first PolygonCollider2D returned by GetComponent is toggled; a missing collider or
    /// a null object is a silent no-op.
    /// </summary>
    public static void PolygonColliderEnable(GameObject targetGO, bool enabled)
    {
        if (targetGO == null)
        {
            return;
        }

        if (targetGO.GetComponent<PolygonCollider2D>() != null)
        {
            targetGO.GetComponent<PolygonCollider2D>().enabled = enabled;
        }
    }

    /// <summary>
    /// The integer Range excludes its upper bound, so the draw is 0 or 1 and true comes up about
    /// half the time.
    /// </summary>
    public static bool RandomTrueFalse
    {
        get
        {
            int randomNumber = UnityEngine.Random.Range(0, 2);

            if (randomNumber == 1)
                return true;

            return false;
        }
    }

    // example : RandomAction(() => TrueAnimation(), () => FalseAnimtaion());
    public static void RandomAction(Action actionTrue, Action actionFalse)
    {
        if (RandomTrueFalse)
        {
            actionTrue();
        }
        else
        {
            actionFalse();
        }
    }

    /// <summary>
    /// Picks a slot uniformly over the whole array, and a null slot simply does nothing. The array
    /// must be non-empty, since Range(0, 0) returns 0 and indexing an empty array throws.
    /// </summary>
    public static void RandomAction(Action[] actions)
    {
        Action action = actions[UnityEngine.Random.Range(0, actions.Length)];

        if (action != null)
            action();
    }

    /// <summary>
    /// Uniform pick over all entries, because the integer Range upper bound is exclusive.
    /// </summary>
    public static string RandomString(string[] sourceStringArray)
    {
        int randomIndex = UnityEngine.Random.Range(0, sourceStringArray.Length);

        return sourceStringArray[randomIndex];
    }

    /// <summary>
    /// The upper bound is exclusive: from 1 to 4 gives "1", "2" or "3".
    /// </summary>
    public static string RandomString(int from, int to)
    {
        int randomNumber = UnityEngine.Random.Range(from, to);

        return randomNumber.ToString();
    }

    /// <summary>
    /// A new GUID in its default 36-character hyphenated form, different on each call.
    /// </summary>
    public static string RandomString()
    {
        string myGuid = Guid.NewGuid().ToString();

        return myGuid;
    }

    /// <summary>
    /// Picks an entry, removes it from the caller's list and returns it, so the list shrinks by one
    /// on each call. A null list yields CellVector.zero without touching anything. Remove deletes
    /// the first equal entry, which matters if the list holds duplicates.
    /// </summary>
    public static CellVector RandomPositionAndRemove(List<CellVector> cellVectorList)
    {
        if (cellVectorList == null)
            return CellVector.zero;

        CellVector position = cellVectorList[UnityEngine.Random.Range(0, cellVectorList.Count - 1)];

        cellVectorList.Remove(position);

        return position;
    }

    /// <summary>
    /// Scans the list in its own order and tests each entry against the four orthogonal neighbours
    /// of the current cell; the first entry matching any of them is removed and returned. Example:
    /// current (3,3) with list [(3,4),(4,3)] returns (3,4), because index 0 is tested first. With
    /// no adjacent cell left, the call falls back to RandomPositionAndRemove, so it still consumes
    /// an entry.
    /// </summary>
    public static CellVector GetNeighborCell(CellVector currentCellVector, List<CellVector> cellVectorList)
    {
        CellVector topPosition = new CellVector(currentCellVector.x + 1, currentCellVector.y);
        CellVector bottomPosition = new CellVector(currentCellVector.x - 1, currentCellVector.y);

        CellVector forwardPosition = new CellVector(currentCellVector.x, currentCellVector.y + 1);
        CellVector backwardPosition = new CellVector(currentCellVector.x, currentCellVector.y - 1);

        for (int i = 0; i < cellVectorList.Count; i++)
        {
            if (topPosition == cellVectorList[i])
            {
                CellVector neighbor = cellVectorList[i];
                cellVectorList.RemoveAt(i);

                return neighbor;
            }

            if (bottomPosition == cellVectorList[i])
            {
                CellVector neighbor = cellVectorList[i];
                cellVectorList.RemoveAt(i);

                return neighbor;
            }

            if (forwardPosition == cellVectorList[i])
            {
                CellVector neighbor = cellVectorList[i];
                cellVectorList.RemoveAt(i);

                return neighbor;
            }

            if (backwardPosition == cellVectorList[i])
            {
                CellVector neighbor = cellVectorList[i];
                cellVectorList.RemoveAt(i);

                return neighbor;
            }
        }

        return RandomPositionAndRemove(cellVectorList);
    }

    /// <summary>
    /// Kills every tween registered under the id; null or empty ids are ignored, so an unset id
    /// never reaches HOTween.
    /// </summary>
    public static void HTIDKill(string animationID)
    {
        if (!string.IsNullOrEmpty(animationID))
        {
            foreach (Holoville.HOTween.Tweener tween in Holoville.HOTween.HOTween.GetTweensById(animationID, false))
            {
                tween.Kill();
            }
        }
    }

    /// <summary>
    /// True when vector1.x is less than or equal to vector2.x, so equal x values count as true;
    /// only x is compared.
    /// </summary>
    public bool CheckVectorX(Vector3 vector1, Vector3 vector2)
    {
        if (vector1.x > vector2.x)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Converts the cell to a world position and subtracts the current map position, giving the
    /// offset from the map origin. Example: a cell at world (10,5,0) with the map at (4,1,0) gives
    /// (6,4,0).
    /// </summary>
    public static Vector3 GetLocalPositionByShape(CellVector sourceWorldPosition)
    {
        return CellHandler.get.CellVectorToWorldPosition(sourceWorldPosition) -
            MapHandler.@get.CurrentMapPosition;
    }

    public static Animator GetAnimatorGameObject(GameObject targetGameObject)
    {
        return targetGameObject.GetComponent<Animator>();
    }

    /// <summary>
    /// Sums y and x and truncates toward zero: (1.7, 2.6) gives 4.3 and then 4, while (-0.5, 0.2)
    /// gives -0.3 and then 0. z is ignored.
    /// </summary>
    public static int GetDepthByVector(Vector3 position)
    {
        return (int)(position.y * 1 + position.x * 1);
    }

    /// <summary>
    /// Copies the half-open range [from, to) into a new array: from 2 to 5 copies indices 2, 3 and
    /// 4. There is no clamping, so to must not exceed fromArray.Length and from must not exceed to.
    /// </summary>
    public static InventoryData[] InventoriesRange(InventoryData[] fromArray, int from, int to)
    {
        int arraylength = to - from;
        int j = 0;
        InventoryData[] takenArray = new InventoryData[arraylength];
        for (int i = from; i < to; i++)
        {
            takenArray[j] = fromArray[i];
            j++;
        }

        return takenArray;
    }

    /// <summary>
    /// Same half-open copy, but to is first clamped to the array length: length 5, from 2, to 10
    /// becomes to 5 and returns three items. from must still be no greater than the clamped to.
    /// </summary>
    public static RoadSideTypeData[] RoadSideItemsRange(RoadSideTypeData[] fromArray, int from, int to)
    {
        if (to > fromArray.Length)
        {
            to = fromArray.Length;
        }

        int arraylength = to - from;
        int j = 0;
        RoadSideTypeData[] takenArray = new RoadSideTypeData[arraylength];

        for (int i = from; i < to; i++)
        {
            takenArray[j] = fromArray[i];
            j++;
        }

        return takenArray;
    }

    /// <summary>
    /// Same effect as HTIDKill: all tweens with the id are killed, and null or empty ids are
    /// skipped.
    /// </summary>
    public static void KillAnimationsByID(string hotweenAnimationID)
    {
        if (!string.IsNullOrEmpty(hotweenAnimationID))
        {
            foreach (Holoville.HOTween.Tweener tween in Holoville.HOTween.HOTween.GetTweensById(hotweenAnimationID, false))
            {
                tween.Kill();
            }
        }
    }

    /// <summary>
    /// Works as a HOTween event callback: the first event parameter is read as the tween id, and
    /// every tween with that id is killed. An empty id is skipped; parms must hold at least one
    /// element when it is non-null.
    /// </summary>
    public static void DestroyAnimatedById(Holoville.HOTween.TweenEvent e)
    {
        if (e.parms != null)
        {
            string id = e.parms[0].ToString();

            if (!string.IsNullOrEmpty(id))
            {
                foreach (Holoville.HOTween.Tweener tween in Holoville.HOTween.HOTween.GetTweensById(id, false))
                {
                    tween.Kill();
                }
            }
        }
    }

    /// <summary>
    /// Works like DestroyAnimatedById, but the string check rejects only null, so an empty id is
    /// still passed to the lookup.
    /// </summary>
    public static void HotweenAnimationKill(Holoville.HOTween.TweenEvent e)
    {
        if (e.parms != null)
        {
            string value = e.parms[0].ToString();

            if (value != null)
            {
                foreach (Holoville.HOTween.Tweener tween in Holoville.HOTween.HOTween.GetTweensById(value, false))
                {
                    tween.Kill();
                }
            }
        }
    }

    /// <summary>
    /// Callback expecting parms of [id, Action]. Tweens with the id are killed first and the action
    /// runs afterwards, so the action sees those tweens already stopped. The second entry is
    /// optional; when present it must be an Action.
    /// </summary>
    public static void HotweenAnimationKillAndReturnMethod(Holoville.HOTween.TweenEvent e)
    {
        if (e.parms != null)
        {
            if (e.parms[0] != null)
            {
                foreach (Holoville.HOTween.Tweener tween in Holoville.HOTween.HOTween.GetTweensById(e.parms[0].ToString(), false))
                {
                    tween.Kill();
                }
            }

            if (e.parms.Length > 1 && e.parms[1] != null)
            {
                Action roadTrafficBlockReturn = e.parms[1] as Action;
                roadTrafficBlockReturn();
            }
        }
    }

    /// <summary>
    /// Callback expecting parms of [id, GameObject]. It kills the tweens with the id before
    /// destroying the object, so no tween keeps driving an object that is being removed.
    /// </summary>
    public static void HotweenAnimationKillAndDestroyGameObject(Holoville.HOTween.TweenEvent e)
    {
        if (e.parms != null)
        {
            if (e.parms[0] != null)
            {
                foreach (Holoville.HOTween.Tweener tween in Holoville.HOTween.HOTween.GetTweensById(e.parms[0].ToString(), false))
                {
                    tween.Kill();
                }
            }

            if (e.parms.Length > 1 && e.parms[1] != null)
            {
                GameObject gameObject = e.parms[1] as GameObject;
                GameObject.Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Must be called on a live component: the coroutine belongs to this MonoBehaviour and stops if
    /// its GameObject is destroyed or deactivated, in which case returnMethod never runs.
    /// </summary>
    public void WaitForSecond(float waitTime, Action returnMethod)
    {
        StartCoroutine(WaitForSecondCoroutine(waitTime, returnMethod));
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so Time.timeScale stretches or pauses the delay.
    /// returnMethod is invoked once the delay elapses and must not be null.
    /// </summary>
    public IEnumerator WaitForSecondCoroutine(float waitTime, Action returnMethod)
    {
        yield return new WaitForSeconds(waitTime);

        returnMethod();
    }

    /// <summary>
    /// Shortcut for the full overload with withException set to false.
    /// </summary>
    public static string Hierarchy(GameObject gameObject)
    {
        return Hierarchy(gameObject, false);
    }

    public static string Hierarchy(Transform trasnform)
    {
        return Hierarchy(trasnform.gameObject, false);
    }

    /// <summary>
    /// Builds the path from the root down by prepending each parent's name with a backslash: Tile
    /// under Map under World gives "World\Map\Tile". A null object yields an empty string.
    /// </summary>
    public static string Hierarchy(GameObject gameObject, bool withException)
    {
        if (gameObject == null)
        {
            if (withException)
            {
            }
            return string.Empty;
        }
        string str = gameObject.name;
        while (gameObject.transform.parent != null)
        {
            gameObject = gameObject.transform.parent.gameObject;
            str = gameObject.name + '\\' + str;
        }
        return str;
    }

    /// <summary>
    /// The shorter AddChild overloads fill missing arguments with zero position, identity rotation,
    /// unit scale and the layer value -9999, which the full overload reads as "copy the parent's
    /// layer".
    /// </summary>
    public static GameObject AddChild(GameObject parent)
    {
        return AddChild(new GameObject(), parent, Vector3.zero, Quaternion.identity, Vector3.one, -9999);
    }

    public static GameObject AddChild(GameObject child, GameObject parent)
    {
        return AddChild(child, parent, Vector3.zero, Quaternion.identity, Vector3.one, -9999);
    }

    public static GameObject AddChild(GameObject child, GameObject parent, Vector3 localPosition)
    {
        return AddChild(child, parent, localPosition, Quaternion.identity, Vector3.one, -9999);
    }

    public static GameObject AddChild(GameObject child, GameObject parent, Vector3 localPosition, Quaternion localRotation)
    {
        return AddChild(child, parent, localPosition, localRotation, Vector3.one, -9999);
    }

    public static GameObject AddChild(GameObject child, GameObject parent, Vector3 localPosition, Quaternion localRotation, Vector3 localScale)
    {
        return AddChild(child, parent, localPosition, localRotation, localScale, -9999);
    }

    public static GameObject AddChild(GameObject child, GameObject parent, Vector3 localPosition,
                                      Quaternion localRotation, Vector3 localScale, int layer)
    {
        return AddChild(child, parent, localPosition, localRotation, localScale, layer, false);
    }

    public static GameObject AddChild(GameObject child, GameObject parent, Vector3 localPosition,
                                      Quaternion localRotation, Vector3 localScale, int layer, bool value)
    {
        // Returns null if either side is missing, and the child is left untouched in that case.
        if (child == null || parent == null)
        {
            return null;
        }

        Transform transformChild = child.transform;
        // Parenting comes first, so the local position, rotation and scale below are interpreted
        // in the parent's space.
        transformChild.parent = parent.transform;

        if (localPosition == Vector3.zero)
        {
            transformChild.localPosition = Vector3.zero;
        }
        else
        {
            transformChild.localPosition = localPosition;
        }

        if (localRotation == Quaternion.identity)
        {
            transformChild.localRotation = Quaternion.identity;
        }
        else
        {
            transformChild.localRotation = localRotation;
        }

        if (localScale == Vector3.one)
        {
            transformChild.localScale = Vector3.one;
        }
        else
        {
            transformChild.localScale = localScale;
        }

        // -9999 is the sentinel passed by the shorter overloads; any other value, including 0, is
        // applied as given.
        if (layer == -9999)
        {
            child.layer = parent.layer;
        }
        else
        {
            child.layer = layer;
        }

        return child;
    }

    public static GameObject AddChildPrefab(GameObject prefab, GameObject parent)
    {
        return AddChildPrefab(prefab, parent, Vector3.zero, Quaternion.identity, Vector3.one, -9999);
    }

    public static GameObject AddChildPrefab(GameObject prefab, GameObject parent, Vector3 localPosition)
    {
        return AddChildPrefab(prefab, parent, localPosition, Quaternion.identity, Vector3.one, -9999);
    }

    public static GameObject AddChildPrefab(GameObject prefab, GameObject parent, Vector3 localPosition, Quaternion localRotation)
    {
        return AddChildPrefab(prefab, parent, localPosition, localRotation, Vector3.one, -9999);
    }

    public static GameObject AddChildPrefab(GameObject prefab, GameObject parent, Vector3 localPosition, Quaternion localRotation, Vector3 localScale)
    {
        return AddChildPrefab(prefab, parent, localPosition, localRotation, localScale, -9999);
    }

    public static GameObject AddChildPrefab(GameObject prefab, GameObject parent, Vector3 localPosition,
                                            Quaternion localRotation, Vector3 localScale, int layer)
    {
        return AddChildPrefab(prefab, parent, localPosition, localRotation, localScale, layer, false);
    }

    /// <summary>
    /// Instantiates a copy of the prefab and attaches it through AddChild; the prefab asset itself
    /// is never reparented. A null prefab returns null before anything is created.
    /// </summary>
    public static GameObject AddChildPrefab(GameObject prefab, GameObject parent, Vector3 localPosition,
                                            Quaternion localRotation, Vector3 localScale, int layer, bool value)
    {
        if (prefab == null)
        {
            return null;
        }

        GameObject child = GameObject.Instantiate(prefab) as GameObject;

        return AddChild(child, parent, localPosition, localRotation, localScale, layer);
    }

    public static GameObject AddChildPrefab(string prefabName, GameObject parent)
    {
        return AddChildPrefab(prefabName, parent, Vector3.zero, Quaternion.identity, Vector3.one, -9999);
    }

    public static GameObject AddChildPrefab(string prefabName, GameObject parent, Vector3 localPosition)
    {
        return AddChildPrefab(prefabName, parent, localPosition, Quaternion.identity, Vector3.one, -9999);
    }

    public static GameObject AddChildPrefab(string prefabName, GameObject parent, Vector3 localPosition, Quaternion localRotation)
    {
        return AddChildPrefab(prefabName, parent, localPosition, localRotation, Vector3.one, -9999);
    }

    public static GameObject AddChildPrefab(string prefabName, GameObject parent, Vector3 localPosition, Quaternion localRotation, Vector3 localScale)
    {
        return AddChildPrefab(prefabName, parent, localPosition, localRotation, localScale, -9999);
    }

    public static GameObject AddChildPrefab(string prefabName, GameObject parent, Vector3 localPosition,
                                            Quaternion localRotation, Vector3 localScale, int layer)
    {
        return AddChildPrefab(prefabName, parent, localPosition, localRotation, localScale, layer, false);
    }

    /// <summary>
    /// Resolves the prefab by name from ObjectPoolHandler, instantiates it and attaches it like the
    /// GameObject overload; a null or empty name returns null.
    /// </summary>
    public static GameObject AddChildPrefab(string prefabName, GameObject parent, Vector3 localPosition,
                                            Quaternion localRotation, Vector3 localScale, int layer, bool value)
    {
        if (string.IsNullOrEmpty(prefabName))
        {
            return null;
        }

        GameObject child = GameObject.Instantiate(ObjectPoolHandler.@get.GetPrefab(prefabName)) as GameObject;

        return AddChild(child, parent, localPosition, localRotation, localScale, layer);
    }

    public static bool IsChild(GameObject parent, GameObject child)
    {
        if (parent == null || child == null)
        {
            return false;
        }

        if (child == parent)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Recurses depth first through all descendants, changing their layers but not the layer of
    /// transform itself.
    /// </summary>
    public static void SetChildLayer(Transform transform, int layer)
    {
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            t.gameObject.layer = layer;
            SetChildLayer(t, layer);
        }
    }

    /// <summary>
    /// FindObjectsOfType returns only active, loaded objects, so disabled components are not
    /// included.
    /// </summary>
    public static T[] FindActive<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(T)) as T[];
    }

    /// <summary>
    /// Follows parent links until none remain; an object with no parent is its own root.
    /// </summary>
    public static GameObject GetRoot(GameObject gameobject)
    {
        Transform trans = gameobject.transform;

        for (; ; )
        {
            Transform parent = trans.parent;
            if (parent == null) break;
            trans = parent;
        }

        return trans.gameObject;
    }

    /// <summary>
    /// Checks the transform's own object first, then walks upward and stops at the first ancestor
    /// carrying T. Returns null when no ancestor has one or when trans is null.
    /// </summary>
    public static T FindInParents<T>(Transform trans) where T : Component
    {
        if (trans == null)
            return (T)((object)null);

        T comp = trans.GetComponent<T>();

        if (comp == null)
        {
            for (Transform t = trans.transform.parent; t != null && comp == null; t = t.parent)
                comp = t.gameObject.GetComponent<T>();
        }
        return comp;
    }

    public static T FindInChild<T>(GameObject go, string name) where T : Component
    {
        T comp = go.transform.FindChild(name).GetOrAddComponent<T>();
        return comp;
    }

    /// <summary>
    /// GameObject form of the upward search, with the same stopping rule.
    /// </summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null)
            return (T)((object)null);

        T comp = go.GetComponent<T>();

        if (comp == null)
        {
            for (Transform t = go.transform.parent; t != null && comp == null; t = t.parent)
                comp = t.gameObject.GetComponent<T>();
        }
        return comp;
    }

    /// <summary>
    /// Uses activeInHierarchy, so an object whose own flag is on but whose parent is inactive
    /// reports false.
    /// </summary>
    public static bool GetActive(GameObject gameobject)
    {
        if (gameobject == null)
            return false;
        else
            return gameobject.activeInHierarchy;
    }

    /// <summary>
    /// Sends the message to every active GameObject found in the scene, scanning the whole scene on
    /// each call. DontRequireReceiver lets objects without the method be skipped silently.
    /// </summary>
    public static void CallMethod(string method_name)
    {
        GameObject[] array = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
        for (int i = 0; i < array.Length; ++i)
        {
            array[i].SendMessage(method_name, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Same broadcast, passing param to the receiving methods.
    /// </summary>
    public static void CallMethod(string method_name, object param)
    {
        GameObject[] array = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)) as GameObject[];
        for (int i = 0; i < array.Length; ++i)
        {
            array[i].SendMessage(method_name, param, SendMessageOptions.DontRequireReceiver);
        }
    }

    public static void CallMethod(GameObject game_object, string method_name)
    {
        game_object.SendMessage(method_name, SendMessageOptions.DontRequireReceiver);
    }

    public static void CallMethod(GameObject game_object, string method_name, object param)
    {
        game_object.SendMessage(method_name, param, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Expects _object to be a Transform: the child is found by name on it and its T component is
    /// returned, or null when the component is absent.
    /// </summary>
    public static T FindChild<T>(object _object, string _childname) where T : Component
    {
        if (_object == null) { return null; }

        Transform tr = _object as Transform;
        T t = tr.FindChild(_childname).GetComponent<T>();

        return t;
    }

    /// <summary>
    /// Sets every element to null while keeping the array's length.
    /// </summary>
    public static void ClearArray(object[] _array)
    {
        if (_array == null) { return; }
        Array.Clear(_array, 0, _array.Length);
    }

    /// <summary>
    /// Creates a named child whose localScale copies the parent's localScale. The nested
    /// initializer assigns to the new object's existing transform, setting the parent first.
    /// </summary>
    public static GameObject SetToObjectValueParentObject(string _name, GameObject _parent)
    {
        return new GameObject(_name)
        {
            transform =
            {
                parent = _parent.transform,
                localScale = _parent.transform.localScale
            }
        };
    }

    /// <summary>
    /// The position is assigned last, in world space and after parenting, so the object lands
    /// exactly at _position.
    /// </summary>
    public static GameObject SetToObjectValueParentObject(string _name, GameObject _parent, Vector3 _position)
    {
        return new GameObject(_name)
        {
            transform =
            {
                parent = _parent.transform,
                localScale = _parent.transform.localScale,
                position = _position
            }
        };
    }

    public static void SetToObjectValueParentObject(GameObject _target, GameObject _parent, Vector3 _position)
    {
        _target.transform.parent = _parent.transform;
        _target.transform.localScale = _parent.transform.localScale;
        _target.transform.position = _position;
    }

    /// <summary>
    /// Parents first, then treats _scale and _position as local to the new parent.
    /// </summary>
    public static void SetToObjectValueParentObjectLocalPosition(GameObject _target, GameObject _parent, Vector3 _scale, Vector3 _position)
    {
        _target.transform.parent = _parent.transform;
        _target.transform.localScale = _scale;
        _target.transform.localPosition = _position;
    }

    /// <summary>
    /// The upper bound is exclusive, as in RandomString(int, int).
    /// </summary>
    public static string IntToStringRandom(int minRange, int maxRange)
    {
        int randomNumber = UnityEngine.Random.Range(minRange, maxRange);

        return randomNumber.ToString();
    }

    /// <summary>
    /// True only when Range(0, 3) draws 0, about one time in three.
    /// </summary>
    public static bool Randomize
    {
        get
        {
            if (UnityEngine.Random.Range(0, 3) == 0)
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// These pickers share the rule that the collection must be non-empty, because an empty one
    /// still produces index 0.
    /// </summary>
    public static string GetRandomFromStringArray(string[] _array)
    {
        return _array[UnityEngine.Random.Range(0, _array.Length)];
    }

    public static string GetRandomFromStringList(List<string> _list)
    {
        return _list[UnityEngine.Random.Range(0, _list.Count)];
    }

    public static T GetRandomFromObjectArray<T>(T[] _array)
    {
        return _array[UnityEngine.Random.Range(0, _array.Length)];
    }

    public static T GetRandomFromObjectList<T>(List<T> _list)
    {
        return _list[UnityEngine.Random.Range(0, _list.Count)];
    }

    /// <summary>
    /// z is set to 0, while x and y pass through.
    /// </summary>
    public static Vector3 ZeroY(Vector3 incoming)
    {
        return new Vector3(incoming.x, incoming.y, 0f);
    }

    /// <summary>
    /// Keeps x and y and writes the given value into z.
    /// </summary>
    public static Vector3 ZeroYValue(Vector3 incoming, float y)
    {
        return new Vector3(incoming.x, incoming.y, y);
    }

    /// <summary>
    /// Resets only the local scale to one; position and rotation are untouched.
    /// </summary>
    public static void GameObjectSourceState(GameObject targetObject)
    {
        targetObject.transform.localScale = Vector3.one;
    }

    public static void SetLocalPositionByHV(GameObject _gameObject, int _horizontalyCount, int _verticalyCount, Vector3 startPosition, Vector3 offsetPosition)
    {

        for (int v = 0; v < _verticalyCount; v++)
        {
            for (int h = 0; h < _horizontalyCount; h++)
            {
                _gameObject.transform.localPosition = new Vector3(startPosition.x + offsetPosition.x * h, startPosition.y + offsetPosition.y * v, 0f);
            }
        }
    }

    /// <summary>
    /// Puts a UI2DSprite on the given object, loads its sprite from ObjectPoolHandler by name and
    /// sizes the widget to the sprite's pixel dimensions.
    /// </summary>
    public static UI2DSprite CreateSprite(GameObject _itemsParent, string _spriteNameInPool)
    {
        UI2DSprite sprite = _itemsParent.transform.GetOrAddComponent<UI2DSprite>();
        sprite.sprite2D = ObjectPoolHandler.@get.GetSprite(_spriteNameInPool);
        sprite.MakePixelPerfect();
        return sprite;
    }

    public static UI2DSprite CreateSprite(GameObject _itemsParent, string _spriteNameInPool, int _depth)
    {
        UI2DSprite sprite = _itemsParent.transform.GetOrAddComponent<UI2DSprite>();
        sprite.sprite2D = ObjectPoolHandler.@get.GetSprite(_spriteNameInPool);
        sprite.MakePixelPerfect();
        sprite.depth = _depth;
        return sprite;
    }

    /// <summary>
    /// Sizes the widget through SpriteSize.SetMiddle with _middleSize instead of the pixel-perfect
    /// call, then sets the draw depth.
    /// </summary>
    public static UI2DSprite CreateSprite(GameObject _itemsParent, int _middleSize, string _spriteNameInPool, int _depth)
    {
        UI2DSprite sprite = _itemsParent.transform.GetOrAddComponent<UI2DSprite>();
        sprite.sprite2D = ObjectPoolHandler.@get.GetSprite(_spriteNameInPool);
        SpriteSize.SetMiddle(sprite, _middleSize);
        sprite.depth = _depth;
        return sprite;
    }


    #region Materials

    /// <summary>
    /// Variant keys are the base atlas name followed by _greyscale, then _ngui, matching how
    /// MaterialBySpriteName builds its lookup key.
    /// </summary>
    private static void InitMap()
    {
        materialMap = new Dictionary<string, string>();
        materialMap.Add("atlas_others", "Sprites/Atlases/atlas_others/atlas_others_mat_ngui");
        materialMap.Add("atlas_ui_small", "Sprites/atlases/atlas_ui_small/atlas_ui_small");

        materialMap.Add("ui_preview", "Sprites/Atlases/atlas_ui_preview/ui_preview");
        materialMap.Add("ui_preview_greyscale", "Sprites/Atlases/atlas_ui_preview/ui_preview_greyscale");
        materialMap.Add("ui_preview_greyscale_ngui", "Sprites/Atlases/atlas_ui_preview/ui_preview_greyscale_ngui");

        materialMap.Add("ui_preview_2", "Sprites/Atlases/atlas_ui_preview/ui_preview_2");
        materialMap.Add("ui_preview_2_greyscale", "Sprites/Atlases/atlas_ui_preview/ui_preview_2_greyscale");
        materialMap.Add("ui_preview_2_greyscale_ngui", "Sprites/Atlases/atlas_ui_preview/ui_preview_2_greyscale_ngui");
    }

    /// <summary>
    /// The sprite's texture name must itself be a key before any suffix is added; _greyscale and
    /// then _ngui are appended in that order. For texture ui_preview with both flags, the key
    /// becomes ui_preview_greyscale_ngui and its material is loaded. atlas_others with grayscale
    /// becomes atlas_others_greyscale, which is absent, so null is returned. Resources.Load also
    /// yields null when no asset exists at the mapped path.
    /// </summary>
    public static Material MaterialBySpriteName(Sprite sprite, bool grayscale = false, bool ngui = false)
    {
        if (materialMap == null)
        {
            InitMap();
        }

        string atlasName = sprite.texture.name;

        if (materialMap.ContainsKey(atlasName))
        {
            if (grayscale)
            {
                atlasName = atlasName + "_greyscale";
            }

            if (ngui)
            {
                atlasName = atlasName + "_ngui";
            }

            // A variant missing from the map returns null instead of falling back to the base
            // material.
            if (!materialMap.ContainsKey(atlasName))
            {
                return null;
            }

            string path = materialMap[atlasName];

            return Resources.Load(path, typeof(Material)) as Material;
        }

        return null;
    }

    #endregion
}
