/*
 * Destroys any object tagged "Bullet" that enters this object's 2D trigger.
 */
using DG.Tweening;
using UnityEngine;

public class Destroyer : MonoBehaviour
{
   
    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Bullet")
        {
            Destroy(col.gameObject);
        }
    }


}
