/*
 * Nut cannon that keeps a trigger-based list of zombies and, each frame, advances a timer, chooses
 * an attack, updates its state and then sets animator triggers. Idle turns to Attack as soon as a
 * zombie is in range, and an empty range returns it to Idle. The public charge flag gates the
 * timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class NutConnon : MonoBehaviour
{

    public List<GameObject> enemiesInRange = new List<GameObject>();
    public GameObject nut;
    public GameObject shoot;


    public float attackRate;
    public float attacktime = 0;

    private Animator myAnim;

    private enum State
    {
        Idle,
        Charge,
        Attack,
        cd
    }

    private State currentState;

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
        if (charge)
        {
            attacktime += Time.deltaTime;
        }
        // When attacktime reaches attackRate the charge ends: with attackRate 2 at 50 frames per
        // second, that takes about 100 charging frames. charge is then cleared, the timer reset
        // and the charge trigger fired.
        if(attacktime >= attackRate)
        {
            charge = false;
            attacktime = 0;
            myAnim.SetTrigger("charge");
        }
        // PerformAttack runs before UpdateState, so an Idle cannon with a zombie in range becomes
        // Attack within the same frame.
        PerformAttack();
        UpdateState();
        UpdateAnimation();
    }

    private void UpdateState()
    {
        if (enemiesInRange.Count == 0)
        {
            currentState = State.Idle;
        }
        else if(charge && currentState == State.cd && attacktime >= attackRate && enemiesInRange.Count > 0)
        {
            currentState = State.Charge;
            
        }
        else if( currentState == State.Charge && attacktime >= attackRate && enemiesInRange.Count > 0)
        {
            currentState = State.Idle;
        }

    }

    private void UpdateAnimation()
    {
        switch (currentState)
        {
            case State.Idle:
                break;
            case State.Charge:
                myAnim.SetTrigger("charge");
                break;
            case State.Attack:
                // Triggers are set on every frame the state holds, not only when it is entered.
                myAnim.SetTrigger("attack");
                break;
            case State.cd:
                myAnim.SetTrigger("cd");
                charge = true;
                // In cd the timer also advances here, so together with Update it gains two
                // deltaTimes per frame while charge is true.
                attacktime += Time.deltaTime;
                break;
            default:
                break;
        }
    }

    private void PerformAttack()
    {
        if (currentState == State.Idle && enemiesInRange.Count > 0)
        {
            currentState = State.Attack;
            
        }
    }
}
