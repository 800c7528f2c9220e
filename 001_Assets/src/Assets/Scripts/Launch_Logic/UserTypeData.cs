/*
 * Serializable holder of one account's Login and Password strings.
 */
using System;

[Serializable]
public class UserTypeData
{
	public string Login;
	public string Password;
}
