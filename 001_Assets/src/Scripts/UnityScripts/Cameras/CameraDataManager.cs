/*
 * Builds a CameraData from a CameraTypeData, turning the serializable start position into a
 * Vector3. LoadParameters then copies a CameraData's values into the referenced CameraHandler and
 * sets its main camera's size, so the first method's result is what the second one takes.
 */
using UnityEngine;

public class CameraDataManager : MonoBehaviour
{
    public CameraHandler cameraHandler;

    public CameraData GetDataFromTypeData(CameraTypeData typeData)
    {
        return new CameraData()
        {
            ID = typeData.ID,
            CameraType = typeData.CameraType,
            CameraMapType = typeData.CameraMapType,
            ZoomMin = typeData.ZoomMin,
            ZoomMax = typeData.ZoomMax,
            ZoomDefault = typeData.ZoomDefault,
            ZoomSpeed = typeData.ZoomSpeed,
            ZoomMinOutPercent = typeData.ZoomMinOutPercent,
            ZoomMaxOutPercent = typeData.ZoomMaxOutPercent,
            MoveSlowDownTime = typeData.MoveSlowDownTime,
            StartPosition = GOM.SerializableVectorToVector3(typeData.StartPosition),
            AnimationZoomMin = typeData.AnimationZoomMin,
            AnimationZoomMax = typeData.AnimationZoomMax
        };
    }

    // applies a camera's settings to the camera handler and the main camera
    public void LoadParameters(CameraData cameraData)
    {
        // Only the zoom, slow-down and start-position values reach the handler; the ID, camera and
        // map types and the animation zoom range stay in the CameraData.
        cameraHandler.zoomMin = cameraData.ZoomMin;
        cameraHandler.zoomMax = cameraData.ZoomMax;
        cameraHandler.zoomDefault = cameraData.ZoomDefault;
        cameraHandler.zoomSpeed = cameraData.ZoomSpeed;
        cameraHandler.zoomMinPercent = cameraData.ZoomMinOutPercent;
        cameraHandler.zoomMaxPercent = cameraData.ZoomMaxOutPercent;
        // The current zoom is set to the default, so every load resets the zoom instead of keeping
        // the previous one.
        cameraHandler.zoomCurrent = cameraData.ZoomDefault;
        cameraHandler.moveSlowDownTime = cameraData.MoveSlowDownTime;
        cameraHandler.cameraAniamationStartPosition = cameraData.StartPosition;
        // orthographicSize is half the view height, so ZoomDefault 10 shows 20 world units from
        // bottom to top.
        cameraHandler.mainCamera.orthographicSize = cameraData.ZoomDefault;
    }
}
