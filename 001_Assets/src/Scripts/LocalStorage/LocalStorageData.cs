/*
 * Snapshot of user, tutorial, settings and achievement state that is written to and read from
 * player preferences as one XML document.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class LocalStorageData
{
	public virtual UserTypeData userData { get; set; }
	public virtual List<TutorialData> tutorialData { get; set; }
    public virtual SettingsData settingsData { get; set; }
    public virtual List<AchievementData> achievementData { get; set; }
    public virtual List<AchievementActionData> achievementsActionData { get; set; }
}
