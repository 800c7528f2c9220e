/*
 * Serializable x, y, z float triple, used for the waypoint lists in VFXTypeData.
 */
using System;

[Serializable]
public class SerializableVector
{
    public float x;
    public float y;
    public float z;
}
