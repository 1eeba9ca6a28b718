/*
 * Moves a zombie left while bobbing around its starting height, and checks a small circle below
 * its centre for plants or walls to attack on a cooldown. At zero health it stops moving and
 * disables its collider.
 */
using DG.Tweening;
using UnityEngine;

public class ZombiePig : MonoBehaviour
{
    public float speed;
    public float speedY = 0.5f;
    private Animator myAnim;
    public float attackRange = 0.1f;
    public int attackDamage = 50;
    public float attackCooldown = 0.5f;
    private float attackCooldownTimer = 0f;
    public HPcontrol hpcontrol;
    public Collider2D Collider;
    public float PIG;
    private Rigidbody2D rb;
    public bool move=true;
    public float duration;
    void Start()
    {
        // PIG keeps the spawn height that the vertical bob is centred on.
        PIG = transform.position.y;
        Collider = GetComponent<Collider2D>();
        hpcontrol = GetComponent<HPcontrol>();
        myAnim = GetComponent<Animator>();
        myAnim.SetBool("move", true);
        myAnim.SetBool("attack", false);
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if (move && hpcontrol.GetHp() > 0f) {
            Move();}
        // The death check runs after CheckForTarget so that it overrides the move flag, which
        // CheckForTarget sets back to true when nothing is in range.
        CheckForTarget();
        if (hpcontrol.GetHp() <= 0f)
        {
            myAnim.SetBool("move", false);
            Collider.enabled = false;
            move = false;
        }
    }
    private void Move()
    {
        // PingPong runs from 0 to 2*duration and back, so y swings between PIG - duration and PIG
        // + duration. With duration 0.5 and speedY 0.5, one full swing takes 4 seconds.
        float newY = PIG + Mathf.PingPong(Time.time*speedY, 2 * duration) - duration;
        Vector2 pos = new Vector2(transform.position.x- speed * Time.deltaTime, newY);
        rb.MovePosition(pos);
    }
    void CheckForTarget()
    {
        Collider2D[] colliders = Physics2D.OverlapCircleAll(new Vector2(transform.position.x, transform.position.y - 0.2f), attackRange);
        GameObject target = null;
        foreach (Collider2D collider in colliders)
        {
            // Box colliders are skipped, and only the first matching collider becomes the target.
            if (!(collider is BoxCollider2D) && (collider.gameObject.CompareTag("Plant")|| collider.gameObject.CompareTag("wall")))
            {
                target = collider.gameObject;
                break;
            }
        }
        if (target != null && attackCooldownTimer <= 0f && hpcontrol.GetHp() > 0f)
        {
            Attack(target);
            move = false;
            // The timer is set before the decrement below runs in the same frame, so each attack
            // waits attackCooldown minus one frame.
            attackCooldownTimer = attackCooldown;  
        }
        if (attackCooldownTimer > 0f)
        {
            attackCooldownTimer -= Time.deltaTime;
        }
        if (target == null)
        {
            myAnim.SetBool("move", true);
            myAnim.SetBool("attack", false);
            move = true;
        }
    }

    private void Attack(GameObject target)
    {
        HPcontrol targetHp = target.GetComponent<HPcontrol>();
        if (targetHp != null)
        {
            myAnim.SetBool("move", false);
            myAnim.SetBool("attack", true);
            targetHp.Highlight();
            targetHp.TakeDamage(attackDamage);

            if (targetHp.GetHp() <= 0f)
            {
                targetHp.Die(); 
            }
        }
        Wall wall = target.GetComponent<Wall>();
        if (wall != null)
        {
            myAnim.SetBool("move", false);
            myAnim.SetBool("attack", true);
            wall.TakeDamage(attackDamage);
        }
    }
}
