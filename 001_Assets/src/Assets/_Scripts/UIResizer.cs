/*
 * Sets the UI root to scale with a fixed size taken from the smartphone detector. Awake first
 * broadcasts an anchor update, then Start sets the dimensions and restarts the UI camera.
 */
using UnityEngine;

public class UIResizer : MonoBehaviour 
{
	private SmartphoneDetector detector;
	private UIRoot uiRoot;
	private UIPanel uiPanel;
	private Vector2 rootDimensions;

	// Используем для инициализации
	void Start () 
	{
		detector = GetComponent<SmartphoneDetector>();
		uiRoot = GetComponent<UIRoot>();
		uiPanel = GetComponent<UIPanel>();

		rootDimensions = detector.RootDimensions();

		uiRoot.scalingStyle = UIRoot.Scaling.ConstrainedOnMobiles;
		uiRoot.manualHeight = (int)rootDimensions.y;
		uiRoot.manualWidth = (int)rootDimensions.x;
		UICamera.OnStart();
	}

	void Awake()
	{
		UIRoot.Broadcast ("UpdateAnchors");
	}
}
