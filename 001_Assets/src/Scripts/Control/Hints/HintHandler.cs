/*
 * Holds the hint table keyed by hint ID and exposes one shared instance; Initialization hands
 * loading to the attached HintInit, which fills HintsData.
 */
using System.Collections.Generic;
using UnityEngine;

public class HintHandler : MonoBehaviour
{
    public HintInit hintsInit;
    public HintDataManager hintsDataManager;
    public Dictionary<string, HintData> HintsData;
    
    public static HintHandler get
    {
        get
        {
            return Singleton<HintHandler>.Instance;
        }
    }

    public void Initialization()
    {
        hintsInit.Do_Load();
    }

    public HintDataManager data { get { return hintsDataManager; } }
	
}
