/*
 * Creates the ambient effect objects once from the VFX XML data and keeps them by ID. Each object
 * with enough waypoints gets an endless HOTween path tween.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class VFXHandler : MonoBehaviour {
	public Dictionary<string, GameObject> vfxObjects;

	public static VFXHandler get {
		get {
			return Singleton<VFXHandler>.Instance;
		}
	}

	// places the map's ambient effects (birds, butterflies, dragonflies, water splashes) and sets them moving along their waypoints
	public void Initialization () {
		// The dictionary is created before loading, so after a failed load later calls still
		// return here.
		if (vfxObjects != null) {
			return;
		}
		vfxObjects = new Dictionary<string, GameObject>();
		List<VFXTypeData> vfxTypesData = new XMLManager<VFXTypeData>().Load(StaticData.GAME_VFX_DATA_FILE_NAME);
		if (vfxTypesData == null) {
			return;
		}
		foreach (VFXTypeData typeData in vfxTypesData) {
			GameObjectType objectType = typeData.VFXObjectType;
			GameObject vfxObject = GOM.InstantiatePoolObjectWorld(GameObjectHandler.get.VFXObjectParent, objectType.Vector, Vector3.one, objectType.objectName);
			// Entries whose object could not be created are skipped and get no dictionary entry.
			if (vfxObject == null) {
				continue;
			}
			vfxObject.AddComponent<ViewTool>().Initialization(true, objectType.depth);
			// A repeated ID makes Add throw, which ends setup for every later entry.
			vfxObjects.Add(typeData.ID, vfxObject);
			// A path needs at least two points; with fewer, the effect stays still where it was
			// spawned.
			if (typeData.Waypoints != null && typeData.Waypoints.Count > 1) {
				// Birds jump back to the first waypoint on each loop, and all other types run back
				// and forth along the path.
				LoopType loopType = typeData.Type == TypesData.VFX_TYPE_BIRD ? LoopType.Restart : LoopType.Yoyo;
				HOTween.To(vfxObject.transform, typeData.MoveTime, new TweenParms()
					.Prop("localPosition", new PlugVector3Path(GOM.SerializableVectorToVector3(typeData.Waypoints), PathType.Curved))
					.Delay(typeData.Delay)
					.Loops(-1, loopType)
					.Ease(EaseType.Linear));
			}
		}
	}
}
