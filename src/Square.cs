/*
 * Each frame, marks the square as occupied (占有) exactly when some object is parented under it.
 */
using UnityEngine;

public class Square : MonoBehaviour
{
    public bool 占有;
    public int 层数;
    private void Update()
    {
        if (transform.childCount > 0)
        {
            占有 = true;
        }
        else
        {
            占有 = false;
        }
    }
}
