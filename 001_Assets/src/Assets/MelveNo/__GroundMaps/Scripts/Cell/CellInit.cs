/*
 * Allocates CellHandler's grid array and object dictionary and locks the unusable cells, only once
 * until Do_Clear runs. Do_Clear empties both, leaves a fresh empty array and resets inited, so the
 * next Do_Load rebuilds everything.
 */
using UnityEngine;
using System.Collections.Generic;

public class CellInit : MonoBehaviour {
    private bool inited = false;

    public void Do_Load() {
        if (!inited) {
            CellHandler.@get.cell = new CellObject[CellHandler.@get.cellSizeX, CellHandler.@get.cellSizeY];
            CellHandler.@get.cellObjects = new Dictionary<CellObject, List<CellVector>>();
            CellHandler.@get.FillUnusableCell();

            inited = true;
        }
    }

    public void Do_Save() {
    }

    public void Do_Clear() {
        if (inited) {
            CellHandler.@get.cellObjects.Clear();
            if (CellHandler.@get.cell != null) {
                System.Array.Clear(CellHandler.@get.cell, 0, CellHandler.@get.cell.Length);
            }
            CellHandler.@get.cell = null;
            // This array has no CellLock entries until Do_Load runs FillUnusableCell again.
            CellHandler.@get.cell = new CellObject[CellHandler.@get.cellSizeX, CellHandler.@get.cellSizeY];

            inited = false;
        }
    }
}
