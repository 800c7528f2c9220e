/*
 * Plain record of one camera's settings, built from CameraTypeData and applied by
 * CameraDataManager.
 */
using UnityEngine;

public class CameraData
{
    public string ID;
    public string CameraType;
    public string CameraMapType;
    public int ZoomMin;
    public int ZoomMax;
    public int ZoomDefault;
    public int ZoomSpeed;
    public int ZoomMinOutPercent;
    public int ZoomMaxOutPercent;
    public float MoveSlowDownTime;
    public Vector3 StartPosition;
    public float AnimationZoomMin;
    public float AnimationZoomMax;
}
