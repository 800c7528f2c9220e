/*
 * A serializable pair of a resource type name and its amount.
 */
using System;

[Serializable]
public class ResourceTypeData
{
	public string Type;
	public int Value;
}
