/*
 * Moves an enemy left with a vertical bob through its Rigidbody2D and attacks the first
 * wall-tagged, non-box collider just ahead of it. Update moves while move is set and HP is
 * positive. CheckForTarget then chooses between attacking, which clears move, and moving again,
 * with a cooldown timer spacing hits. At zero HP the collider is switched off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pigs : MonoBehaviour
{
    public float speed;
    private Animator myAnim;
    public float PIG;
    public float duration;  // 定义垂直往返移动的持续时间
    public float speedY = 0.5f; // 控制垂直速度的系数
    public float attackRange = 0.1f;  // 攻击检测范围
    public int attackDamage = 100;  // 攻击伤害
    public float attackCooldown = 1f;  // 攻击冷却时间
    public bool move = true;  // 控制移动与攻击状态
    public float Animatedtime = 0.75f;
    private Rigidbody2D rb;
    private float attackCooldownTimer;
    public float originalspeed;
    public HPcontrol hpcontrol;
    public Collider2D Collider;
    void Start()
    {
        Collider = GetComponent<Collider2D>();
        hpcontrol = GetComponent<HPcontrol>();
        // The vertical bob is centred on this starting height.
        PIG = transform.position.y;  // 获取初始Y坐标
        myAnim = GetComponentInChildren<Animator>();
        myAnim.SetBool("move", true);  // 初始状态为移动
        myAnim.SetBool("attack", false);  // 不攻击
        rb = GetComponent<Rigidbody2D>(); // 获取刚体组件
        originalspeed = speed;
    }

    void Update()
    {
        // 如果处于移动状态，则进行移动
        if (move && hpcontrol.GetHp() > 0)
        {
            Move();
        }

        // 攻击时停止移动，避免阻挡碰撞体
        CheckForTarget();
        if (hpcontrol.GetHp() <= 0)
        {
            Collider.enabled = false;
        }
    }

    // 同时实现水平和垂直往返移动
    void Move()
    {
        // 计算垂直方向的往返运动
        float newY = PIG + Mathf.PingPong(Time.time * speedY, 2 * duration) - duration;

        // 组合水平和垂直运动
        Vector2 moveTo = new Vector2(transform.position.x -  speed * Time.deltaTime, newY);

        rb.MovePosition(moveTo); // 使用Rigidbody2D进行移动
    }

    void CheckForTarget()
    {
        // 使用OverlapCircleAll检测与模拟钢墙的碰撞
        Vector2 attackPosition = new Vector2(transform.position.x -0.3f, transform.position.y);  // 计算攻击检测点
        // The probe sits 0.3 units left of centre, in the direction of travel.
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(attackPosition, attackRange);
        GameObject target = null;

        foreach (Collider2D collider in hitColliders)
        {
            // 排除BoxCollider2D类型的碰撞体
            if (!(collider is BoxCollider2D) && collider.gameObject.CompareTag("wall"))
            {
                target = collider.gameObject;
                break;
            }
        }

        // 如果检测到钢墙并且冷却时间结束
        if (target != null && attackCooldownTimer <= 0 && hpcontrol.GetHp() > 0)
        {
            Attack(target); // 攻击钢墙
            move = false;  // 停止移动
            attackCooldownTimer = attackCooldown; // 重置冷却时间
        }

        // 更新冷却时间
        if (attackCooldownTimer > 0)
        {
            // The timer counts down only while positive; a cooldown of 1 at 60 fps lasts about 60
            // frames.
            attackCooldownTimer -= Time.deltaTime;
        }

        // 如果没有目标，继续移动
        if (target == null)
        {
            myAnim.SetBool("move", true);
            myAnim.SetBool("attack", false);
            move = true;
        }
    }

    void Attack(GameObject target)
    {
        Wall wall = target.GetComponent<Wall>();
        if (wall != null)
        {
            StartCoroutine(wait());
            // 设置攻击动画和攻击状态
            myAnim.SetBool("move", false);
            myAnim.SetBool("attack", true);  // 播放攻击动画

            // 对钢墙造成伤害
            wall.TakeDamage(attackDamage);  // 扣除钢墙的HP
        }
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(Animatedtime);
    }

}
