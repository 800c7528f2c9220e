using System;
using System.Xml.Serialization;

using UnityEngine;

/// <summary>
/// An (x, y) integer coordinate with some math operators.
/// </summary>

[System.Serializable]
public struct CellVector  {
    [System.Xml.Serialization.XmlAttribute]
    public int x;
    [System.Xml.Serialization.XmlAttribute]
    public int y;

    public CellVector(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    /// <summary>
    /// This static array is shared by every caller. CellHandler copies it into a new list before
    /// use.
    /// </summary>
    public static CellVector[] DefaultShape = new[] { new CellVector(0, 0) };

    /// <summary>
    /// Returns true if 'this' is _exactly_ the same as v2.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj != null && obj is CellVector) {
            // Equal when both x and y match, so a boxed CellVector compares by value.
            return (this == (CellVector)obj);
        }
        return false;
    }

    public override int GetHashCode()
    {
        return x << 16 + y;
    }

    /// <summary>
    /// Converts 'this' to a string with a given numeric format.
    /// </summary>
    public string ToString(string format)
    {
        return string.Format("({0}, {1})", x.ToString(format), y.ToString(format));
    }

    /// <summary>
    /// Returns the a nicely formatted string for the Grid position.
    /// </summary>
    public override string ToString()
    {
        // The ints are formatted with F1, so (3, 4) prints as "(3.0, 4.0)".
        return string.Format("({0:F1}, {1:F1})", x, y);
    }

	/// <summary>
    /// Zero-sized Grid location.
	/// </summary>
    public static CellVector zero { get { return new CellVector(0, 0); } }

    /// <summary>
    /// One-sized Grid location.
    /// </summary>
    public static CellVector one { get { return new CellVector(1, 1); } }


    public static CellVector operator +(CellVector g1, CellVector g2)
    {
        return new CellVector(g1.x + g2.x, g1.y + g2.y);
    }

    public static CellVector operator -(CellVector g1, CellVector g2)
    {
        return new CellVector(g1.x - g2.x, g1.y - g2.y);
    }

    public static bool operator ==(CellVector g1, CellVector g2)
    {
        if (g1.x != g2.x)
        {
            return false;
        }
        if (g1.y != g2.y)
        {
            return false;
        }
        return true;
    }

    public static bool operator !=(CellVector g1, CellVector g2)
    {
        return !(g1 == g2);
    }

    public static implicit operator Vector2(CellVector v)
    {
        return new Vector2(v.x, v.y);
    }

    /// <summary>
    /// Copies x and y straight into Vector3 x and y with z set to 0. This is not the isometric
    /// world position, which CellHandler.CellVectorToWorldPosition gives.
    /// </summary>
    public static implicit operator Vector3(CellVector v) {
        return new Vector3(v.x, v.y, 0);
    }
}
