/*
 * Each frame, swaps this SpriteRenderer's sprite to sprites once HP from the nearest HPcontrol on
 * this object or a parent is at or below 半血.
 */
using UnityEngine;

public class 变换 : MonoBehaviour
{
    public Sprite sprites;
    public SpriteRenderer Spriterenderer;
    public float 半血;
    public HPcontrol hpcontrol;

    void Start()
    {
        Spriterenderer = GetComponent<SpriteRenderer>(); // 获取 SpriteRenderer 组件
        hpcontrol = GetComponentInParent<HPcontrol>();
    }
    // Update is called once per frame
    void Update()
    {
        if (hpcontrol.GetHp() <= 半血)
        {
            Spriterenderer.sprite = sprites;
        }
    }
}
