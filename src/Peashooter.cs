/*
 * Shooter that lists the zombies inside its trigger and, each frame, fires the idle or attack
 * animator trigger depending on whether that list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class Peashooter : MonoBehaviour
{
    public List<GameObject> enemiesInRange = new List<GameObject>();
    private Animator myAnim;

    

    private enum State
    {
        Idle,
        Attack
    }

    /// <summary>
    /// Not set in Start, so it begins at the enum's default value, Idle.
    /// </summary>
    private State currentState;

    void Start()
    {
        myAnim = GetComponent<Animator>();
    }

    void Update()
    {       
        UpdateState();
        UpdateAnimation();

        // Destroyed zombies that raised no exit event are purged after the state is computed, so
        // they still count for the frame in which they vanish.
        enemiesInRange.RemoveAll(enemy => enemy == null);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Zombies")
        {
            enemiesInRange.Add(collision.gameObject);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Zombies")
        {
            enemiesInRange.Remove(collision.gameObject);
        }
    }

    private void UpdateState()
    {
        if (enemiesInRange.Count == 0)
        {
            currentState = State.Idle;
        }
        else if (enemiesInRange.Count > 0)
        {
            currentState = State.Attack;
        }
    }

    private void UpdateAnimation()
    {
        switch (currentState)
        {
            case State.Idle:
                // Triggers are set every frame, not only on a state change.
                myAnim.SetTrigger("idle");
                break;
            case State.Attack:
                myAnim.SetTrigger("attack");
                break;
        }
    }
}
