using System.Collections.Generic;
using UnityEngine;

// The player's account (login and password kept in PlayerPrefs BGLogin/BGPass) and the farm on screen: own or a friend's.
public class UserHandler : MonoBehaviour
{
	public UserDataManager userDataManager;

	public UserTypeData userTypeData;

	public List<string> facebookFriendsIDs = new List<string>();

	public bool fromNewspaper;

	public static UserHandler get
	{
		get
		{
			return Singleton<UserHandler>.Instance;
		}
	}

	public UserDataManager data
	{
		get
		{
			return userDataManager;
		}
	}

	public void Initialization()
	{
		if (PlayerPrefs.HasKey("BGLogin"))
		{
			userTypeData = data.UserTypeData_Create(PlayerPrefs.GetString("BGLogin"), PlayerPrefs.GetString("BGPass"));
		}
		else
		{
			// first run: the account the data file holds (empty: sign up)
			List<UserTypeData> users = new XMLManager<UserTypeData>().Load(StaticData.NETWORK_USER_DATA_FILE_NAME);
			userTypeData = (users != null && users.Count > 0) ? users[0] : null;
		}
	}

	// The player's own farm was loaded: who helped the player (helpers) and which followed friends need help
	// (follows) go to the friends list, as the notification answer does later.
	public void Network_UpdateData(object networkResponseData)
	{
		BGLoadingData.BGLoadingDataResponse response = networkResponseData as BGLoadingData.BGLoadingDataResponse;
		fromNewspaper = false;

		List<UserType> helpers = new List<UserType>();
		for (int i = 0; response.helpers != null && i < response.helpers.id_friend.Count; i++)
		{
			UserType helper = new UserType(response.helpers.id_friend[i], response.helpers.farmName[i], response.helpers.needHelp[i], TypesData.FRIEND_TYPE_HELPER, "ui_friends_menu_friend_slot_default_avatar", response.helpers.level[i]);
			helper.facebookID = response.helpers.facebookID[i];
			helpers.Add(helper);
		}
		List<string> needHelpFriendIDs = new List<string>();
		for (int i = 0; response.follows != null && i < response.follows.id_friend.Count; i++)
		{
			if (response.follows.needHelp[i])
				needHelpFriendIDs.Add(response.follows.id_friend[i]);
		}
		UIFriends.get.data.UpdateNeedHelp(needHelpFriendIDs, helpers);
	}

	// Visit a friend's farm (from the friends list, or from a newspaper advert, which then opens the friend's shop).
	public void Network_LoadUserMap(string userId, bool fromNewspaper)
	{
		BGClientHandler.get.GetLoadingDataFriend(data.GetLogin, userId, delegate(object networkResponseData)
		{
			this.fromNewspaper = fromNewspaper;
			UIUserMap.get.friendId = userId;
			UIRoadsideShop.get.isFriend = true;
			Map_Replace(networkResponseData);
			UIUserMap.get.UI_DoVisible_ByFriend(userId, false);
		});
	}

	// Back home.
	public void Network_LoadMainUserMap()
	{
		BGClientHandler.get.GetLoadingData(data.GetLogin, delegate(object networkResponseData)
		{
			fromNewspaper = false;
			UIUserMap.get.UI_DoHide();
			UIRoadsideShop.get.isFriend = false;
			Map_Replace(networkResponseData);
		});
	}

	// Only the map changes hands (buildings, crops, animals, products); gold, level and storage stay the player's.
	private void Map_Replace(object networkResponseData)
	{
		BuildingHandler.get.buildingInit.Do_Clear();
		CellHandler.get.cellInit.Do_Clear();
		CellHandler.get.Initialization();
		BuildingHandler.get.Initialization();
		BuildingHandler.get.Network_UpdateData(networkResponseData);
	}
}
