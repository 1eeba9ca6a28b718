/*
 * Plant that tracks zombies entering and leaving its trigger and steps through Idle, Attack, Jaw
 * and Swallow, mirroring the state into animator bools. The public charge flag and attacktime
 * drive the cycle. Idle moves to Attack only while charge is off, while the later steps advance
 * only while it is on. swallow() sets the state back to Idle so the cycle can begin again.
 */
using System.Collections.Generic;
using UnityEngine;

public class Chomper : MonoBehaviour
{
    public List<GameObject> enemiesInRange = new List<GameObject>();
    public float attackRate;
    public float attacktime = 0;

    private Animator myAnim;

    public enum State
    {
        Idle,
        Jaw,
        Attack,
        Swallow

    }

    public State currentState;

    /// <summary>
    /// Not changed by this class; the timer in Update only runs while it is true.
    /// </summary>
    public bool charge;

    void Start()
    {
        myAnim = GetComponent<Animator>();
        currentState = State.Idle;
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

    void Update()
    {

        // Animation is written before the state is updated, so the animator shows the previous
        // frame's state for one frame.
        UpdateAnimation();
        if (charge)
        {
            attacktime += Time.deltaTime;
        }
        UpdateState();
        
    }

    void swallow()
    {
        currentState = State.Idle;
    }

    private void UpdateState()
    {
        // Example with attackRate 3: with charge on, Attack at attacktime 1 moves to Jaw. Once the
        // timer reaches 3, Jaw moves to Swallow and the timer resets to 0, so the next cycle
        // counts from zero.
        if (!charge && currentState == State.Idle && enemiesInRange.Count > 0)
        {
            currentState = State.Attack;
            
        }
        else if (charge && currentState == State.Attack && attacktime < attackRate)
        {
            currentState = State.Jaw;
        }
        else if (charge && currentState == State.Jaw && attacktime >= attackRate)
        {
            currentState = State.Swallow;
            attacktime = 0;

        }
    }

    private void UpdateAnimation()
    {
        switch (currentState)
        {
            case State.Idle:
                myAnim.SetBool("swallow", false);
                myAnim.SetBool("jaw", false);
                myAnim.SetBool("attack", false);
                break;
            case State.Swallow:
                myAnim.SetBool("swallow", true);
                myAnim.SetBool("idle", false);
                myAnim.SetBool("attack", false);
                myAnim.SetBool("jaw", false);
                break;
            case State.Attack:
                myAnim.SetBool("attack", true);
                myAnim.SetBool("idle", false);
                myAnim.SetBool("swallow", false);
                myAnim.SetBool("jaw", false);
                break;
            // Jaw clears the other three bools but leaves the jaw bool as it was.
            case State.Jaw:
                myAnim.SetBool("attack", false);
                myAnim.SetBool("idle", false);
                myAnim.SetBool("swallow", false);
                

                break;
            default:
                break;
        }
    }
}
