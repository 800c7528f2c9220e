using UnityEngine;

public class TouchController : MonoBehaviour {
	private readonly ITouchProvider _provider;
	public TouchController()
	{
	}
	
	/// <summary>
	/// Reads the provider's current touch data on each access, with no local copy.
	/// </summary>
	private TouchData currentTouchData
	{
		get
		{
			return _provider.currentTouchData;
		}
	}
	void Init()
	{
	}
	/// <summary>
	/// Hands processing to the provider on each call.
	/// </summary>
	void mUpdate() {
		_provider.Process();
	}
}
