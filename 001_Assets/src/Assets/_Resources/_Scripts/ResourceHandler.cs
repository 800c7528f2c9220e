using UnityEngine;

// The player's gold and rubies; UIResource shows them.
public class ResourceHandler : MonoBehaviour
{
	public ResourceDataManager resourceDataManager;

	public int Gold;
	public int Ruby;

	public static ResourceHandler get
	{
		get
		{
			return Singleton<ResourceHandler>.Instance;
		}
	}

	public ResourceDataManager data
	{
		get
		{
			return resourceDataManager;
		}
	}

	// BGLoadingDataResponse.data.count: [0] gold, [1] rubies ([2] level, [3] XP, [6]/[7] barn/silo capacity, [4]/[5] not read).
	public void Network_UpdateData(object networkResponseData)
	{
		BGLoadingData.BGLoadingDataResponse response = networkResponseData as BGLoadingData.BGLoadingDataResponse;
		Gold = response.data.count[0];
		Ruby = response.data.count[1];
		UIResource.get.UI_DoUpdate_Value();
	}
}
