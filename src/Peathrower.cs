/*
 * Shooter that ignores trigger contacts and rebuilds its enemy list every frame from all objects
 * tagged Zombies, keeping those in its row and to its right. The list then decides Idle or Attack,
 * which is written into the attack and idle animator bools. Last, the closest zombie is written to
 * index 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class Peathrower : MonoBehaviour
{
    public List<GameObject> enemiesInRange = new List<GameObject>();
    public GameObject pea;
    public GameObject shoot;
    public float attackRate;
    private float nextAttackTime;
    private Animator myAnim;
    public Vector2 velocity;
    

    private enum State
    {
        Idle,
        Attack
    }

    private State currentState;

    void Start()
    {
        myAnim = GetComponent<Animator>();
    }
    private void UpdateTarget()
    {
        // Only horizontal distance is compared, since the row filter in UpdateEnemies has already
        // matched the vertical position.
        float minDistance = float.MaxValue;
        GameObject closestEnemy = null;
        // 找到最近的敌人
        foreach (GameObject enemyObj in enemiesInRange)
        {
            Collider2D enemyCollider = enemyObj.GetComponent<Collider2D>();
            if (enemyCollider != null)
            {
                float distance = Mathf.Abs(transform.position.x - enemyCollider.bounds.center.x);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    closestEnemy = enemyObj;
                }
            }
        }
        // 设置最近的敌人为目标
        if (closestEnemy != null)
        {
            // The entry at index 0 is overwritten with the closest enemy, not swapped with it.
            enemiesInRange[0] = closestEnemy;
        }
    }

    private void UpdateEnemies()
    {
        // 清空列表
        enemiesInRange.Clear();

        // 遍历场景中的所有敌人
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Zombies");
        foreach (GameObject enemy in enemies)
        {
            Collider2D enemyCollider = enemy.GetComponent<Collider2D>();
            if (enemyCollider != null)
            {
                float distance = Mathf.Abs(transform.position.y - enemyCollider.bounds.center.y);
                float dx = enemyCollider.transform.position.x - transform.position.x;
                // Row test: the zombie's collider center must lie within 0.45 units vertically, so
                // a shooter at y 1.0 and a center at y 1.3 give 0.3 and pass. dx uses the zombie's
                // transform, and only a strictly positive dx, a zombie to the right, counts.
                if (distance <= 0.45f && dx > 0)
                {
                    enemiesInRange.Add(enemy);
                }
            }
        }
    }

    void Update()
    {
        // The list is rebuilt before the state reads it, and the target pick comes last.
        UpdateEnemies();
        UpdateState();
        UpdateAnimation();
        UpdateTarget();

        enemiesInRange.RemoveAll(enemy => enemy == null);

        
    }

    private void UpdateState()
    {
        if (enemiesInRange.Count > 0)
        {
            currentState = State.Attack;
            
        }
        else 
        {
            currentState = State.Idle;
            
        }
    }

    private void UpdateAnimation()
    {
        switch (currentState)
        {
            case State.Idle:
                myAnim.SetBool("attack", false);
                myAnim.SetBool("idle", true);


                break;
            case State.Attack:
                myAnim.SetBool("attack", true);
                myAnim.SetBool("idle", false);
                break;
        }
    }
}
