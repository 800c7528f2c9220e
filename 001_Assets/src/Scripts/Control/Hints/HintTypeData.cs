/*
 * Serializable hint record as read from the hints file.
 */
using System;

[Serializable]
public class HintTypeData
{
    public string ID;
    public string Text;
	public int RequireLevelMin;
	public int RequireLevelMax;
	public bool Disabled;
}
