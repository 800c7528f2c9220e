/*
 * Owns the placement grid: a 2-D array of CellObject references plus a dictionary from each
 * registered object to the cells it fills. CellInit allocates both and calls FillUnusableCell.
 * After that, AddObjectAtPosition, RemoveObject and the CanObjectBePlacedAtPosition overloads read
 * and write them, and the add method assumes the caller checked placement first.
 * CellVectorToWorldPosition and WorldPositionToCellVector convert between cells and an isometric
 * world layout, and the view methods draw a sprite per cell.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class CellHandler : MonoBehaviour {
    /// <summary>
    /// Base value from which buildings subtract a position's z to get their depth.
    /// </summary>
    public int cellDepthMinusValue = 1000;

    public CellInit cellInit;

    public float cellWidth;
    public float cellHeight;

    public float cellUnusuableHeight;
    public float cellUnusuableWidth;
    /// <summary>
    /// Columns with x below this value are locked by FillUnusableCell.
    /// </summary>
    public int cellUnusuableXPre;

    public int cellSizeX;
    public int cellSizeY;

    /// <summary>
    /// Indexed [x, y]; null is a free cell, a CellLock is a blocked cell, and any other entry is
    /// the object filling that cell.
    /// </summary>
    public CellObject[,] cell;
    public float[,] cellLayers;

    /// <summary>
    /// Holds only objects added through AddObjectAtPosition; CellLock entries sit in cell but never
    /// here.
    /// </summary>
    public Dictionary<CellObject, List<CellVector>> cellObjects;

    public static CellHandler @get { get { return Singleton<CellHandler>.Instance; } }

    public void Initialization() {
        cellInit.Do_Load();
    }

    public Vector3 CellVectorToWorldPosition(CellVector position) {
        return CellVectorToWorldPosition(position, new List<CellVector>(CellVector.DefaultShape));
    }

    public Vector3 CellVectorToWorldPosition(CellVector position, List<CellVector> shape) {
        // Isometric mapping: with cellWidth 2 and cellHeight 1, cell (3,1) lands at x = 1 * (3 -
        // 1) = 2 and y = 0.5 * (3 + 1) = 2.
        float x = cellWidth / 2f * (position.x - position.y);
        float y = cellHeight / 2f * (position.x + position.y);

        float bottomZ = 31000f;
        float topZ = -31000f;

        float centerZ = 0f;

        float xMin = 0f;
        float yMin = 0f;
        float centerValue;

        foreach (CellVector cVector in shape) {
            // Each footprint cell contributes a weighted sum of its absolute coordinates, and
            // centerZ ends as the mean of those sums.
            centerValue = (position.y + cVector.y) * 210 + (position.x + cVector.x) * 250 - 2;
            centerZ += centerValue;

            if (cVector.x < xMin) {
                xMin = cVector.x;
            }

            if (cVector.y < yMin) {
                yMin = cVector.y;
            }
        }
        centerZ = centerZ / shape.Count;
        // bottomZ starts at 31000 and topZ at -31000. A mean up to 31000 replaces bottomZ, giving
        // z = (mean - 31000) / 2; a larger mean replaces topZ, giving (mean + 31000) / 2.
        if (bottomZ >= centerZ) {
            bottomZ = centerZ;
        } else if (topZ <= centerZ) {
            topZ = centerZ;
        }

        return new Vector3(x, y, (topZ + bottomZ) / 2f);
    }

    public CellVector WorldPositionToCellVector(Vector3 position) {
        position = position;
        // Inverts the mapping above and rounds to the nearest cell, ignoring z: world (2,2) with
        // the same sizes gives px = round((2 + 4) / 2) = 3 and py = round((4 - 2) / 2) = 1.
        int px = Mathf.RoundToInt((position.x / (cellWidth / 2f) + position.y / (cellHeight / 2f)) / 2f);

        int py = Mathf.RoundToInt((position.y / (cellHeight / 2f) - position.x / (cellWidth / 2f)) / 2f);

        return new CellVector(px, py);
    }

    public void FillUnusableCell() {
        // fill up unavailable cell
        for (int y = 0; y < cellSizeY; y++) {
            for (int x = 0; x < cellSizeX; x++) {
                // Each locked cell gets its own CellLock instance; a cell in a low column or a row
                // up to 17 is locked, and one meeting both tests is written twice.
                if (x < cellUnusuableXPre) {
                    cell[x, y] = new CellLock();
                }

                if (y <= 17) {
                    cell[x, y] = new CellLock();
                }
            }
        }
    }

    public CellObject GetBuildingAtPosition(CellVector position) {
        // Out-of-range positions return null, the same value as a free cell.
        if ((position.x < cellSizeX) && (position.y < cellSizeY) && position.x >= 0 && position.y >= 0) {
            return cell[position.x, position.y];
        } else {
            return null;
        }
    }

    public void AddObjectAtPosition(CellObject cellObject, CellVector position) {
        List<CellVector> cVectors = new List<CellVector>();
        CellVector targetPosition;

        // Writes without checking occupancy, so existing entries are overwritten.
        foreach (CellVector cVector in cellObject.Shape) {
            targetPosition = position + cVector;

            if (targetPosition.x < 0 || targetPosition.x >= cell.GetLength(0)) {
                Log.@get.Set(cellObject.data.ID + " Position -> " + position);
                // On an out-of-range cell, the cells already written in this call are set to null
                // and the object is not registered in cellObjects.
                foreach (CellVector v in cVectors) { cell[v.x, v.y] = null; }
                return;
            } else if (targetPosition.y < 0 || targetPosition.y >= cell.GetLength(1)) {
                Log.@get.Set(cellObject.data.ID);
                foreach (CellVector v in cVectors) { cell[v.x, v.y] = null; }
                return;
            } else {
                cVectors.Add(targetPosition);
                cell[targetPosition.x, targetPosition.y] = cellObject;
            }
        }

        // Dictionary.Add throws ArgumentException if this object is already registered;
        // CanAddObject reports whether it is.
        cellObjects.Add(cellObject, cVectors);
    }

    public bool CanAddObject(CellObject cellObject) {
        bool canAdd = false;

        if (!cellObjects.Keys.Contains(cellObject)) {
            canAdd = true;
        }

        return canAdd;
    }

    public void RemoveObject(CellObject cellObject) {
        // Throws KeyNotFoundException for an object never registered; RemoveObjectAtPosition
        // guards against that with ContainsKey.
        foreach (CellVector cVector in cellObjects[cellObject]) {
            cell[cVector.x, cVector.y] = null;
        }

        cellObjects.Remove(cellObject);
    }

    public void RemoveObjectAtPosition(CellVector position) {
        CellObject cellObject = GetBuildingAtPosition(position);

        // Skips empty cells and CellLock cells, which are never keys.
        if (cellObject != null && cellObjects.ContainsKey(cellObject)) {
            RemoveObject(cellObject);
        }
    }

    public bool CanObjectBePlacedAtPosition(CellObject cellObject, CellVector position) {
        CellVector targetPosition;

        foreach (CellVector cVector in cellObject.Shape) {
            targetPosition = position + cVector;

            if (targetPosition.x < 0 || targetPosition.x >= cell.GetLength(0)) {
                return false;
            } else if (targetPosition.y < 0 || targetPosition.y >= cell.GetLength(1)) {
                return false;
            }

            // Unlike the two shape-only overloads, cells already held by cellObject itself do not
            // block, so a registered object can be tested at or near its current spot.
            if (cell[targetPosition.x, targetPosition.y] != null && cell[targetPosition.x, targetPosition.y] != cellObject) {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// With no owner to exempt, any occupant, locked or not, blocks; an empty shape returns true.
    /// </summary>
    public bool CanObjectBePlacedAtPosition(CellVector[] shape, CellVector position) {
        CellVector targetPosition;

        foreach (CellVector cVector in shape) {
            targetPosition = position + cVector;

            if (targetPosition.x < 0 || targetPosition.x >= cell.GetLength(0)) {
                return false;
            } else if (targetPosition.y < 0 || targetPosition.y >= cell.GetLength(1)) {
                return false;
            }

            if (cell[targetPosition.x, targetPosition.y] != null) {
                return false;
            }
        }

        return true;
    }

    public bool CanObjectBePlacedAtPosition(List<CellVector> shape, CellVector position) {
        CellVector targetPosition;

        foreach (CellVector cVector in shape) {
            targetPosition = position + cVector;

            if (targetPosition.x < 0 || targetPosition.x >= cell.GetLength(0)) {
                return false;
            } else if (targetPosition.y < 0 || targetPosition.y >= cell.GetLength(1)) {
                return false;
            }

            if (cell[targetPosition.x, targetPosition.y] != null) {
                return false;
            }
        }

        return true;
    }

    public void Do_Clear() {
    }

    //	M: View

    public void CellsView() {
        // Adds one sprite per grid cell under buildingsRootBuilding without clearing earlier ones;
        // CellsViewLocked clears them first.
        for (int y = 0; y < cell.GetLength(1); y++) {
            for (int x = 0; x < cell.GetLength(0); x++) {
                CellVector cVector = new CellVector(x, y);
                Vector3 position = CellVectorToWorldPosition(cVector);

                GameObject gridObject = new GameObject();

                var spriteRenderer = gridObject.AddComponent<SpriteRenderer>();
                Sprite spriteCell = ObjectPoolHandler.@get.GetSprite("cellSprite");
                spriteRenderer.sprite = spriteCell;
                spriteRenderer.material = LoadManager.LoadMaterial("atlas_others_mat", "Sprites/Atlases/atlas_others");

                gridObject.transform.position =   GOM.ZeroY(position);
                gridObject.transform.parent = GameObjectHandler.@get.buildingsRootBuilding.transform;
            }
        }
    }

    public void CellsViewLocked() {
        foreach (Transform itemRootBuilding in GameObjectHandler.@get.buildingsRootBuilding.transform) {
            Destroy(itemRootBuilding.gameObject);
        }

        // Draws only non-null cells, so both locked and occupied cells are shown.
        for (int y = 0; y < cell.GetLength(1); y++) {
            for (int x = 0; x < cell.GetLength(0); x++) {
                if (cell[x, y] != null) {
                    CellVector cVector = new CellVector(x, y);
                    Vector3 position = CellVectorToWorldPosition(cVector);

                    GameObject gridObject = new GameObject();

                    var spriteRenderer = gridObject.AddComponent<SpriteRenderer>();
                    Sprite spriteCell = ObjectPoolHandler.@get.GetSprite("cellSprite");
                    spriteRenderer.sprite = spriteCell;
                    spriteRenderer.material = LoadManager.LoadMaterial("atlas_others_mat", "Sprites/Atlases/atlas_others");
                    gridObject.transform.position =   GOM.ZeroY(position);
                    gridObject.transform.parent = GameObjectHandler.@get.buildingsRootBuilding.transform;
                }
            }
        }
    }
}
