/*
 * When HP from the nearest HPcontrol on this object or a parent drops to 没血 or lower, spawns 粒子 at
 * this position and destroys this object.
 */
using UnityEngine;

public class 掉落 : MonoBehaviour
{
    public float 没血;
    public HPcontrol hpcontrol;
    public GameObject 粒子;
    void Start()
    {
       
        hpcontrol = GetComponentInParent<HPcontrol>(); // 获取 HPcontrol 组件
    }

    void Update()
    {
        if(hpcontrol.GetHp() <= 没血)
        {
            Instantiate(粒子,transform.position,Quaternion.identity);
            Destroy(this.gameObject);
        }
    }
}
