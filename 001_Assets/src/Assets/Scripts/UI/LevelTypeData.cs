using System;

// One row of Game_LevelData: the experience a player needs at Level to reach the next level.
[Serializable]
public class LevelTypeData
{
	public int Level;
	public int Experience;
}
