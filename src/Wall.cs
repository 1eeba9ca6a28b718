/*
 * Tracks the fence's health and shows it as text and as two bars. The main bar snaps to the new
 * value while the effect bar drains toward it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using TMPro;

public class Wall : MonoBehaviour
{
    public Image hpImg;
    public Image hpEffectImg;
    [SerializeField] private float buffSpeed = 0.005f;
    public TextMeshProUGUI hpText;
    public float maxHp;
    public float Hp;
    private bool updatingHp; // 已有一个协程在降效果条
    void Start()
    {
    }

    public float GetMaxHp()
    {
        return maxHp;
    }

    public float GetHp()
    {
        return Hp;
    }
    /// <summary>
    /// Reaching 0 or below destroys the fence.
    /// </summary>
    public void TakeDamage(float damage)
    {
        Hp -= damage;
        if (Hp <= 0)
        {
            Die();
        }
    }
    private void Die()
    {
        Destroy(gameObject);
    }
    private void FixedUpdate()
    {
    }

    void Update()
    {
        hpText.text = "栅栏血量" + Hp.ToString()+ " / "+maxHp.ToString();
        // A coroutine starts every frame, but while updatingHp is set each later one only
        // refreshes hpImg and exits.
        StartCoroutine(UpdateHp());
    }
    IEnumerator UpdateHp()
    {
        hpImg.fillAmount = Hp / maxHp;
        // 每帧都更新血条，但同时只有一个协程降效果条
        if (updatingHp)
        {
            yield break;
        }
        updatingHp = true;
        while (hpEffectImg.fillAmount >= hpImg.fillAmount)
        {
            // At 0.005 per half second, a drop from full to half health takes about 101 steps,
            // roughly 50 seconds, before the effect bar catches up.
            hpEffectImg.fillAmount -= buffSpeed;
            yield return new WaitForSeconds(0.5f);
        }
        if (hpEffectImg.fillAmount < hpImg.fillAmount)
        {
            hpEffectImg.fillAmount = hpImg.fillAmount;
        }
        updatingHp = false;
    }
}
