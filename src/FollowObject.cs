/*
 * Copies a target's x and y each frame, keeps its own depth, and destroys itself once the target
 * is gone.
 */
using UnityEngine;

public class FollowObject : MonoBehaviour
{
    public Transform ObjToCopy;
    void Update()
    {
        if(ObjToCopy == null)
        {
            Destroy(gameObject);
            return;
        }
        transform.position = new Vector3(ObjToCopy.position.x, ObjToCopy.position.y, transform.position.z);
    }
}
