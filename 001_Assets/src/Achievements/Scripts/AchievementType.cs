/*
 * Two data shapes for achievements: a bare ID, level and type triple, and the full definition
 * record that AchievementInit loads from XML and that AchievementHandler matches game actions
 * against.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

public class AchievementType {
	public string ID;
	public int Level;
	public string Type;
}

[Serializable]
public class AchievementTypeData {

	public AchievementTypeData() {}
	public int Priority {
		get;
		set;
	}
	public string Name {
		get;
		set;
	}

	public string ID {
		get;
		set;
	}
	
	public string DescriptionID {
		get;
		set;
	}
	public int Level {
		get;
		set;
	}
	public string Action {
		get;
		set;
	}
	
	public string ActionType {
		get;
		set;
	}
	
	public string ActionID {
		get;
		set;
	}
	/// <summary>
	/// Thresholds read by AchvCheck: the entry at Level + 1 is the count that must be exceeded to
	/// reach the next level.
	/// </summary>
	public List<int> ActionCount {
		get;
		set;
	}
	public List<string> ActionData {
		get;
		set;
	}
	public List<int> SecondTimeLimits {
		get;
		set;
	}
	public List<int> Exp {
		get;
		set;
	}
	public List<int> RubyReward {
		get;
		set;
	}
	public List<int> Points {
		get;
		set;
	}
	public List<string> IconExportName {
		get;
		set;
	}
}
