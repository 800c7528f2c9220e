/*
 * MonoBehaviour with only an empty constructor and no fields or behaviour.
 */
using UnityEngine;

public class ApplicationTypeData : MonoBehaviour {

    #region instance

        public ApplicationTypeData() {}

    #endregion 

}
