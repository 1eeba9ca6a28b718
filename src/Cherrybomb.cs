/*
 * Bomb that does nothing until Activate is called. Half a second later it deals 1800 damage to
 * each zombie collider within 1.5 units, marks those it kills as charred, leaves 粒子 and removes
 * itself.
 */
using UnityEngine;
using System.Collections;

public class Cherrybomb : MonoBehaviour
{
    public GameObject 粒子;
    public bool boom = true;
    public bool isPreviewObject;




    // Unity的Start方法 固定名称  在第一帧之前调用
    private void Start()
    {
        
    }
    public void Activate()
    {
        StartCoroutine(Boom());
    }

    IEnumerator Boom()
    {
        yield return new WaitForSeconds(0.5f);
        Collider2D[] zombies = Physics2D.OverlapCircleAll(transform.position,1.5f);
        foreach (Collider2D 物品 in zombies)
        {
            // BoxCollider2D contacts are skipped, so a zombie is reached only through its other
            // collider types.
            if (!(物品 is BoxCollider2D) && 物品.gameObject.CompareTag("Zombies"))
            {
                HPcontrol zombieHp = 物品.GetComponent<HPcontrol>();
                zombieHp.Highlight();
                zombieHp.TakeDamage(1800);
                if (zombieHp.GetHp() <= 0)
                {
                    // Set before Die, so the flag is already true when Die runs.
                    zombieHp.isCharred = true;
                    zombieHp.Die();
                }
            }
        }
        Instantiate(粒子, this.transform.position, Quaternion.identity);
        Destroy(this.gameObject);
    }
    private void Update()
    {
        
    }
}
