/*
 * Sets up the shared CameraHandler state once and plays the opening zoom. Do_Load fills
 * camerasData from the camera XML list, applies entry "1", picks an input mode from the platform,
 * and seeds the map offset, drag border, mouse slots and parallax transforms before setting
 * inited. CameraInitializationAnimation locks the camera and tweens its orthographic size.
 * AnimatedZoomCameraEnd runs when that tween completes: it kills the tween, calls the caller's
 * callback and unlocks the camera. CameraTypeData is the serializable row shape read from the XML.
 */
using UnityEngine;
using Holoville.HOTween;
using System;
using System.Collections.Generic;

public class CameraInit : MonoBehaviour
{

    public bool inited = false;

    public void Do_Load()
    {
        // inited is set only at the very end, so if any step throws, the next call starts over
        // with a fresh dictionary.
        if (!inited)
        {
            // List of all camera data
            CameraHandler.get.camerasData = new Dictionary<string, CameraData>();

            // Load Camera xml data (CameraType.xml -> CameraData)
            if (!string.IsNullOrEmpty(StaticData.GAME_CAMERA_FILE_NAME))
            {
                // If the file name is empty nothing is loaded, and the later lookup of key "1"
                // then throws KeyNotFoundException.
                XMLManager<CameraTypeData> gmXML = new XMLManager<CameraTypeData>();
                List<CameraTypeData> allList = gmXML.Load(StaticData.GAME_CAMERA_FILE_NAME);
                foreach (CameraTypeData item in allList)
                {
                    CameraData cd = CameraHandler.get.data.GetDataFromTypeData(item);
                    // Dictionary.Add throws on a repeated key, so every CameraData built from the
                    // file needs a distinct ID.
                    CameraHandler.get.camerasData.Add(cd.ID, cd);
                }
            }
            // Load lobby parameters
            CameraHandler.get.data.LoadParameters(CameraHandler.get.camerasData["1"]);


            // Camera view input state on each platform
            if (Application.platform == RuntimePlatform.Android ||
                Application.platform == RuntimePlatform.IPhonePlayer ||
                Application.platform == RuntimePlatform.WP8Player ||
                Application.platform == RuntimePlatform.BlackBerryPlayer)
            {
                // Platforms matched by no branch, such as standalone players, leave
                // cameraInputState at whatever value it already holds.
                CameraHandler.get.cameraInputState = CameraInputState.MOBILE;
            }
            else if (Application.platform == RuntimePlatform.PS3 ||
                     Application.platform == RuntimePlatform.XBOX360)
            {
                CameraHandler.get.cameraInputState = CameraInputState.GAMEPAD;
            }
            else if (Application.platform == RuntimePlatform.WindowsEditor ||
                     Application.platform == RuntimePlatform.OSXEditor)
            {
                // Computer has default inputs
                CameraHandler.get.cameraInputState = CameraInputState.DESKTOP;
            }


            // Lobby camera position at the begining
            CameraHandler.get.mapOffset = (Vector2)MapHandler.get.CurrentMapPosition;
            // Move constrain border
            CameraHandler.get.moveConsrainBorder = new Vector2(CameraHandler.get.mapItemSize.x * 4.0f / 2.0f, CameraHandler.get.mapItemSize.y * 4.0f / 2.0f);


            // Inital mouse position
            CameraHandler.get.mMouse[0].pos = (Vector2)Input.mousePosition;
            // Slots 1 and 2 copy slot 0 into both pos and lastPos, and slot 0's own lastPos is not
            // set here. mMouse needs at least three entries. The border above is mapItemSize * 4 /
            // 2, which is twice the item size: (100, 50) gives (200, 100).
            for (int i = 1; i < 3; ++i)
            {
                CameraHandler.get.mMouse[i].pos = CameraHandler.get.mMouse[0].pos;
                CameraHandler.get.mMouse[i].lastPos = CameraHandler.get.mMouse[0].pos;
            }
            // Inital touch position
            CameraHandler.get.lastTouchPosition = CameraHandler.get.mMouse[0].pos;

            // Load parallax objects
            foreach (Transform item in MapHandler.get.mapViewTool.gameObject.transform.FindChild("parallax"))
            {
                // Transforms are appended without clearing, and Do_Clear only resets inited, so
                // loading again after a clear adds the same children a second time.
                CameraHandler.get.parralaxObjects.Add(item);
            }
            inited = true;
        }
    }

    public void Do_Save()
    {

    }

    public void Do_Clear()
    {
        if (inited)
        {
            inited = false;
        }
    }

    public void CameraInitializationAnimation(System.Action returnMethod)
    {
        // Animated zoom camera from begining
        CameraHandler.get.cameraLock = true;
        // The camera starts at the configured position at zoomMax and is tweened down to zoomMin
        // over 1.5 seconds. cameraLock stays true until AnimatedZoomCameraEnd runs.
        CameraHandler.get.mainCamera.transform.localPosition = CameraHandler.get.cameraAniamationStartPosition;
        CameraHandler.get.mainCamera.orthographicSize = CameraHandler.get.zoomMax;

        // Storage move id
        CameraHandler.get.cameraAnimationMoveID = GOM.RandomString();
        // The same random id serves as the HOTween Id and as parms[0], so the completion handler
        // can kill this exact tween. parms[1] carries the caller's callback.
        HOTween.To(CameraHandler.get.mainCamera, 1.5f, new TweenParms()
            .Prop("orthographicSize", CameraHandler.get.zoomMin)
            .Ease(EaseType.Linear)
            .OnComplete(AnimatedZoomCameraEnd, new object[2] { CameraHandler.get.cameraAnimationMoveID, returnMethod })
            .Id(CameraHandler.get.cameraAnimationMoveID)
        );
    }

    public void AnimatedZoomCameraEnd(TweenEvent e)
    {
        if (((object[])e.parms != null) && ((object[])e.parms).Length > 1)
        {
            if (((object[])e.parms)[0] != null)
            {
                string d_id = ((object[])e.parms)[0] as string;
                // Delete tween with this id
                GOM.HTIDKill(d_id);
            }
            if (((object[])e.parms)[1] != null)
            {
                Action returnMethod = ((object[])e.parms)[1] as Action;
                // The callback runs while cameraLock is still true, and if it throws, the lock is
                // not released.
                returnMethod();
            }
        }
        CameraHandler.get.cameraLock = false;
    }
}

// Camera type data
[Serializable]
public class CameraTypeData
{
    public string ID;                               // Unique ID
    public string CameraType;                       // Camera loader type
    public string CameraMapType;                    // Camera inital map type
    public int ZoomMin;                             // Zoom out
    public int ZoomMax;                             // Zoom In
    public int ZoomDefault;                         // Zoom default
    public int ZoomSpeed;                           // Zoom Speed
    public int ZoomMinOutPercent;                   // Zoom minimum out percent
    public int ZoomMaxOutPercent;                   // Zoom maximum out percent    
    public float MoveSlowDownTime;                  // Move slow down time   
    public SerializableVector StartPosition;        // Camera inital position
    public float AnimationZoomMin;
    public float AnimationZoomMax;
}
