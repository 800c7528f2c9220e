/*
 * Wraps the user's stored login and password: checks that both are present, reads them, builds a
 * new record and writes one to PlayerPrefs.
 */
using UnityEngine;

public class UserDataManager : MonoBehaviour
{
	public UserHandler userHandler;

	public bool IsExist { get { return userHandler.userTypeData != null && !string.IsNullOrEmpty(userHandler.userTypeData.Login) && !string.IsNullOrEmpty(userHandler.userTypeData.Password); } }
	
	/// <summary>
	/// Reading these with no userTypeData throws NullReferenceException, and IsExist covers that
	/// case.
	/// </summary>
	public string GetLogin { get { return userHandler.userTypeData.Login; } }
	
    public string GetPassword { get { return userHandler.userTypeData.Password; } }

    public void UserTypeData_Save(UserTypeData userTypeData)
    {
        PlayerPrefs.SetString("BGLogin", userTypeData.Login);
        PlayerPrefs.SetString("BGPass", userTypeData.Password);
        // Save writes both keys to disk right away.
        PlayerPrefs.Save();
    }

    public UserTypeData UserTypeData_Create(string userLogin, string userPassword)
    {
        UserTypeData userTypeData = new UserTypeData();
        userTypeData.Login = userLogin;
        userTypeData.Password = userPassword;
        return userTypeData;
    }
}
