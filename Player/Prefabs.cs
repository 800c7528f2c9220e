// The start: the prefabs the code instantiates or finds by name, built with just the children and components it looks up.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Prefabs
{
	// name:Component,Component{child child{...}}; art is a blank placeholder.
	static readonly string[] Specs = {
	};

	/// <summary>Registers every prefab with the engine's Resources under Prefabs/, as the game's Resources folder held them.</summary>
	public static void Register()
	{
		foreach (string spec in Specs)
		{
			int i = 0;
			GameObject prefab = Make(null, spec, ref i);
			Resources.Register("Prefabs/" + prefab.name, prefab);
		}
	}

	/// <summary>Builds the object a spec describes under parent (or as a root), reading from spec[i].</summary>
	public static GameObject Make(GameObject parent, string spec, ref int i)
	{
		while (i < spec.Length && spec[i] == ' ') i++;
		int start = i;
		while (i < spec.Length && " :{}".IndexOf(spec[i]) < 0) i++;
		GameObject go = new GameObject(spec.Substring(start, i - start));
		if (parent != null) go.transform.SetParent(parent.transform, false);
		if (i < spec.Length && spec[i] == ':')
		{
			start = ++i;
			while (i < spec.Length && " {}".IndexOf(spec[i]) < 0) i++;
			foreach (string c in spec.Substring(start, i - start).Split(','))
				go.AddComponent(Type(c));
		}
		if (i < spec.Length && spec[i] == '{')
		{
			i++;
			while (true)
			{
				while (i < spec.Length && spec[i] == ' ') i++;
				if (i >= spec.Length || spec[i] == '}') { i++; break; }
				Make(go, spec, ref i);
			}
		}
		return go;
	}

	static Type Type(string name)
	{
		return new[] { typeof(GameObject).Assembly, typeof(UILabel).Assembly, typeof(GameLogic).Assembly }
			.Select(a => a.GetTypes().FirstOrDefault(t => t.Name == name)).First(t => t != null);
	}
}
