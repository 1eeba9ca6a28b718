/*
 * Spinning nut projectile that damages every zombie it touches and is not destroyed on contact.
 * Each hit gives it a new heading at the same speed, so one nut can strike several zombies.
 */
using UnityEngine;

public class BulletNut : MonoBehaviour
{
    public float bulletDamage;
    private Rigidbody2D rb;
    private AudioSource audio;


    // Unity的Start方法 固定名称  在第一帧之前调用
    private void Start()
    {
        // 组件获取 每当子弹生成时就刷新子弹组件
        rb = GetComponent<Rigidbody2D>();
        // Both components must exist on the prefab, because the trigger handler uses them without
        // null checks.
        audio = GetComponent<AudioSource>();
    }
    // OnTriggerEnter2D 每当有碰撞器进入绑定了碰撞器的对象中时触发的方法 collision是碰撞进来的物体的碰撞体
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Zombies") // 碰撞的物体如果Tag为Zombies时执行
        {
            audio.Play();
            collision.GetComponent<HPcontrol>().Highlight();
            collision.GetComponent<HPcontrol>().TakeDamage(bulletDamage);
            if (collision.GetComponent<HPcontrol>().GetHp() <= 0)
            {
                collision.GetComponent<HPcontrol>().Die();
            }
             // 获取当前速度大小
            float speed = rb.velocity.magnitude;

            // 计算当前速度的方向角度（转换为角度制）
            Vector2 direction = rb.velocity.normalized;
            // Atan2 gives the heading in degrees from -180 to 180, where 0 means moving right.
            float currentAngle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;

            // 选择转折角度
            float deflectAngle = 0;
            // The 0.1-degree tolerance absorbs float error. The rotation below turns the vector by
            // deflectAngle minus currentAngle, so the new heading equals deflectAngle itself. A
            // nut moving at 45 degrees goes straight down (-90), one at -45 goes straight up, and
            // any other, such as one moving right at 0, leaves at +45 or -45 at random.
            if (Mathf.Abs(currentAngle - 45) < 0.1f) // 检查是不是45度
            {
                deflectAngle = -90;
            }
            else if(Mathf.Abs(currentAngle + 45) < 0.1f)
            {
                deflectAngle = 90;
            }
            else
            {
                deflectAngle = Random.value > 0.5f ? 45 : -45;
            }
            
            // 计算新的速度方向
            Quaternion rotation = Quaternion.AngleAxis(deflectAngle - currentAngle, Vector3.forward);
            Vector2 newDirection = rotation * direction;

            // 应用新方向并保持速度大小
            rb.velocity = newDirection * speed;
        }
        
    }
    /// <summary>
    /// 360 degrees times deltaTime is one full turn per second, whatever the frame rate.
    /// </summary>
    void Update()
    {
        // 每当子弹被生成就让子弹进行旋转运动
        transform.Rotate(Vector3.forward, 360f * Time.deltaTime);
    }

}
