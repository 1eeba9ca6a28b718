/*
 * When a collider tagged Zombies enters this trigger, the bullet flashes the target, applies
 * bulletDamage through its HPcontrol, and calls Die if health is zero or below. It then spawns 粒子
 * at its own position and destroys itself.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{

    public float bulletDamage; // 添加伤害值字段
    public GameObject 粒子;
    void Start()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // 检查碰撞的对象是否为僵尸
        if (collision.gameObject.tag == "Zombies")
        {
            // The collider is turned off first so that no further trigger contacts are reported
            // for this bullet before the deferred Destroy runs.
            GetComponent<Collider2D>().enabled = false;
            // 对僵尸造成伤害
            collision.GetComponent<HPcontrol>().Highlight();
            collision.GetComponent<HPcontrol>().TakeDamage(bulletDamage);
            if (collision.GetComponent<HPcontrol>().GetHp() <= 0)
            {
                collision.GetComponent<HPcontrol>().Die(); // 僵尸死亡

            }
            Instantiate(粒子, transform.position, Quaternion.identity);
            Destroy(gameObject);
            // 销毁子弹
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
