/*
 * Spawns one zidan at shoot on each enable and raises its sorting order 50 above sprite's, so 10
 * becomes 60 and it draws over sprite. If it has a Rigidbody2D, it is sent along x at speed; the
 * prefab must carry a SpriteRenderer.
 */
using UnityEngine;

public class plantatk : MonoBehaviour
{
    public GameObject zidan;
    public GameObject shoot;
    public float speed;

    public SpriteRenderer sprite;

    private void OnEnable()
    {
        GameObject obj = Instantiate(zidan, shoot.transform.position, Quaternion.identity);

        obj.GetComponent<SpriteRenderer>().sortingOrder = sprite.sortingOrder + 50;

        Rigidbody2D rb = obj.GetComponent<Rigidbody2D>();

        if (rb != null)
        {
            rb.velocity = new Vector2(speed, 0); // 设置速度
        }
    }
}
