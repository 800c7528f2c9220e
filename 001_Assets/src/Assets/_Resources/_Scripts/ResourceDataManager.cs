/*
 * Checks and changes the gold and ruby totals held on a ResourceHandler. Every add or remove then
 * reports the change to GameLogic and refreshes the resource UI through Resource_Changed.
 */
using UnityEngine;

public class ResourceDataManager : MonoBehaviour
{
	public ResourceHandler resourceHandler;

	public bool GoldCheckPrice(int price)
	{
		return resourceHandler.Gold >= price;
	}

	public bool RubyCheckPrice(int price)
	{
		return resourceHandler.Ruby >= price;
	}

	public void AddGold(int count)
	{
		resourceHandler.Gold += count;
		Resource_Changed(TypesData.TYPE_RESOURCE_GOLD, count, true);
	}

	public void AddRuby(int count)
	{
		resourceHandler.Ruby += count;
		Resource_Changed(TypesData.TYPE_RESOURCE_RUBY, count, true);
	}

	public void RemoveGold(int count)
	{
		resourceHandler.Gold -= count;
		Resource_Changed(TypesData.TYPE_RESOURCE_GOLD, count, false);
	}

	public void RemoveRuby(int count)
	{
		resourceHandler.Ruby -= count;
		Resource_Changed(TypesData.TYPE_RESOURCE_RUBY, count, false);
	}

	/// <summary>
	/// count is always passed as a positive amount. added picks whether GameLogic gets the add
	/// update or the remove update.
	/// </summary>
	private void Resource_Changed(string resourceType, int count, bool added)
	{
		if (added)
			GameLogic.get.Update_Resource_Add(resourceType, count);
		else
			GameLogic.get.Update_Resource_Remove(resourceType, count);
		UIResource.get.UI_DoUpdate_Value();
	}
}
