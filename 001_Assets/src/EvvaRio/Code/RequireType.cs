/*
 * One upgrade material: its id and the amount it needs per upgrade.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class RequireType
{
	public string requireId;
	public List<int> countByIncreaseCount;
}
