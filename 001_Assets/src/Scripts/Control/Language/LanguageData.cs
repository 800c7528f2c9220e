/// <summary>
/// Runtime text entry: one string for one ID in one language.
/// </summary>
public class LanguageData
{
    public string ID;
	public string Language;
	public string Text;
}
