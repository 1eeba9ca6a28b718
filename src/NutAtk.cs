/*
 * Fires one shot per enable: a copy of zidan appears at shoot's position and, if it has a
 * Rigidbody2D, moves horizontally at speed, going left when speed is negative.
 */
using UnityEngine;

public class NutAtk : MonoBehaviour
{
    public GameObject zidan;
    public GameObject shoot;
    public float speed;

    private void OnEnable()
    {
        GameObject obj = Instantiate(zidan, shoot.transform.position, Quaternion.identity);
        Rigidbody2D rb = obj.GetComponent<Rigidbody2D>();
        
        if (rb != null)
        {
            rb.velocity = new Vector2(speed, 0); // 设置速度
        }
    }
}
