using System.Linq;
using UnityEngine;
using Xunit;

public class PlantTests
{
    static GameObject Shoot(string bullet, HPcontrol at)
    {
        return Object.Instantiate(Scenes.Prefabs[bullet], at.transform.position, Quaternion.identity);
    }

    [Fact]
    public void SunFromTheSkyAndFromSunflowersBecomesMoney()
    {
        Level l = new Level(true, "Sunflower", "TripleSunflower");
        l.Plant("Sunflower", 0, 0);
        l.Plant("TripleSunflower", 1, 0);
        Assert.Equal(100, Level.Planted.currentMoney);
        l.Do("wait 3.5");
        Assert.Equal(125, Level.Planted.currentMoney);
        l.Do("wait 3");
        Assert.Equal(225, Level.Planted.currentMoney);
        Assert.Equal("225", GameObject.Find("Money").GetComponent<TMPro.TextMeshProUGUI>().text);
    }

    [Fact]
    public void PeasKillAZombieAndSnowPeasSlowAnother()
    {
        Level l = new Level(true, "Peashooter", "SnowPea");
        l.Plant("Peashooter", 0, 0);
        l.Plant("SnowPea", 1, 0);
        HPcontrol zombie = Level.Zombie("Zombie", 0, 3);
        HPcontrol bucket = Level.Zombie("铁桶僵尸", 1, 3);
        l.Do("wait 3");
        Assert.Equal(180, zombie.Hp);
        Assert.Equal(980, bucket.Hp);
        Assert.True(bucket.isSlowed);
        l.Do("wait 14");
        Assert.True(zombie == null);
        Assert.Equal(1, Level.Waves.ZombieDieNumber);
    }

    // 冰豆：打完后血量不超过 500 才冻成冰雕
    [Fact]
    public void AnIcePeaFreezesOnlyAZombieLeftAtOrBelow500()
    {
        Level l = new Level(true);
        HPcontrol strong = Level.Zombie("铁桶僵尸", 0, 3);
        HPcontrol weak = Level.Zombie("铁桶僵尸", 1, 3);
        weak.Hp = 520;
        l.Do("wait 0.02");
        Shoot("BulletIce", strong);
        Shoot("BulletIce", weak);
        l.Do("wait 0.1");
        Assert.Equal(980, strong.Hp);
        Assert.True(strong != null && strong.isSlowed);
        Assert.True(weak == null);
        Assert.Equal(1, Level.Count("冰雕"));
        Assert.Equal(1, Level.Waves.ZombieDieNumber);
    }

    [Fact]
    public void ASnowPeaSlowsTheZombieForFiveSeconds()
    {
        Level l = new Level(true);
        HPcontrol zombie = Level.Zombie("Zombie", 0, 3);
        l.Do("wait 0.02");
        Shoot("BulletSnow", zombie);
        l.Do("wait 0.1");
        float x = zombie.transform.position.x;
        l.Do("wait 2");
        Assert.Equal(0.5f, x - zombie.transform.position.x, 2);
        Assert.Equal(0.5f, zombie.GetComponent<Animator>().speed);
        l.Do("wait 3");
        Assert.False(zombie.isSlowed);
        Assert.Equal(1f, zombie.GetComponent<Animator>().speed);
        x = zombie.transform.position.x;
        l.Do("wait 2");
        Assert.Equal(1f, x - zombie.transform.position.x, 2);
    }

    [Fact]
    public void PeaThrowerLobsAPodThatSplitsIntoPeasOnItsTarget()
    {
        Level l = new Level(true, "Peathrower");
        l.Plant("Peathrower", 0, 0);
        HPcontrol zombie = Level.Zombie("Zombie", 0, 2);
        for (int i = 0; i < 200 && Level.Count("Peascodbullet") == 0; i++)
        {
            l.Do("wait 0.02");
        }
        Assert.Equal(1, Level.Count("Peascodbullet"));
        for (int i = 0; i < 100 && Level.Count("Peascodbullet") > 0; i++)
        {
            l.Do("wait 0.02");
        }
        Assert.Equal(160, zombie.Hp);
        Assert.Equal(8, Level.Count("Bullet"));
        l.Do("wait 0.04");
        Assert.True(zombie.Hp < 160);
    }

    [Fact]
    public void NutCannonNutTurnsAtEachZombieItHits()
    {
        Level l = new Level(true, "NutConnon");
        l.Plant("NutConnon", 1, 0);
        HPcontrol zombie = Level.Zombie("Zombie", 1, 1);
        l.Do("wait 0.1");
        Rigidbody2D nut = GameObject.Find("BulletNut(Clone)").GetComponent<Rigidbody2D>();
        Assert.Equal(new Vector2(3, 0), nut.velocity);
        l.Do("wait 1.5");
        Assert.Equal(160, zombie.Hp);
        Assert.Equal(45f, Mathf.Abs(Mathf.Atan2(nut.velocity.y, nut.velocity.x) * Mathf.Rad2Deg), 1);
        Assert.Equal(3f, nut.velocity.magnitude, 3);
    }

    [Fact]
    public void NutCannonNutHitsAZombieAtItsMuzzle()
    {
        Level l = new Level(true, "NutConnon");
        l.Plant("NutConnon", 1, 0);
        HPcontrol zombie = Level.Zombie("Zombie", 1, -3.7f);
        l.Do("wait 0.5");
        Assert.Equal(160, zombie.Hp);
    }

    [Fact]
    public void ChomperAndTripleChomperEatZombies()
    {
        Level l = new Level(true, "Chomper", "TripleChomper");
        Level.Planted.currentMoney = 400;
        l.Plant("Chomper", 0, 0);
        l.Plant("TripleChomper", 2, 3);
        HPcontrol one = Level.Zombie("Zombie", 0, -2.5f);
        HPcontrol[] three = { Level.Zombie("Zombie", 1, 0), Level.Zombie("Zombie", 3, 0) };
        l.Do("wait 0.5");
        Assert.True(one == null);
        Assert.Equal(1, three.Count(z => z == null));
        l.Do("wait 1.5");
        Assert.All(three, z => Assert.True(z == null));
        Assert.Equal(3, Level.Waves.ZombieDieNumber);
    }

    [Fact]
    public void CherryBombPotatoMineAndFortressExplode()
    {
        Level l = new Level(true, "Cherrybomb", "Potatomine", "PotatoFortress");
        Level.Planted.currentMoney = 400;
        l.Plant("Cherrybomb", 2, 4);
        l.Plant("Potatomine", 0, 0);
        l.Plant("PotatoFortress", 4, 6);
        HPcontrol[] charred = { Level.Zombie("Zombie", 1, 0.5f), Level.Zombie("Zombie", 3, -0.5f) };
        l.Do("wait 0.6");
        Assert.All(charred, z => Assert.True(z == null));
        Assert.Equal(2, Level.Count("灰"));
        l.Do("wait 5");
        Assert.Equal(1, new[] { (3, 5), (3, 6), (3, 7), (4, 5), (4, 7) }.Count(s => Level.PlantAt(s.Item1, s.Item2)?.name == "Potatomine(Clone)"));
        HPcontrol mined = Level.Zombie("Zombie", 0, -2.5f);
        GameObject fortress = Level.PlantAt(4, 6);
        fortress.GetComponent<HPcontrol>().Hp = 50;
        HPcontrol biter = Level.Zombie("Zombie", 4, 2.8f);
        l.Do("wait 3");
        Assert.True(mined == null && biter == null);
        Assert.Null(Level.PlantAt(0, 0));
        Assert.True(fortress == null);
    }

    [Fact]
    public void RandomBoxTurnsIntoARandomPlant()
    {
        Level l = new Level(true, "RandomBox");
        l.Plant("RandomBox", 2, 2);
        Assert.Equal("RandomBox(Clone)", Level.PlantAt(2, 2).name);
        l.Do("wait 1.5");
        GameObject plant = Level.PlantAt(2, 2);
        Assert.Contains(plant.name.Replace("(Clone)", ""), Scenes.Prefabs["RandomBox"].GetComponent<RandomBox>().prefabs.Select(p => p.name));
        Assert.Equal(1, GameObject.Find("Square 2,2").transform.childCount);
    }

    [Fact]
    public void NutWallTakesBites()
    {
        Level l = new Level(true, "Nut");
        l.Plant("Nut", 0, 2);
        HPcontrol zombie = Level.Zombie("Zombie", 0, -1);
        l.Do("wait 4");
        HPcontrol nut = Level.PlantAt(0, 2).GetComponent<HPcontrol>();
        Assert.Equal(3850, nut.Hp);
        Assert.True(nut.GetComponent<Animator>().GetBool("Eaten"));
        Assert.Equal(-1.35f, zombie.transform.position.x, 1);
    }

    [Fact]
    public void ADyingZombieBitesNoMore()
    {
        Level l = new Level(true, "Nut");
        l.Plant("Nut", 0, 2);
        HPcontrol zombie = Level.Zombie("Zombie", 0, -1);
        l.Do("wait 2");
        HPcontrol nut = Level.PlantAt(0, 2).GetComponent<HPcontrol>();
        Assert.Equal(3950, nut.Hp);
        zombie.TakeDamage(zombie.Hp);
        zombie.Die();
        l.Do("wait 1.5");
        Assert.True(zombie == null);
        Assert.Equal(3950, nut.Hp);
    }

    [Fact]
    public void BulletsLeavingTheLawnAreRemoved()
    {
        Level l = new Level(true);
        GameObject bullet = Object.Instantiate(Scenes.Prefabs["Bullet"], new Vector3(9, 0, 0), Quaternion.identity);
        bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(4, 0);
        HPcontrol zombie = Level.Zombie("Zombie", 0, 10.2f);
        l.Do("wait 0.5");
        Assert.True(bullet == null);
        Assert.True(zombie != null);
    }
}
