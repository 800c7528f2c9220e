/*
 * Serializable pair of a Level and a Count.
 */
using System;

[Serializable]
public class LevelTypeCount
{
	public int Level;
	public int Count;
}
