/*
 * Drives an Animator state machine from zombies inside its trigger. Any zombie present moves Idle
 * to Attack, the charge flag moves Attack to Swallow, and clearing charge returns to Idle.
 */
using System.Collections.Generic;
using UnityEngine;
public class TripleChomper : MonoBehaviour
{
    private Animator myAnim;
    public enum State { Idle, Jaw, Attack, Swallow }
    public State currentState;
    public List<GameObject> enemiesInRange = new List<GameObject>();
    public bool charge;
    void Start()
    {
        myAnim = GetComponent<Animator>();
        currentState = State.Idle;
    }
    void Update()
    {
        // Transition from Idle to Attack
        if (currentState == State.Idle && enemiesInRange.Count > 0)
        {
            currentState = State.Attack;
            myAnim.SetBool("attack", true);
        }
        // Transition from Attack to Swallow
        else if (charge && currentState == State.Attack)
        {
            currentState = State.Swallow;
            myAnim.SetBool("attack", false);
        }
        else if(!charge && currentState == State.Swallow)
        {
            currentState = State.Idle;
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Zombies")
        {
            // Zombies are tracked by tag. The same object entering twice is listed twice, and each
            // exit removes one entry.
            enemiesInRange.Add(collision.gameObject);
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Zombies")
        {
            enemiesInRange.Remove(collision.gameObject);
        }
    }
}
