/*
 * When enabled, instantly kills the first zombie in the linked plant's range list by marking it
 * headless, zeroing dieTime and calling Die.
 */
using UnityEngine;

public class ChomperATK : MonoBehaviour
{
    public Chomper chomper;
    public TripleChomper tripleChomper;

    private void OnEnable()
    { 
        // chomper takes priority, and tripleChomper is used only when chomper is null. The chosen
        // list must hold an entry at index 0 whenever this component is enabled.
        if (chomper != null)
        {
             chomper.enemiesInRange[0].GetComponent<HPcontrol>().hasHead = false;
            chomper.enemiesInRange[0].GetComponent<HPcontrol>().dieTime = 0;
            chomper.enemiesInRange[0].GetComponent<HPcontrol>().Die();
        }
        else if(tripleChomper != null)
        {
            tripleChomper.enemiesInRange[0].GetComponent<HPcontrol>().hasHead = false;
            tripleChomper.enemiesInRange[0].GetComponent<HPcontrol>().dieTime = 0;
            tripleChomper.enemiesInRange[0].GetComponent<HPcontrol>().Die();
        }
        
    }
}
