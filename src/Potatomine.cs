/*
 * Mine that explodes while a zombie stays in its trigger, but only when 可以 is true. Otherwise it
 * speeds up its animation as the nearest zombie in its row gets closer.
 */
using UnityEngine;

public class Potatomine : MonoBehaviour
{
    private Animator animator;
    public float maxDistanceY = 0.3f;
    public GameObject 粒子;


    public bool 可以;
    


    void Start()
    {
        animator = GetComponent<Animator>();

    }
    /// <summary>
    /// OnTriggerStay2D repeats every physics step during overlap, so a mine whose 可以 turns true
    /// while a zombie already stands on it still fires. The blast deals 1800 damage to each zombie
    /// collider within 0.55 units.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Zombies"))
        {
            if (可以)
            {
                Instantiate(粒子, transform.position, Quaternion.identity);
                Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, 0.55f);
                foreach (Collider2D collider in colliders)
                {
                    if (collider.gameObject.CompareTag("Zombies"))
                    {
                        HPcontrol zombieHp = collider.GetComponent<HPcontrol>();
                        zombieHp.Highlight();
                        zombieHp.TakeDamage(1800);
                        if (zombieHp.GetHp() <= 0)
                        {
                            zombieHp.Die();
                        }
                    }
                }
                可以 = false; // 同一步里再碰到别的僵尸也不再炸
                Destroy(gameObject);
            }
        }
            
    }

    void Update()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Zombies");
        float minDistance = float.MaxValue;
        GameObject nearestEnemy = null;

        foreach (GameObject enemy in enemies)
        {
            // Row filter: only zombies within maxDistanceY vertically, 0.3 by default, are
            // considered.
            if (Mathf.Abs(enemy.transform.position.y - transform.position.y) <= maxDistanceY)
            {
                float distance = Mathf.Abs(enemy.transform.position.x - transform.position.x);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    nearestEnemy = enemy;
                }
            }
        }

        // With no zombie in the row, the animator keeps whatever speed it last had.
        if (nearestEnemy != null)
        {
            float maxDistanceX = 4.5f;
            // Distance maps linearly onto animator speed between 0.5 and 2. At 0 units the speed
            // is 2, and at 4.5 units or more it is 0.5. At 1.5 units, normalizedDistance is 0.667
            // and the speed is 1.5.
            float normalizedDistance = 1f - (minDistance / maxDistanceX);
            normalizedDistance = Mathf.Clamp01(normalizedDistance);

            // 设置动画速率范围
            float speedRangeMin = 0.5f;  // 最慢速率
            float speedRangeMax = 2f;    // 最快速率

            // 根据距离设置动画速率
            float speed = Mathf.Lerp(speedRangeMin, speedRangeMax, normalizedDistance);

            animator.speed = speed;
        }
    }
}
