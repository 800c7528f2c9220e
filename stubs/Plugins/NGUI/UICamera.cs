// Stand-in for NGUI UICamera: input does not go through NGUI's camera here (CameraHandler reads Input), so starting it sets nothing up.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static void OnStart() {}
}
