/*
 * Contract for grid-placed objects: building data, type object, shape cells, position.
 */
using System.Collections.Generic;

public interface CellObject {
	BuildingData data { get; set; }
	object BuildingTypeObject { get; set; }
	List<CellVector> Shape { get; set; }
	CellVector Position { get; set; }
	void Building_Common();
}
