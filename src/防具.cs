/*
 * Each frame picks a damage stage from the HP of the nearest HPcontrol on this object or a parent;
 * at the last stage it spawns 粒子 and destroys this object.
 */
using UnityEngine;

public class 防具 : MonoBehaviour
{
    public Sprite[] sprites;
    public SpriteRenderer Spriterenderer;
    public float 半血;
    public float 残血;
    public float 没血;
    public HPcontrol hpcontrol;
    public GameObject 粒子;

    void Start()
    {
        Spriterenderer = GetComponentInParent<SpriteRenderer>(); // 获取 SpriteRenderer 组件
        hpcontrol = GetComponentInParent<HPcontrol>();
    }
    // Update is called once per frame
    void Update()
    {
        // The bands need 半血 > 残血 > 没血. With 100, 50 and 0: HP 80 shows sprites[0], HP 30 shows
        // sprites[1], and HP 0 drops the piece. HP above 半血 leaves the sprite as it is.
        if (hpcontrol.GetHp() <= 半血 && hpcontrol.GetHp() > 残血)
        {
            Spriterenderer.sprite = sprites[0];
        }
        else if (hpcontrol.GetHp() <= 残血 && hpcontrol.GetHp() > 没血)
        {
            Spriterenderer.sprite = sprites[1];
        }
        else if (hpcontrol.GetHp() <= 没血)
        {
            Instantiate(粒子, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }
}
