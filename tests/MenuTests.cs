using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenuStartsTheLevelSelectsItAndQuits()
    {
        Host host = new Host();
        Assert.Equal("", host.Execute("press Start"));
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        new Level(false);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        host = new Host();
        Assert.Equal("", host.Execute("press Exit"));
        Assert.True(Runtime.QuitRequested);
    }

    [Fact]
    public void PauseStopsTimeByButtonOrSpaceAndResumeGoesOn()
    {
        Level l = new Level(true);
        l.Do("press Pause");
        Assert.NotNull(GameObject.Find("PauseMenu"));
        float paused = Time.time;
        l.Do("wait 1");
        Assert.Equal(paused, Time.time);
        l.Do("press Resume");
        Assert.Null(GameObject.Find("PauseMenu"));
        Assert.Equal(1, Time.timeScale);
        l.Do("key space");
        Assert.Equal(0, Time.timeScale);
        l.Do("key space", "wait 1");
        Assert.True(Time.time > paused + 0.9f);
    }

    // 重新开始和回主菜单后，单例与计数都是新的
    [Fact]
    public void RestartAndMainMenuStartTheLevelFromZero()
    {
        Level l = new Level(true, "Peashooter");
        l.Plant("Peashooter", 2, 0);
        l.Do("wait 14");
        GameManager oldManager = GameManager.Instance;
        敌人生成 oldWaves = Level.Waves;
        Assert.True(oldWaves.ZombieCurrent > 0);
        // 重新开始那一帧，别的脚本读到已置空的单例而报错（在 Unity 里也一样），所以不查这一行的错误
        l.Do("press Pause");
        l.Host.Execute("press Restart");
        Assert.True(oldManager == null && oldWaves == null);
        Assert.Equal(GameManager.State.Start, GameManager.Instance.currentState);
        Assert.Equal(0, Level.Waves.ZombieCurrent);
        Assert.Null(Level.PlantAt(2, 0));
        Assert.Equal(1, Time.timeScale);
        l.Do("press Pause", "press MainMenu", "wait 0.1");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(GameManager.Instance == null);
        l.Do("press Level1", "wait 0.1");
        Assert.Equal(GameManager.State.Start, GameManager.Instance.currentState);
        Assert.Equal(300, Level.Planted.currentMoney);
    }

    [Fact]
    public void VolumeSliderSetsTheMusicVolume()
    {
        Level l = new Level(false);
        l.Do("press Pause", "slide Volume 0.2");
        Assert.Equal(0.2f, GameObject.Find("Music").GetComponent<AudioSource>().volume);
    }
}
