/// <summary>
/// Plain data holder: ID, Level, ActionCount and a LevelUp flag.
/// </summary>
public class AchievementData
{
	public string ID;
	public int Level;
	public int ActionCount;
	public bool LevelUp;
}
