/*
 * Empty component: Start and Update do nothing.
 */
using UnityEngine;

public class CameraViewDataManager : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
