/// <summary>
/// Component holding a reference to the ApplicationHandler and exposed through its data property.
/// </summary>
public class ApplicationDataManager: UnityEngine.MonoBehaviour {
	public ApplicationHandler applicationHandler;
	public ApplicationDataManager() {}
}
