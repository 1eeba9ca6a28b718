/*
 * Spawns single zombies, or a lone fence, in fresh levels and checks the visible results:
 * position, hp, animator flags, armour sprites, dropped parts and the fence's text and bars.
 * Damage goes through HPcontrol.TakeDamage, and where death matters the test then calls Die
 * itself. Short waits let one update pass before each check.
 */
using UnityEngine;
using Xunit;

public class ZombieTests
{
    [Fact]
    public void ZombiesWalkAndBiteAndPigsBreakTheFence()
    {
        Level l = new Level(true, "Peashooter", "Nut");
        l.Plant("Nut", 0, 0);
        l.Plant("Peashooter", 3, 0);
        HPcontrol walker = Level.Zombie("Zombie", 0, -2);
        HPcontrol rider = Level.Zombie("ZombiePig", 3, -2.5f);
        Level.Zombie("Pigs", 4, -2);
        l.Do("wait 1");
        // Starting at x -2, the walker is at -2.5 after one second, so it moves 0.5 units per
        // second.
        Assert.Equal(-2.5f, walker.transform.position.x, 2);
        l.Do("wait 3");
        Assert.True(Level.PlantAt(0, 0).GetComponent<HPcontrol>().Hp < 4000);
        Assert.True(Level.PlantAt(3, 0).GetComponent<HPcontrol>().Hp < 300);
        Assert.True(rider.GetComponent<Animator>().GetBool("attack"));
        HPcontrol shooter = Level.PlantAt(3, 0).GetComponent<HPcontrol>();
        float hp = shooter.Hp;
        rider.TakeDamage(400);
        rider.Die();
        // Once the rider is dead, the shooter's hp must stay the same, so a dead rider no longer
        // bites.
        l.Do("wait 0.9");
        Assert.Equal(hp, shooter.Hp);
        // This brings the test to 15 seconds in all, by which time the pigs in row 4 have
        // destroyed the Wall, and the host's text shows the fence as broken.
        l.Do("wait 10.1");
        Assert.Null(Object.FindObjectOfType<Wall>());
        Assert.Contains("fence: broken", l.Host.Show());
    }

    [Fact]
    public void ArmourChangesTwiceThenFallsOff()
    {
        Level l = new Level(true);
        HPcontrol zombie = Level.Zombie("铁桶僵尸", 0, 5);
        l.Do("wait 0.02");
        SpriteRenderer armour = zombie.transform.Find("防具").GetComponent<SpriteRenderer>();
        // Total damage runs 150, 250, 450 and then 650: no sprite, then 铁桶2, then 铁桶3, and then
        // the armour child is gone and one particle remains.
        zombie.TakeDamage(150);
        l.Do("wait 0.02");
        Assert.Null(armour.sprite);
        zombie.TakeDamage(100);
        l.Do("wait 0.02");
        Assert.Equal("铁桶2", armour.sprite.name);
        zombie.TakeDamage(200);
        l.Do("wait 0.02");
        Assert.Equal("铁桶3", armour.sprite.name);
        zombie.TakeDamage(200);
        l.Do("wait 0.04");
        Assert.Null(zombie.transform.Find("防具"));
        Assert.Equal(1, Level.Count("Particle"));
    }

    // 血量到 100 掉手；死时有头才掉头（被吃或冻住的没有头）
    [Fact]
    public void AZombieDropsItsHandAt100AndItsHeadWhenItDies()
    {
        Level l = new Level(true);
        HPcontrol zombie = Level.Zombie("Zombie", 0, 5);
        HPcontrol headless = Level.Zombie("Zombie", 1, 5);
        l.Do("wait 0.02");
        // At 99 total damage there is no hand yet; one more point, making 100, drops it.
        zombie.TakeDamage(99);
        l.Do("wait 0.02");
        Assert.Equal(0, Level.Count("Hand"));
        zombie.TakeDamage(1);
        l.Do("wait 0.02");
        Assert.Equal(1, Level.Count("Hand"));
        zombie.TakeDamage(100);
        zombie.Die();
        headless.hasHead = false;
        headless.Die();
        l.Do("wait 0.02");
        Assert.Equal(1, Level.Count("Head"));
        Assert.True(zombie.GetComponent<Animator>().GetBool("Die"));
        // Both deaths are counted, whether or not the zombie had a head.
        Assert.Equal(2, Level.Waves.ZombieDieNumber);
        float x = zombie.transform.position.x;
        l.Do("wait 0.5");
        Assert.Equal(x, zombie.transform.position.x);
        Assert.False(zombie.GetComponent<Animator>().GetBool("move"));
        l.Do("wait 0.5");
        // Unity's overloaded == makes destroyed objects equal null, so this checks that both
        // corpses are removed within about a second.
        Assert.True(zombie == null && headless == null);
    }

    [Fact]
    public void TheFenceShowsItsHpAndBreaksAtZero()
    {
        Level l = new Level(true);
        Wall wall = Object.FindObjectOfType<Wall>();
        // 300 damage out of 1000 leaves 700, so the text reads 700 / 1000 and the fill is 0.7.
        wall.TakeDamage(300);
        l.Do("wait 0.02");
        Assert.Equal("栅栏血量700 / 1000", wall.hpText.text);
        Assert.Equal(0.7f, wall.hpImg.fillAmount, 3);
        l.Do("wait 1");
        // The effect bar trails behind the real fill and is still almost full one second later.
        Assert.InRange(wall.hpEffectImg.fillAmount, 0.98f, 1f);
        wall.TakeDamage(700);
        l.Do("wait 0.02");
        // The other 700 damage brings hp to zero, and the wall object is destroyed.
        Assert.True(wall == null);
    }
}
