/*
 * Loads Material assets from Resources by folder and name, and caches each one under its combined
 * path for the rest of the run.
 */
using UnityEngine;
using System.Collections.Generic;

public static class LoadManager
{
    private static Dictionary<string, Material> materials = new Dictionary<string, Material>();

    // the material kept beside its atlas (Resources/<atlasPath>/<materialName>), loaded once
    public static Material LoadMaterial(string materialName, string atlasPath)
    {
        string path = atlasPath + "/" + materialName;
        Material material;
        // A cached null also triggers a new load, so a failed or destroyed material is tried again
        // instead of returned as null.
        if (!materials.TryGetValue(path, out material) || material == null)
        {
            material = Resources.Load(path, typeof(Material)) as Material;
            materials[path] = material;
        }
        return material;
    }
}
