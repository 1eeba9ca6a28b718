/*
 * Each time the component is enabled, fires one projectile from the shoot point. About 15% of the
 * time it uses the rarer prefab zidan2, and otherwise zidan.
 */
using UnityEngine;

public class SnowAttack : MonoBehaviour
{
    public GameObject zidan;
    public GameObject zidan2;
    public GameObject shoot;
    public SpriteRenderer sprite;

    private void OnEnable()
    {
        if (Random.Range(0f, 1f) <= 0.15f)
        {
            GameObject bullet2 = Instantiate(zidan2, shoot.transform.position, Quaternion.identity);
            // A sorting order 50 above this sprite draws the projectile over the shooter's sprite.
            bullet2.GetComponent<SpriteRenderer>().sortingOrder = sprite.sortingOrder + 50;
            Rigidbody2D rb2 = bullet2.GetComponent<Rigidbody2D>();
            // Velocity is set only when the prefab has a Rigidbody2D; without one, this code
            // leaves the projectile where it spawned.
            if (rb2 != null)
            {
                rb2.velocity = new Vector2(3.5f, 0);
            }
        }
        else
        {
            GameObject bullet = Instantiate(zidan, shoot.transform.position, Quaternion.identity);
            bullet.GetComponent<SpriteRenderer>().sortingOrder = sprite.sortingOrder + 50;
            Rigidbody2D rb = bullet.GetComponent<Rigidbody2D>();
            if (rb != null)
            {
                rb.velocity = new Vector2(3.5f, 0);
            }
        }

    }
}
