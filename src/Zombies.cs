/*
 * Walks a zombie left by transform each frame and stops to attack when a probe around attackplace
 * finds a plant with an enabled HPcontrol or a wall-tagged collider. Slowed zombies move at
 * Slowspeed with a doubled cooldown. Otherwise speed applies, which CheckForTarget zeroes on a
 * target and restores from originalspeed when there is none. Attack plays the audio, deals
 * attackDamage and calls Die at zero HP.
 */
using UnityEngine;

public class Zombies : MonoBehaviour
{
    public float speed;
    private Animator myAnim;
    public float attackRange = 0.1f;  // 攻击检测范围
    public int attackDamage = 50;  // 僵尸的攻击伤害
    public float attackCooldown = 0.5f;  // 攻击冷却时间

    private float attackCooldownTimer;
    public float originalspeed;
    public float Slowspeed;
    public float originalattackCooldown;
    public HPcontrol hpcontrol;
    public Collider2D Collider;
    AudioSource audio;
    public GameObject target;

    public GameObject attackplace;
    void Start()
    {
        audio = GetComponent<AudioSource>();
        Collider = GetComponent<Collider2D>();
        hpcontrol = GetComponent<HPcontrol>();
        myAnim = GetComponent<Animator>();
        myAnim.SetBool("move", true);
        myAnim.SetBool("attack", false);
        originalspeed = speed;
        // Saved so slowing can double the cooldown and unslowing can restore it.
        originalattackCooldown = attackCooldown;
    }

    void Update()
    {
        // Slowed movement halts while the attack flag is on or HP is zero; a cooldown of 0.5
        // becomes 1.0.
        if (hpcontrol.isSlowed && !myAnim.GetBool("attack") && hpcontrol.GetHp() > 0)
        {
            attackCooldown = originalattackCooldown * 2;
            transform.Translate(-Slowspeed * Time.deltaTime, 0, 0);
        }
        else if (!hpcontrol.isSlowed)
        {
            // Unslowed movement uses speed, which CheckForTarget sets to 0 during an attack and
            // restores from originalspeed otherwise while the zombie is alive.
            transform.Translate(-speed * Time.deltaTime, 0, 0);
            attackCooldown = originalattackCooldown;
        }
        // Zeroes speed whenever the attack flag is set, including when the previous frame's
        // CheckForTarget set it.
        if (myAnim.GetBool("attack"))
        {
            speed = 0f;
            myAnim.SetBool("move", false);
        }
        // A dead zombie stops and loses its collider, so overlap probes no longer find it.
        if (hpcontrol.GetHp() <= 0)
        {
            speed = 0;
            myAnim.SetBool("move", false);
            Collider.enabled = false;
        }
        // 使用OverlapCircleAll检测与植物的碰撞 
        CheckForTarget();
    }
    void CheckForTarget()
    {
        Vector2 attackPosition = attackplace.transform.position;
        Collider2D[] hitColliders = Physics2D.OverlapCircleAll(attackPosition, attackRange);


        foreach (Collider2D collider in hitColliders)
        {
            if (!(collider is BoxCollider2D))
            {
                HPcontrol plantHp = collider.GetComponent<HPcontrol>();
                // Plants count only while their HPcontrol exists and is enabled; wall-tagged
                // colliders count regardless.
                if ((collider.gameObject.CompareTag("Plant") && plantHp != null && plantHp.enabled) || collider.gameObject.CompareTag("wall"))
                {
                    target = collider.gameObject;
                    break;
                }
            }
        }

        // Both branches need HP above zero, so a dead zombie keeps its last animation flags.
        if (target != null && hpcontrol.GetHp() > 0)
        {
            myAnim.SetBool("move", false);
            myAnim.SetBool("attack", true);
            speed = 0f;

        }
        if (target == null && hpcontrol.GetHp() > 0)
        {
            myAnim.SetBool("move", true);
            myAnim.SetBool("attack", false);
            speed = originalspeed;
        }

    }

    void Attack()
    {
        HPcontrol targetHp = target.GetComponent<HPcontrol>();

        // Damage lands only on an enabled HPcontrol, and Die is called when HP is at or below zero
        // after the hit.
        if (targetHp != null && targetHp.enabled)
        {
            audio.Play();
            targetHp.Highlight();
            targetHp.TakeDamage(attackDamage);
            if (targetHp.GetHp() <= 0)
            {
                targetHp.Die();
            }
        }
    }
}
