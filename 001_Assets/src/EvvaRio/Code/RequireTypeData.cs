using System;
using System.Collections.Generic;

// One row of Game_InventoryRequireData: the upgrades of a storage (ID 5002 the barn, 5003 the silo; UIBarn/UISilo).
// increaseXpCount: the storage's capacities, smallest first; the starting capacity (loading data count[6]/[7]) is
//   entry [2], each upgrade moves one entry on (UIBarn/UISilo.UI_DoInit walk it up to the current capacity).
// increaseSizeCount: the upgrades made so far, 0 in the file.
// require: the materials; RequireType.countByIncreaseCount[upgrades made] is how many the next upgrade takes.
[Serializable]
public class RequireTypeData
{
	public string ID;
	public int increaseSizeCount;
	public List<int> increaseXpCount;
	public List<RequireType> require;
}
