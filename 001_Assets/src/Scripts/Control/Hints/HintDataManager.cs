/*
 * Copies hint type records into HintData and picks a hint for the player's level.
 * GetHintAndReturnMethodStart filters the handler's loaded hints and passes the text of a random
 * match to a callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HintDataManager : MonoBehaviour
{
    public HintHandler hintHandler;

    public HintData TypeDataToData(HintTypeData typeData)
    {
        return new HintData()
        {
            ID = typeData.ID,
            Text = typeData.Text,
            RequireLevelMin = typeData.RequireLevelMin,
            RequireLevelMax = typeData.RequireLevelMax,
            Disabled = typeData.Disabled
        };
    }

    // picks a random hint for the player's level and hands its text to the caller
    public void GetHintAndReturnMethodStart(Action<string> returnMethod)
    {
        int level = LevelHandler.get.Level;
        List<HintData> hints = new List<HintData>();
        foreach (HintData hint in hintHandler.HintsData.Values)
        {
            // Both bounds are inclusive: with min 3 and max 5, levels 3, 4 and 5 qualify, and
            // disabled hints never do.
            if (!hint.Disabled && level >= hint.RequireLevelMin && level <= hint.RequireLevelMax)
                hints.Add(hint);
        }
        // With no match or a null callback nothing is called. Range's upper bound is exclusive, so
        // the index runs from 0 to Count-1.
        if (hints.Count > 0 && returnMethod != null)
            returnMethod(hints[UnityEngine.Random.Range(0, hints.Count)].Text);
    }
}
