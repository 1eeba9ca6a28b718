using System.Linq;
using UnityEngine;
using Xunit;

public class CardTests
{
    static Transform CardNamed(string name)
    {
        return GameObject.Find(name).transform;
    }

    static ToggleCooldown Cooldown(string name)
    {
        return GameObject.Find(name).GetComponent<ToggleCooldown>();
    }

    [Fact]
    public void CardsGoIntoTheBarAndBackAndTheGapCloses()
    {
        Level l = new Level(false, "Peashooter", "Sunflower", "Nut");
        Assert.Equal(new[] { -336f, -228f, -120f }, new[] { "Peashooter", "Sunflower", "Nut" }.Select(n => CardNamed(n).localPosition.x));
        Assert.Equal("框框", CardNamed("Sunflower").parent.name);
        Vector3 home = CardNamed("Sunflower").GetComponent<Card>().initialPosition;
        l.Do("press Sunflower");
        Assert.Equal("大框", CardNamed("Sunflower").parent.name);
        Assert.Equal(home, CardNamed("Sunflower").localPosition);
        Assert.Equal(-228f, CardNamed("Nut").localPosition.x);
        Assert.Equal(new[] { "Peashooter", "Nut" }, Level.Planted.toggleCooldownsList.Select(tc => tc.name));
    }

    // 池里只有 13 张卡；第 14 张由测试复制出来
    [Fact]
    public void TheBarTakesThirteenCardsAndNoMore()
    {
        Level l = new Level(false);
        Transform pool = GameObject.Find("大框").transform;
        GameObject extra = Object.Instantiate(GameObject.Find("Peashooter"));
        extra.transform.SetParent(pool);
        l.Do("wait 0.1");
        foreach (Transform card in pool.Cast<Transform>().Where(t => t.GetComponent<Card>() != null).ToList())
        {
            l.Do("press " + card.name);
        }
        Assert.Equal(13, GameObject.Find("框框").transform.childCount);
        Assert.Equal(pool, extra.transform.parent);
    }

    [Fact]
    public void GoMovesThePanelsAndTheCameraThenTheGameIsPlaying()
    {
        Level l = new Level(false, "Peashooter");
        l.Do("wait 1");
        GameObject zombies = GameObject.Find("僵尸组");
        Assert.Equal(3f, Camera.main.transform.position.x, 3);
        Assert.Equal(0f, GameObject.Find("大框").transform.position.y, 3);
        l.Do("press Go");
        Assert.Equal(GameManager.State.Move, GameManager.Instance.currentState);
        Assert.False(Cooldown("Peashooter").toggle.interactable);
        l.Do("wait 2");
        Assert.Equal(0f, Camera.main.transform.position.x, 3);
        Assert.Equal(-800f, GameObject.Find("大框").transform.position.y, 3);
        Assert.All(new[] { "铲子", "三连", "准备", "推车组" }, n => Assert.NotNull(GameObject.Find(n)));
        Assert.True(zombies == null);
        Assert.True(GameManager.Instance.naturalSun.enabled && GameManager.Instance.flagManager.enabled);
        Assert.Equal(GameManager.State.Move, GameManager.Instance.currentState);
        l.Do("wait 2");
        Assert.Equal(GameManager.State.Playing, GameManager.Instance.currentState);
        Assert.True(Cooldown("Peashooter").toggle.interactable);
    }

    [Fact]
    public void PlantingPreviewsThePlantAndPutsItOnTheSquareForItsCost()
    {
        Level l = new Level(true, "Peashooter");
        l.Do("press Peashooter", "move " + Level.At(2, 3));
        Assert.Equal(2, Level.Count("Peashooter"));
        Assert.Equal(new Vector3(-1, 0, 0), Runtime.Objects.Last(go => go.name == "Peashooter(Clone)").transform.position);
        l.Do("click " + Level.At(2, 3), "wait 0.1");
        GameObject plant = Level.PlantAt(2, 3);
        Assert.Equal("Peashooter(Clone)", plant.name);
        Assert.Equal(30, plant.GetComponent<SpriteRenderer>().sortingOrder);
        Assert.Equal(1, Level.Count("Peashooter"));
        Assert.Equal(200, Level.Planted.currentMoney);
        Assert.True(Cooldown("Peashooter").isCooldownActive);
    }

    [Fact]
    public void HeldSunAndFortressCardsMakeNoSunAndPlantNothing()
    {
        Level l = new Level(true, "TripleSunflower", "PotatoFortress");
        l.Do("press TripleSunflower", "move 0 0", "wait 8");
        Assert.Equal(325, Level.Planted.currentMoney);
        l.Do("rclick 0 0", "press PotatoFortress", "move 1 1", "wait 6");
        Assert.Equal(0, Level.Count("Potatomine"));
    }

    [Fact]
    public void AnOccupiedSquareOrTooLittleMoneyPlantsNothing()
    {
        Level l = new Level(true, "Peashooter", "Nut");
        l.Plant("Nut", 2, 2);
        l.Plant("Peashooter", 2, 2);
        Assert.Equal("Nut(Clone)", Level.PlantAt(2, 2).name);
        Assert.Equal(250, Level.Planted.currentMoney);
        Level.Planted.currentMoney = 80;
        l.Do("click " + Level.At(1, 1), "wait 0.1");
        Assert.Null(Level.PlantAt(1, 1));
        Assert.False(Cooldown("Peashooter").toggle.interactable);
        Assert.Equal(80, Level.Planted.currentMoney);
    }

    [Fact]
    public void CooldownLocksTheCardUntilItEnds()
    {
        Level l = new Level(true, "Peashooter");
        l.Plant("Peashooter", 0, 0);
        ToggleCooldown card = Cooldown("Peashooter");
        l.Do("wait 2");
        Assert.Equal(0.6f, card.cooldownImage.fillAmount, 1);
        l.Do("press Peashooter", "press Peashooter", "click " + Level.At(1, 0));
        Assert.Null(Level.PlantAt(1, 0));
        l.Do("wait 3");
        Assert.True(card.toggle.interactable);
        Assert.Equal(0, card.cooldownImage.fillAmount);
        l.Plant("Peashooter", 1, 0);
        Assert.NotNull(Level.PlantAt(1, 0));
    }

    [Fact]
    public void RightClickCancelsTheSelection()
    {
        Level l = new Level(true, "Peashooter");
        l.Do("press Peashooter", "move " + Level.At(2, 2), "rclick " + Level.At(2, 2), "click " + Level.At(2, 2), "wait 0.1");
        Assert.Null(Level.PlantAt(2, 2));
        Assert.Equal(0, Level.Count("Peashooter"));
        Assert.Equal(300, Level.Planted.currentMoney);
    }
}
