/*
 * Drives the level progress bar. Each frame it sets a target fraction from
 * 敌人生成.Instance.ZombieCurrent over the zombies outside the final wave, eases the shown fraction
 * toward it, fills the Progress image and slides the Head marker. It swaps 旗子 for 旗子升起来 once the
 * last wave's deaths reach its total. It also reveals 全部 15 seconds after Start.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FlagManager : MonoBehaviour
{
    public GameObject 全部;
    public GameObject progress; // Progress杂物
    public GameObject head; // Head杂物
    public GameObject 旗子;   // 旗子杂物
    public GameObject 旗子升起来;

    private float targetPercent; // 目标百分比
    private float currentPercent; // 当前显示的百分比
    public float enemiesInLastWave;
    void Start()
    {
        StartCoroutine(Wait());
        currentPercent = 0f;
        targetPercent = 0f;
        if(敌人生成.Instance.waveDatas.Length != 0)
        {
            // Adds up every count of every enemy entry in the last wave, so the bar measures
            // progress only over zombies before that wave.
            foreach (var enemyData in 敌人生成.Instance.waveDatas[敌人生成.Instance.waveDatas.Length - 1].enemies)
            {
                for (int i = 0; i < enemyData.counts.Length; i++)
                {
                    enemiesInLastWave +=  enemyData.counts[i];
                }
            }
        }
    }

    // 设置百分比
    public void SetPercent(float per)
    {
        targetPercent = per;
    }

    void Update()
    {
        // Lerp with deltaTime * 1.5 closes that share of the gap each frame, so the bar eases
        // instead of jumping; at 60 fps the factor is 0.025.
        currentPercent = Mathf.Lerp(currentPercent, targetPercent, Time.deltaTime * 1.5f);

        // 调整 Progress 杂物的进度条
        progress.GetComponent<Image>().fillAmount = currentPercent;

        // 调整 Head 杂物的位置，使其按照 Progress 杂物的进度条移动
        float progressWidth = progress.GetComponent<RectTransform>().sizeDelta.x;

        // 假设 Progress 的中心是 (0,0)，我们将 head.x 控制在 progress.width/2 到 -progress.width/2 之间
        float maxX = progressWidth / 2;  // 最大位置，Head 应该在进度条的右端
        // Head moves right to left: at 0 it sits at +width/2 and at 1 at -width/2; with width 200
        // and 0.25 shown, x = 100 - 50 = 50.
        head.GetComponent<RectTransform>().localPosition = new Vector2(maxX - (currentPercent * progressWidth), 0);

        if(敌人生成.Instance.ZombieCurrent > 敌人生成.Instance.totalZombies - enemiesInLastWave)
        {
            SetPercent(1);    
        }
        else if(敌人生成.Instance.ZombieCurrent <= 敌人生成.Instance.totalZombies - enemiesInLastWave)
        {
            SetPercent(敌人生成.Instance.ZombieCurrent / (敌人生成.Instance.totalZombies - enemiesInLastWave));
        }
       
        if (敌人生成.Instance.ZombieDieCurrent >= 敌人生成.Instance.totalZombiesInWave && 敌人生成.Instance.waveIndex == 敌人生成.Instance.maxWaveIndex)
        {
            旗子.SetActive(false);
            旗子升起来.SetActive(true);
        }
    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(15);
        全部.SetActive(true);
    }
}
