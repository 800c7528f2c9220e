/*
 * Couples a timer with its optional item and its update and completion callbacks.
 */
using System;

// A running timer of TimeActionHandler.timeActionsCache.
public class TimeActionData
{
	public string UID;
	public string Type;
	public TimeAction timeAction;
	public InventoryData inventoryData;
	public Action<object> onComplete;
	public Action<object> onUpdate;
}
