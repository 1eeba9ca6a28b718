/*
 * Frost pea for a single hit: the first zombie it touches is slowed, highlighted and damaged, and
 * killed if its HP is zero or less. Then 粒子 spawns and the pea destroys itself.
 */
using UnityEngine;

public class BulletSnow : MonoBehaviour
{
    public float bulletDamage;
    public GameObject 粒子;




    // Unity的Start方法 固定名称  在第一帧之前调用
    private void Start()
    {

    }
    // OnTriggerEnter2D 每当有碰撞器进入绑定了碰撞器的对象中时触发的方法 collision是碰撞进来的物体的碰撞体
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Slow is called before the damage, so even a killing hit slows first. The collider is
        // disabled so this pea cannot register a second zombie.
        if (collision.gameObject.tag == "Zombies") // 碰撞的物体如果Tag为Zombies时执行
        {
            // 关闭碰撞体
            GetComponent<Collider2D>().enabled = false;
            // 僵尸减速
            collision.GetComponent<HPcontrol>().Slow();
            // 僵尸高亮
            collision.GetComponent<HPcontrol>().Highlight();
            // 僵尸受伤
            collision.GetComponent<HPcontrol>().TakeDamage(bulletDamage);
            // 僵尸死亡
            if (collision.GetComponent<HPcontrol>().GetHp() <= 0)
            {
                collision.GetComponent<HPcontrol>().Die();
            }

            // 创建粒子
            Instantiate(粒子, transform.position, Quaternion.identity);
            // 个体被销毁
            Destroy(gameObject);
        }
    }
}
