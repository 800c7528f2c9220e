/*
 * Setting getColliderVectors copies path 0 of the attached PolygonCollider2D into vecs on the next
 * Update, then clears the flag.
 */
using UnityEngine;

public class PolygonColliderUtils : MonoBehaviour {

    public Vector2[] vecs;
    public bool getColliderVectors;

    public void Update()
    {
        if (getColliderVectors)
        {
            PolygonCollider2D pCol = transform.GetComponent<PolygonCollider2D>();
            vecs = pCol.GetPath(0);
            getColliderVectors = false;
        }
    }
}
