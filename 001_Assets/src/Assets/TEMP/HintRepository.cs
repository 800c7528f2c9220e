/// <summary>
/// Plain hint record: an ID, text, a level range and a disabled flag.
/// </summary>
public class HintData
{
	public string ID;
	public string Text;
	public int RequireLevelMin;
	public int RequireLevelMax;
	public bool Disabled;

	public HintData() {
	}
}
