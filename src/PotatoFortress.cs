/*
 * Fortress plant that periodically places copies of prefab on free ground squares around it and
 * explodes when its health runs out. Start caches the HPcontrol on the same object and starts the
 * spawning coroutine. Update watches Hp each frame and, at zero or below, damages nearby zombies
 * and destroys the fortress, which also ends the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PotatoFortress : MonoBehaviour
{
    public GameObject prefab;
    public float detectionRadius = 1f;
    public float detectionInterval = 5f;
    public GameObject 粒子;

    public HPcontrol hpcontrol;

 
    private void Start()
    {
        // Any HPcontrol assigned in the inspector is replaced by the one on this object.
        hpcontrol = GetComponent<HPcontrol>();
        // 启动生成预制体的协程
        StartCoroutine(SpawnPrefab());
    }

    private void Update()
    {
        // Destroy takes effect at the end of the frame, so this block runs once. Every zombie
        // collider within 0.55 units takes 1000 damage and dies if its HP drops to zero or below.
        if (hpcontrol.Hp <= 0)
        {
            Instantiate(粒子, transform.position, Quaternion.identity);
            Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, 0.55f);
            foreach (Collider2D collider in colliders)
            {
                if (collider.gameObject.CompareTag("Zombies"))
                {
                    HPcontrol zombieHp = collider.GetComponent<HPcontrol>();
                    zombieHp.Highlight();
                    zombieHp.TakeDamage(1000);
                    if (zombieHp.GetHp() <= 0)
                    {
                        zombieHp.Die();
                    }
                }
            }
            Destroy(gameObject);

        }
    }

    private IEnumerator SpawnPrefab()
    {
        // The wait comes first, so with detectionInterval 5 the first spawn attempt happens 5
        // seconds after Start, then every 5 seconds after that.
        while (true)
        {
            // 等待指定的时间
            yield return new WaitForSeconds(detectionInterval);

            // 获取当前位置附近的Collider2D
            Collider2D[] colliders = Physics2D.OverlapCircleAll(transform.position, detectionRadius);

            List<Collider2D> groundColliders = new List<Collider2D>();

            foreach (Collider2D collider in colliders)
            {
                if (collider.CompareTag("Ground"))
                {
                    Square square = collider.GetComponent<Square>();

                    // Only squares whose 占有 flag is false are candidates. This coroutine does not
                    // set 占有 itself, so the same square can be picked again on a later pass.
                    if (square != null && !square.占有)
                    {
                        groundColliders.Add(collider);
                    }
                }
            }

            if (groundColliders.Count > 0)
            {
                // 随机选择一个符合条件的Ground对象
                Collider2D chosenCollider = groundColliders[Random.Range(0, groundColliders.Count)];
                Square square = chosenCollider.GetComponent<Square>();

                if (square != null)
                {
                    if (!square.占有)
                    {
                        // 生成预制体
                        GameObject spawnedObject = Instantiate(prefab, chosenCollider.transform.position, Quaternion.identity);
                        // 将生成的对象作为选定对象的子物体
                        spawnedObject.transform.SetParent(square.transform);

                        SpriteRenderer spriteRenderer = spawnedObject.GetComponent<SpriteRenderer>();
                        if (spriteRenderer != null)
                        {
                            // The spawn's draw order is taken from the square's 层数.
                            spriteRenderer.sortingOrder = square.层数;
                        }
                    }
                }
            }
        }
    }
}
