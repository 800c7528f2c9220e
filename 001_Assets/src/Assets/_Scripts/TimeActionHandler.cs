using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The timers of constructions, crops, animals, trees and production jobs; GameLogic.bUpdate ticks them every second.
public class TimeActionHandler : MonoBehaviour
{
	public const int SPEED_UP_SECONDS_PER_RUBY = 300;	// one ruby for every started five minutes left

	public TimeActionDataManager timeActionDataManager;

	public Dictionary<string, TimeActionData> timeActionsCache;

	public static TimeActionHandler get
	{
		get
		{
			return Singleton<TimeActionHandler>.Instance;
		}
	}

	public void Initialization()
	{
		if (timeActionsCache == null)
			timeActionsCache = new Dictionary<string, TimeActionData>();
	}

	public TimeActionDataManager data
	{
		get
		{
			return timeActionDataManager;
		}
	}

	public void TimeAction_Add(string uid, TimeAction timeAction, InventoryData inventoryData, Action<object> onComplete, Action<object> onUpdate)
	{
		TimeAction_Add(uid, timeAction, inventoryData, onComplete, onUpdate, inventoryData != null ? TypesData.TIME_ACTION_TYPE_INVENTORY : TypesData.TIME_ACTION_TYPE_NONE);
	}

	// A timer under the same uid replaces the old one.
	public void TimeAction_Add(string uid, TimeAction timeAction, InventoryData inventoryData, Action<object> onComplete, Action<object> onUpdate, string timeActionType)
	{
		Initialization();
		timeAction.ID = uid;
		timeActionsCache[uid] = new TimeActionData()
		{
			UID = uid,
			Type = timeActionType,
			timeAction = timeAction,
			inventoryData = inventoryData,
			onComplete = onComplete,
			onUpdate = onUpdate
		};
	}

	public void TimeAction_Update()
	{
		if (timeActionsCache == null)
			return;
		foreach (TimeActionData timeActionData in timeActionsCache.Values.ToArray())
		{
			TimeActionData current;
			if (!timeActionsCache.TryGetValue(timeActionData.UID, out current) || current != timeActionData)
				continue;
			if (IsOwnerDestroyed(timeActionData.onComplete) || IsOwnerDestroyed(timeActionData.onUpdate))
			{
				timeActionsCache.Remove(timeActionData.UID);
			}
			else if (timeActionData.timeAction.PercentageComplete >= 1f)
			{
				TimeAction_Complete(timeActionData);
			}
			else if (timeActionData.onUpdate != null)
			{
				timeActionData.onUpdate(timeActionData.timeAction);
			}
		}
	}

	// A timer whose building or window was destroyed (e.g. the map was changed) goes with it.
	private bool IsOwnerDestroyed(Action<object> callback)
	{
		UnityEngine.Object owner = callback != null ? callback.Target as UnityEngine.Object : null;
		return (object)owner != null && owner == null;
	}

	// onUpdate gets the TimeAction; onComplete gets the item made, or the TimeAction when there is none.
	private void TimeAction_Complete(TimeActionData timeActionData)
	{
		timeActionsCache.Remove(timeActionData.UID);
		if (timeActionData.inventoryData != null)
			timeActionData.inventoryData.InventoryState = TimeActionState.READY;
		if (timeActionData.onUpdate != null)
			timeActionData.onUpdate(timeActionData.timeAction);
		if (timeActionData.onComplete != null)
			timeActionData.onComplete(timeActionData.inventoryData != null ? (object)timeActionData.inventoryData : timeActionData.timeAction);
	}

	public TimeAction GetTimeActionByUID(string uid)
	{
		TimeActionData timeActionData;
		if (timeActionsCache != null && uid != null && timeActionsCache.TryGetValue(uid, out timeActionData))
			return timeActionData.timeAction;
		return null;
	}

	// Completes the timer at once; the caller has taken its price (SpeedUp_Coast).
	public void SpeedUp(string uid)
	{
		TimeActionData timeActionData;
		if (timeActionsCache != null && uid != null && timeActionsCache.TryGetValue(uid, out timeActionData))
		{
			timeActionData.timeAction.SpeedUp = true;
			TimeAction_Complete(timeActionData);
		}
	}

	public int SpeedUp_Coast(TimeAction timeAction)
	{
		if (timeAction == null)
			return 0;
		return (int)Math.Ceiling(timeAction.RemainingTime.TotalSeconds / SPEED_UP_SECONDS_PER_RUBY);
	}

	public string TimeToString(TimeSpan time)
	{
		if (time.TotalSeconds < 1)
			return "Complete";
		if (time.Days > 0)
			return time.Days + "d " + time.Hours + "h";
		if (time.Hours > 0)
			return time.Hours + "h " + time.Minutes + "m";
		if (time.Minutes > 0)
			return time.Minutes + "m " + time.Seconds + "s";
		return time.Seconds + "s";
	}

	public string TimeToString(int seconds)
	{
		return TimeToString(TimeSpan.FromSeconds(seconds));
	}

	// The words before a duration: forType is the building type that makes an item, null for a building itself.
	public string GetTimeText(string type, string forType)
	{
		if (forType == null)
			return "Build time: ";
		if (forType == TypesData.TYPE_FIELD || forType == TypesData.TYPE_PRODUCTION_TREE)
			return "Grow time: ";
		return "Production time: ";
	}
}
