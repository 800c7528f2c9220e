/// <summary>
/// Plain data holder with public ID, Type, Level and Count fields.
/// </summary>
public class AchievementActionData
{
	public string ID;
	public string Type;
	public int Level;
	public int Count;
}
