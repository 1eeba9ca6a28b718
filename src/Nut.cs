using UnityEngine;
public class Nut : MonoBehaviour
{
    Animator animator;

    void Start()
    {
        // Get the Animator component attached to the GameObject
        animator = GetComponent<Animator>();
    }

    /// <summary>
    /// Calling this before Start runs finds animator still null.
    /// </summary>
    public  void SetEatenTrigger()
    {
        animator.SetTrigger("Eaten");
    }

    void Update()
    {
        
    }
}
