/*
 * Spawns flowersunPrefab at this object's position 5 seconds after Start and then every 10
 * seconds. The loop has no exit condition.
 */
using System.Collections;
using UnityEngine;

public class NaturalSun : MonoBehaviour
{
    public GameObject flowersunPrefab; // 阳光花生成物

    void Start()
    {
        StartCoroutine(InitialCooldown()); // 启动初始冷却协程
    }

    IEnumerator InitialCooldown()
    {
        yield return new WaitForSeconds(5f); // 初始等待5秒
        StartCoroutine(createSun()); // 启动创建阳光协程
    }

    IEnumerator createSun()
    {
        while (true)
        {
            Instantiate(flowersunPrefab, this.transform.position, Quaternion.identity); // 生成阳光
            yield return new WaitForSeconds(10f); // 等待10秒后再次生成阳光
        }
    }

    void Update()
    {
    }
}
