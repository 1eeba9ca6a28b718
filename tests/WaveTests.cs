/*
 * Runs whole levels by scripted waits and checks the wave rules from outside, through wave
 * counters, the progress bar's fill, named banner objects and the game manager's state. Between
 * waves the tests clear the board with KillAll, which applies the same TakeDamage and then Die
 * sequence that a lethal hit would. Each test builds its own Level and reads global singletons
 * like Level.Waves and GameManager.Instance.
 */
using UnityEngine;
using Xunit;

public class WaveTests
{
    // 像子弹一样打死场上所有僵尸
    static void KillAll()
    {
        foreach (GameObject zombie in GameObject.FindGameObjectsWithTag("Zombies"))
        {
            HPcontrol hp = zombie.GetComponent<HPcontrol>();
            // Zombies already at zero hp or below are skipped, so Die is called only on those
            // still alive in this sweep.
            if (hp.Hp > 0)
            {
                hp.TakeDamage(hp.Hp);
                hp.Die();
            }
        }
    }

    static float Progress
    {
        // Reads the fill of the UI Image named "Progress", which the tests treat as a 0 to 1
        // fraction of the level's progress.
        get { return GameObject.Find("Progress").GetComponent<UnityEngine.UI.Image>().fillAmount; }
    }

    // 倒数第二波死光时显示大波僵尸并升旗；最后一波死光、尸体消失后才赢
    [Fact]
    public void WavesSpawnFillTheBarShowTheBannersAndRaiseTheFlag()
    {
        Level l = new Level(true);
        // After 13 seconds the first wave has put 2 of the level's 9 zombies on the field.
        l.Do("wait 13");
        Assert.Equal(2, Level.Waves.ZombieCurrent);
        Assert.Equal(2, Level.Waves.totalZombiesInWave);
        Assert.Equal(9, Level.Waves.totalZombies);
        l.Do("wait 3");
        Assert.NotNull(GameObject.Find("全部"));
        // With precision 1, xUnit rounds both values to one decimal, so any fill that rounds to
        // 0.4 passes.
        Assert.Equal(0.4f, Progress, 1);
        KillAll();
        // The short wait gives the game one update to notice the deaths before waveIndex is
        // checked.
        l.Do("wait 0.1");
        Assert.Equal(1, Level.Waves.waveIndex);
        Assert.Null(GameObject.Find("大波僵尸"));
        l.Do("wait 16");
        Assert.Equal(5, Level.Waves.ZombieCurrent);
        KillAll();
        l.Do("wait 0.1");
        Assert.Equal(2, Level.Waves.waveIndex);
        Assert.NotNull(GameObject.Find("大波僵尸"));
        Assert.NotNull(GameObject.Find("旗子升起来"));
        Assert.Null(GameObject.Find("旗子"));
        l.Do("wait 3");
        Assert.NotNull(GameObject.Find("最后一波"));
        l.Do("wait 15");
        Assert.Equal(9, Level.Waves.ZombieCurrent);
        Assert.Equal(1f, Progress, 2);
        KillAll();
        l.Do("wait 0.1");
        Assert.Equal(3, Level.Waves.waveIndex);
        Assert.Equal(GameManager.State.Playing, GameManager.Instance.currentState);
        l.Do("wait 1");
        Assert.Equal(GameManager.State.Won, GameManager.Instance.currentState);
    }

    [Fact]
    public void WinningShowsARewardCardThatCanBePlanted()
    {
        Level l = new Level(true, "Peashooter", "Chomper");
        Level.Planted.currentMoney = 2000;
        l.Plant("Chomper", 4, 1);
        l.Plant("Peashooter", 2, 0);
        l.Do("wait 5");
        l.Plant("Peashooter", 2, 1);
        l.Do("wait 5");
        l.Plant("Chomper", 1, 2);
        l.Plant("Peashooter", 0, 0);
        l.Do("wait 5");
        l.Plant("Peashooter", 0, 1);
        l.Do("wait 5");
        l.Plant("Chomper", 3, 2);
        l.Plant("Peashooter", 4, 0);
        // Waits at most 100 seconds, one second at a time, and stops as soon as the state becomes
        // Won.
        for (int i = 0; i < 100 && GameManager.Instance.currentState != GameManager.State.Won; i++)
        {
            l.Do("wait 1");
        }
        Assert.Equal(GameManager.State.Won, GameManager.Instance.currentState);
        Assert.NotNull(GameObject.Find("RewardCard(Clone)"));
        // Picks up the reward card and drops it on the spot returned by Level.At(2, 7).
        l.Do("wait 1", "press RewardCard", "click " + Level.At(2, 7), "wait 0.1");
        Assert.Equal("TripleSunflower(Clone)", Level.PlantAt(2, 7).name);
        Assert.Null(GameObject.Find("RewardCard(Clone)"));
    }

    [Fact]
    public void AZombieInTheHouseShowsTheLostPanelAndStopsTime()
    {
        Level l = new Level(true);
        // The zombie starts at x -4.5, and two seconds later the level must already be lost.
        Level.Zombie("Zombie", 2, -4.5f);
        l.Do("wait 2");
        Assert.NotNull(GameObject.Find("失败"));
        Assert.Null(GameObject.Find("UI"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(GameManager.State.Lost, GameManager.Instance.currentState);
    }
}
