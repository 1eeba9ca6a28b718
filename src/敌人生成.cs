/*
 * Spawns zombies in waves. Awake records itself as Instance and totals every wave's count. Start
 * launches a coroutine that waits for GameManager's Playing state and then runs the waves in
 * order. Each wave waits waveDelay, spawns its zombies one at a time spawnDelay apart, and holds
 * until its death count reaches its size. The public counters are what Host.Show and the wave
 * displays read.
 */
using System.Collections;
using UnityEngine;

public class 敌人生成 : MonoBehaviour
{
    public static 敌人生成 Instance;

    [System.Serializable]
    public class EnemyData
    {
        public GameObject zombie; // 僵尸预制体
        public int[] counts; // 每个生成点生成的数量
    }

    [System.Serializable]
    public class WaveData
    {
        public EnemyData[] enemies; // 本波的僵尸
    }

    public WaveData[] waveDatas; // 所有波次
    public Transform[] spawnPoints; // 生成点，每行一个
    public float waveDelay; // 每波开始前的等待时间
    public float spawnDelay; // 两只僵尸之间的间隔

    public int totalZombies; // 所有波次的僵尸总数
    public int ZombieCurrent; // 已生成的僵尸数
    public int totalZombiesInWave; // 本波僵尸数
    public int ZombieDieCurrent; // 本波死亡数
    public int ZombieDieNumber; // 总死亡数
    public int waveIndex; // 当前波次
    public int maxWaveIndex; // 最后一波的下标

    private void Awake()
    {
        Instance = this;  // 每关一个，重新开始时从零计数
        // An empty waveDatas gives -1, so no wave runs.
        maxWaveIndex = waveDatas.Length - 1;
        foreach (WaveData wave in waveDatas)
        {
            totalZombies += CountWave(wave);
        }
    }

    void Start()
    {
        StartCoroutine(SpawnWaves());
    }

    int CountWave(WaveData wave)
    {
        int count = 0;
        foreach (EnemyData enemy in wave.enemies)
        {
            foreach (int n in enemy.counts)
            {
                // Counts every row of every entry: the Level1 waves give 2, 3 and 4.
                count += n;
            }
        }
        return count;
    }

    // 一波全死后 waveIndex 才加一；下一波开始前旧的计数仍是“全死”，GameManager 和 FlagManager 据此显示大波僵尸、升旗
    IEnumerator SpawnWaves()
    {
        // 等待游戏进入 Playing 状态
        while (GameManager.Instance.currentState != GameManager.State.Playing)
        {
            yield return null;
        }
        while (waveIndex <= maxWaveIndex)
        {
            // The delay also comes before the first wave.
            yield return new WaitForSeconds(waveDelay);
            WaveData wave = waveDatas[waveIndex];
            totalZombiesInWave = CountWave(wave);
            ZombieDieCurrent = 0;
            foreach (EnemyData enemy in wave.enemies)
            {
                for (int i = 0; i < enemy.counts.Length; i++)
                {
                    for (int j = 0; j < enemy.counts[i]; j++)
                    {
                        // Entries spawn in order, and within an entry row 0 comes first. Each
                        // spawn is followed by spawnDelay, the last one included.
                        Instantiate(enemy.zombie, spawnPoints[i].position, Quaternion.identity);
                        ZombieCurrent++;
                        yield return new WaitForSeconds(spawnDelay);
                    }
                }
            }
            // 等本波僵尸全部死亡
            while (ZombieDieCurrent < totalZombiesInWave)
            {
                // This loop never raises ZombieDieCurrent itself; a wave of 0 zombies passes at
                // once.
                yield return null;
            }
            waveIndex++;
        }
    }
}
