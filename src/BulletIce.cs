/*
 * Ice pea for a single hit: the first zombie it touches is slowed, highlighted and damaged. If
 * that leaves the zombie at 500 HP or less, it is killed outright and a 冰雕 object appears in its
 * place. The bullet then leaves a 粒子 effect and destroys itself.
 */
using UnityEngine;

public class BulletIce : MonoBehaviour
{
    public float bulletDamage;
    public GameObject 粒子;
    public GameObject 冰雕;




    // Unity的Start方法 固定名称  在第一帧之前调用
    private void Start()
    {
        
    }
    // OnTriggerEnter2D 每当有碰撞器进入绑定了碰撞器的对象中时触发的方法 collision是碰撞进来的物体的碰撞体
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The collider is switched off first so that further trigger contacts in the same physics
        // step cannot apply this bullet again. The freeze kill below uses a threshold of 500
        // instead of 0: a zombie at 600 HP hit for 120 drops to 480 and is turned into 冰雕 at once.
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
            // 如果僵尸血量小于等于500时
            if (collision.GetComponent<HPcontrol>().GetHp() <= 500)
            {
                // 僵尸没头
                collision.GetComponent<HPcontrol>().hasHead = false;
                // 僵尸死亡前计时为0
                collision.GetComponent<HPcontrol>().dieTime = 0;
                // 僵尸死亡
                collision.GetComponent<HPcontrol>().Die();
                // 寻找子物体名字为生成灰的子物体
                Transform point = collision.transform.Find("生成灰");
                // 生成灰存储点（默认为僵尸当前物体的位置）
                Vector3 p = collision.transform.position;
                // Without a child named 生成灰, the statue spawns at the zombie's own pivot.
                if(point!= null)
                {
                    
                    p = point.position;
                }
                // 生成冰雕
                GameObject spawnedObject = Instantiate(冰雕, p, Quaternion.identity);
                // Only a 冰雕 prefab with its own SpriteRenderer gets its draw order adjusted.
                if (spawnedObject.GetComponent<SpriteRenderer>() != null)
                {
                    // 有sorting group组件的话
                    var composite = collision.gameObject.GetComponent<UnityEngine.Rendering.SortingGroup>();
                    if (composite != null)
                    {
                        // One below the zombie's SortingGroup order, so group 12 gives 11 and the
                        // statue draws just behind the zombie's sprites. Without a SortingGroup,
                        // the prefab's own order stays.
                        spawnedObject.GetComponent<SpriteRenderer>().sortingOrder = composite.sortingOrder - 1;
                    }
                }
            }
            // 创建粒子
            Instantiate(粒子, transform.position, Quaternion.identity);
            // 个体被销毁
            Destroy(gameObject);
        }
    }
}
