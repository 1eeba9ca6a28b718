/*
 * Pod projectile bound to one zombie through SetTarget: it spins, ignores every other zombie it
 * touches and, on reaching its target, deals damage and may kill it. It then bursts into eight
 * randomly aimed bullets at speed 5 and destroys itself. Boom produces the same burst without
 * damage, and the pod removes itself once its target is gone.
 */
using UnityEngine;

public class Peascodbullet : MonoBehaviour
{
    public float bulletDamage;
    public GameObject 粒子;
    public GameObject bulletPrefab;
    private Transform targetTransform;
    private Vector3 targetPosition;




    // Unity的Start方法 固定名称  在第一帧之前调用
    private void Start()
    {

    }
    // OnTriggerEnter2D 每当有碰撞器进入绑定了碰撞器的对象中时触发的方法 collision是碰撞进来的物体的碰撞体
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Zombies") // 碰撞的物体如果Tag为Zombies时执行
        {
            if (collision.transform != targetTransform)
            {
                // Contact with any zombie other than the assigned target is ignored and the pod
                // keeps flying.
                return;

            }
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

            for (int i = 0; i < 8; i++)
            {
                // 生成子弹
                GameObject bullet = Instantiate(bulletPrefab, transform.position, Quaternion.identity);

                // 随机角度，单位为度
                float randomAngle = Random.Range(0f, 360f);
                Vector2 direction = new Vector2(Mathf.Cos(randomAngle * Mathf.Deg2Rad), Mathf.Sin(randomAngle * Mathf.Deg2Rad));

                // 设置子弹速度
                bullet.GetComponent<Rigidbody2D>().velocity = direction * 5f;
            }
            // 个体被销毁
            Destroy(gameObject);
        }

    }
    void Update()
    {
        // 每当子弹被生成就让子弹进行旋转运动
        transform.Rotate(Vector3.forward, 360f * Time.deltaTime);
        // targetTransform stays null until SetTarget runs, so SetTarget must be called right after
        // instantiation or the pod is destroyed in its first Update. A destroyed target also
        // compares equal to null under Unity's object equality.
        if (targetTransform == null)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Same eight-bullet burst as a hit, but it touches no zombie and deals no damage.
    /// </summary>
    public void Boom()
    {
        // 创建粒子
        Instantiate(粒子, transform.position, Quaternion.identity);

        for (int i = 0; i < 8; i++)
        {
            // 生成子弹
            GameObject bullet = Instantiate(bulletPrefab, transform.position, Quaternion.identity);

            // 随机角度，单位为度
            float randomAngle = Random.Range(0f, 360f);
            Vector2 direction = new Vector2(Mathf.Cos(randomAngle * Mathf.Deg2Rad), Mathf.Sin(randomAngle * Mathf.Deg2Rad));

            // 设置子弹速度
            bullet.GetComponent<Rigidbody2D>().velocity = direction * 5f;
        }
        // 个体被销毁
        Destroy(gameObject);
    }

    /// <summary>
    /// Both values are stored, but only the transform decides hits and lifetime in this class.
    /// </summary>
    public void SetTarget(Transform newTargetTransform, Vector3 newTargetPosition)
    {
        targetTransform = newTargetTransform;
        targetPosition = newTargetPosition;
    }
}
