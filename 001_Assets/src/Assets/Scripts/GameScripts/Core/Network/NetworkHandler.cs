/*
 * Drives the client's connection start-up: it loads network settings, then signs in with stored
 * credentials or signs up for new ones. After a successful sign-in it reports completion to
 * GameHandler. A sign-up saves the returned credentials and restarts the flow. Loading data
 * arrives in a callback that hands the same response to several handlers, then finishes world
 * loading unless the game state is already GAME.
 */
using System.Collections;
using System.Collections.Generic;
using BGProtocol;
using BGLoadingData;
using UnityEngine;

public class NetworkHandler : MonoBehaviour
{
	public NetworkInit networkInit;
	public NetworkTypeData networkTypeData;

	private int XMLCount = 15;

	public static NetworkHandler get
	{
		get { return Singleton<NetworkHandler>.Instance; }
	}

	public void Initialization()
	{
		networkInit.Do_Load();
	}
	
	public void ConnectionStart()
	{
		// IsConnection always returns true, so this check never blocks.
		if (IsConnection)
		{
			if (UserHandler.get.data.IsExist)
			{
				SignIn();
			}
			else
			{
				SignUp();
			}
		}
	}
	
	public void SignIn()
	{
		BGClientHandler.get.SignIn(UserHandler.get.data.GetLogin, UserHandler.get.data.GetPassword, SignInComplete);
	}
	
	public void SignInComplete(object networkResponseData)
	{
		BGResponse response = networkResponseData as BGResponse;
		
		// Only id 1000000 counts as success, and the returned userPass becomes the access token
		// for later requests.
		if(response.id == 1000000)
		{ // Success
			BGClientHandler.get.SetAccessToken(response.userPass);
			
			ConnectionEnd();
		}
		else
		{ UIConnectionLost.get.DoVisible_ByType(); }
	}
    
    public void SignUp()
    {
		BGClientHandler.get.SignUp(SignUpComplete);
	}
	
	public void SignUpComplete(object networkResponseData)
	{
		BGResponse response = networkResponseData as BGResponse;
		UserTypeData userTypeData = UserHandler.get.data.UserTypeData_Create(response.userID, response.userPass);

        UserHandler.get.data.UserTypeData_Save(userTypeData);
        UserHandler.get.userTypeData = userTypeData;
		
		// Runs the flow again, which signs in if UserHandler.get.data.IsExist now reports both
		// credentials.
		ConnectionStart();
	}
	
	public void ConnectionEnd()
	{
		ReportConnectionComplete();
	}
	
	public void ReportConnectionComplete()
	{
		GameHandler.get.NetworkConnectionComplete();
	}
	
	#region Getter
		public void BGClientRequest_BGLoadingDataResponse()
		{
			BGClientHandler.get.GetLoadingData(UserHandler.get.data.GetLogin, BGClientResponse_BGLoadingDataResponse);
		}

		public void BGClientResponse_BGLoadingDataResponse(object networkResponseData)
		{
			StartCoroutine(BGClientResponse_BGLoadingDataResponseCoroutine(networkResponseData));
		}

		private IEnumerator BGClientResponse_BGLoadingDataResponseCoroutine(object networkResponseData)
		{
			BGLoadingDataResponse response = networkResponseData as BGLoadingDataResponse;
			
			BuildingHandler.get.Network_UpdateData(networkResponseData);
			ResourceHandler.get.Network_UpdateData(networkResponseData);
			LevelHandler.get.Network_UpdateData(networkResponseData);
			InventoryHandler.get.Network_UpdateData(networkResponseData);
			UserHandler.get.Network_UpdateData(networkResponseData);
			
			// An empty tutorial id keeps the current serverTutorialID.
			if(!string.IsNullOrEmpty(response.tutorial.id_tutorial))
			{ GameHandler.get.serverTutorialID = response.tutorial.id_tutorial; }
			
			// Neighbor data is fetched only from level 3 upward.
			if(LevelHandler.get.Level >= 3)
				{ CharacterNeighborHandler.get.Network_GetData(); }
			
			UIFarmName.get.Network_UpdateData(networkResponseData);
			
			if(GameHandler.get.gameState != GameState.GAME)
				GameHandler.get.WorldBuildingLoadComplete();

			// All of the work runs before this yield, in the coroutine's first frame.
			yield return null;
		}
		
		
		public bool IsConnection
		{
			get { return true; }
		}
	#endregion
}
