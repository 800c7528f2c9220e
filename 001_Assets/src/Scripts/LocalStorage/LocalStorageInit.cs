/*
 * Marks local storage as initialized on the first Do_Load; nothing is loaded here.
 */
using UnityEngine;

public class LocalStorageInit : MonoBehaviour
{
    private bool inited = false;

    public void Do_Load()
    {
        if (!inited)
        {
            inited = true;
        }
    }

    public void Do_Clear()
    {
        if (inited)
        {
        }
    }
}
