/*
 * Serializable holder of the experience added for a purchase.
 */
using System;

[Serializable]
public class LevelType
{
	public int AddedExperienceForBuy;
}
