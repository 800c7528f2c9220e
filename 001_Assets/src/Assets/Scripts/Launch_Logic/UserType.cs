/// <summary>
/// A friends-list entry; UserHandler builds helpers with the sprite name
/// ui_friends_menu_friend_slot_default_avatar as m_URLImage and the level as m_Experience, and the
/// GetType property hides object.GetType to return m_Type.
/// </summary>
public class UserType
{
	public string m_Login;
	public string name;
	public bool needHelp;
	public string m_Type;
	public string m_URLImage;
	public int m_Experience;
	public string facebookID;

	// the friend type (UIFriends reads it as userType.GetType)
	public new string GetType
	{
		get
		{
			return m_Type;
		}
	}

	public UserType()
	{
	}

	public UserType(string login, string userName, bool userNeedHelp, string type, string urlImage, int experience)
	{
		m_Login = login;
		name = userName;
		needHelp = userNeedHelp;
		m_Type = type;
		m_URLImage = urlImage;
		m_Experience = experience;
	}
}
