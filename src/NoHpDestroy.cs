/*
 * Destroys this object once HP from the nearest HPcontrol on it or a parent falls to 半血 or below,
 * checked every frame.
 */
using UnityEngine;

public class NoHpDestroy : MonoBehaviour
{
    public float 半血;
    public HPcontrol hpcontrol;

    void Start()
    {
        hpcontrol = GetComponentInParent<HPcontrol>(); // 获取 HPcontrol 组件
    }

    void Update()
    {
        // 检查当前血量是否小于等于半血
        if (hpcontrol.GetHp() <= 半血)
        {
            Destroy(this.gameObject); // 销毁当前GameObject
        }
    }
}
