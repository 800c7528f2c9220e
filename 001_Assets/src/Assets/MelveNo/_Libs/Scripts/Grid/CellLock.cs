using UnityEngine;
using System.Collections.Generic;

public class CellLock : CellObject {
    public CellLock() {
    }

    public CellVector Position { 
        get {
            return new CellVector(0, 0);
        } 
        set {

        }
    }

    public CellVector NewPosition {
        get {
            return new CellVector(0, 0);
        }
        set {

        }
    }

    /// <summary>
    /// Builds a new one-cell list on each read.
    /// </summary>
    public List<CellVector> Shape {
        get {
            List<CellVector> shape = new List<CellVector>();
            shape.Add(new CellVector(0, 0));
            return shape;
        }
        set {

        }
    }

    public string mType {
        get {
            return "unusable";
        }
        set {

        }
    }

    public void Dispose() {
    }

    public BuildingData data { get; set; }

    public object BuildingTypeObject { get; set; }

    public void Building_Common() {
    }
}
