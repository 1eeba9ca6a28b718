/*
 * Builds the two scenes in code. Register hands the runtime one build method per scene. Each build
 * creates the objects, fills the components' fields, and records named buttons in Buttons so
 * Host.Press can invoke them. Level1 first makes templates under an inactive holder (placeholders,
 * bullets, plants, zombies, the reward card), which later fields, RandomBox, the cards and the
 * waves refer to. It then builds the camera, UI, GameManager, spawner, card pool, the 5 by 9 lawn,
 * house, edge destroyers, fence, pause menu and music. Each build clears Buttons first, and Level1
 * also clears Prefabs, so entries from an earlier scene do not remain.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

// 两个场景：场景文件里的物体和 Inspector 里设的值，这里用代码搭出来。图片与声音是空白占位。
public static class Scenes
{
    public static readonly Dictionary<string, Action<GameObject>> Buttons = new Dictionary<string, Action<GameObject>>(); // 按钮名 → onClick 的调用
    /// <summary>
    /// Templates by name. Zombie looks up Head, Hand and 灰 here, so those must be created before
    /// any zombie.
    /// </summary>
    public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
    /// <summary>
    /// The inactive parent of the current Level1 templates, replaced on every Level1 build.
    /// </summary>
    static GameObject holder;

    // 按生成顺序登记场景
    public static void Register()
    {
        // The order sets the indexes that LoadScene and OnSelected use: Menu is 0 and Level1 is 1.
        Runtime.AddScene("Menu", BuildMenu);
        Runtime.AddScene("Level1", BuildLevel1);
    }

    static GameObject Obj(string name, float x, float y, GameObject parent = null, bool active = true, bool ui = false)
    {
        // UI objects get a RectTransform when they are created.
        GameObject go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // Passing false keeps the given coordinates local to the parent; a null parent places the
        // object at the root.
        go.transform.SetParent(parent?.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static GameObject Ui(string name, float x, float y, GameObject parent, bool active = true)
    {
        return Obj(name, x, y, parent, active, true);
    }

    static GameObject Button(string name, GameObject parent, Action<GameObject> click)
    {
        // A later button with the same name replaces the earlier handler.
        Buttons[name] = click;
        return Ui(name, 0, 0, parent);
    }

    static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }

    static Camera MainCamera()
    {
        GameObject go = Obj("Main Camera", 0, 0);
        go.transform.position = new Vector3(0, 0, -10);
        // The tag lets Camera.main, which Host.Move uses, find this camera. Its z of -10 puts it
        // behind the z = 0 plane the scene is laid out on.
        go.tag = "MainCamera";
        return Add<Camera>(go);
    }

    static void BuildMenu()
    {
        Buttons.Clear();
        MainCamera();
        GameObject canvas = Ui("Canvas", 0, 0, null);
        Menu menu = Add<Menu>(Obj("Menu", 0, 0));
        // The pause menu starts inactive, so show lists it only once it has been activated.
        menu.menu = Ui("PauseMenu", 0, 0, canvas, false);
        Button("Start", canvas, go => menu.OnclickStart());
        Button("Level1", canvas, go => menu.OnSelected(1));
        Button("Exit", canvas, go => menu.Exit());
    }

    static GameObject Prefab(string name, string tag = "Untagged")
    {
        // Templates hang under the inactive holder, so they are never active in the hierarchy and
        // Host's name search skips them.
        GameObject p = Obj(name, 0, 0, holder);
        p.tag = tag;
        Add<SpriteRenderer>(p);
        Prefabs[name] = p;
        return p;
    }

    static T Trigger<T>(GameObject go, float x, float y) where T : Collider2D
    {
        T c = Add<T>(go);
        // offset moves the collider centre relative to the object, in local units.
        c.offset = new Vector2(x, y);
        c.isTrigger = true;
        return c;
    }

    static GameObject Shot(string name, float radius, float gravity)
    {
        GameObject b = Prefab(name, "Bullet");
        // Shots are round triggers. Gravity 0 keeps a shot level, while the pod's gravity 1 makes
        // it subject to gravity.
        Trigger<CircleCollider2D>(b, 0, 0).radius = radius;
        Add<Rigidbody2D>(b).gravityScale = gravity;
        return b;
    }

    // 植物：根上有动画器和渲染器，先加身体碰撞体（圆），再加范围盒
    static GameObject Plant(string name, float hp)
    {
        GameObject p = Prefab(name, "Plant");
        Add<Animator>(p);
        Trigger<CircleCollider2D>(p, 0, 0).radius = 0.3f;
        HPcontrol h = Add<HPcontrol>(p);
        h.maxHp = hp;
        h.Hp = hp;
        return p;
    }

    static void Range(GameObject p, float width, float height)
    {
        // The box is shifted by half its width so it starts at the plant and reaches forward: a
        // width of 10 spans local x 0 to 10.
        Trigger<BoxCollider2D>(p, width / 2, 0).size = new Vector2(width, height);
    }

    static T Clip<T>(GameObject p, GameObject part, float interval) where T : Clip
    {
        // Clips that only count time are given a null part.
        T clip = Add<T>(p);
        clip.part = part;
        clip.interval = interval;
        return clip;
    }

    // 僵尸：先加受击盒（死亡时被关掉），再加脚下的身体碰撞体（圆）
    static GameObject Zombie(string name, float hp, float speed)
    {
        GameObject z = Prefab(name, "Zombies");
        Add<SortingGroup>(z);
        Add<Rigidbody2D>(z).gravityScale = 0;
        Trigger<BoxCollider2D>(z, 0, 0).size = new Vector2(0.8f, 0.9f);
        Trigger<CircleCollider2D>(z, 0, -0.4f).radius = 0.1f;
        Add<Animator>(z);
        Add<AudioSource>(z);
        HPcontrol h = Add<HPcontrol>(z);
        h.maxHp = hp;
        h.Hp = hp;
        // These fields come from Prefabs, so the placeholder templates must be built before any
        // zombie.
        h.dieTime = 1;
        h.head = Prefabs["Head"];
        h.hand = Prefabs["Hand"];
        h.灰 = Prefabs["灰"];
        h.place = Obj("place", 0, 0.5f, z);
        h.lostplace = Obj("lostplace", -0.2f, 0.1f, z);
        h.生成灰 = Obj("生成灰", 0, -0.3f, z);
        // Only walking zombies get the Zombies walker and a bite clip with a 1 s interval.
        // ZombiePig and Pigs pass a speed of 0 and get their own scripts below.
        if (speed > 0)
        {
            Zombies walker = Add<Zombies>(z);
            walker.speed = speed;
            // The slowed speed is half the normal one: 0.5 becomes 0.25.
            walker.Slowspeed = speed / 2;
            walker.attackplace = Obj("attackplace", -0.25f, 0, z);
            Clip<ZombieClip>(z, null, 1);
        }
        return z;
    }

    static 敌人生成.EnemyData Enemy(GameObject zombie, params int[] rows)
    {
        // counts has one slot per spawn row, and each listed row adds one. So Enemy(zombie, 0, 2)
        // spawns one zombie in row 0 and one in row 2, and a repeated row spawns two there.
        敌人生成.EnemyData e = new 敌人生成.EnemyData { zombie = zombie, counts = new int[5] };
        foreach (int r in rows)
        {
            e.counts[r]++;
        }
        return e;
    }

    static void BuildLevel1()
    {
        Buttons.Clear();
        Prefabs.Clear();
        holder = Obj("Prefabs", 0, 0, null, false);
        // Bare templates that later fields point to.
        foreach (string name in new[] { "Particle", "Dirt", "Head", "Hand", "灰", "冰雕" })
        {
            Prefab(name);
        }
        GameObject particle = Prefabs["Particle"];
        GameObject sun = Prefab("Sun");
        Add<Sun>(sun).sunnumber = 25;

        // 子弹
        GameObject pea = Shot("Bullet", 0.1f, 0);
        Bullet bullet = Add<Bullet>(pea);
        bullet.bulletDamage = 20;
        bullet.粒子 = particle;
        BulletSnow snow = Add<BulletSnow>(Shot("BulletSnow", 0.1f, 0));
        snow.bulletDamage = 20;
        snow.粒子 = particle;
        BulletIce ice = Add<BulletIce>(Shot("BulletIce", 0.1f, 0));
        ice.bulletDamage = 20;
        ice.粒子 = particle;
        ice.冰雕 = Prefabs["冰雕"];
        GameObject nut = Shot("BulletNut", 0.15f, 0);
        Add<AudioSource>(nut);
        Add<BulletNut>(nut).bulletDamage = 40;
        GameObject pod = Shot("Peascodbullet", 0.15f, 1);
        Peascodbullet peascod = Add<Peascodbullet>(pod);
        peascod.bulletDamage = 40;
        peascod.粒子 = particle;
        peascod.bulletPrefab = pea;

        // 植物
        GameObject peashooter = Plant("Peashooter", 300);
        Range(peashooter, 10, 0.5f);
        Add<Peashooter>(peashooter);
        // The attack part starts inactive; ShooterClip re-enables it every 1.5 s while attacking.
        plantatk shot = Add<plantatk>(Obj("attack", 0, 0, peashooter, false));
        shot.zidan = pea;
        shot.shoot = Obj("shoot", 0.3f, 0.15f, peashooter);
        shot.speed = 4;
        shot.sprite = peashooter.GetComponent<SpriteRenderer>();
        Clip<ShooterClip>(peashooter, shot.gameObject, 1.5f);

        GameObject snowPea = Plant("SnowPea", 300);
        Range(snowPea, 10, 0.5f);
        Add<Peashooter>(snowPea);
        SnowAttack snowShot = Add<SnowAttack>(Obj("attack", 0, 0, snowPea, false));
        snowShot.zidan = snow.gameObject;
        snowShot.zidan2 = ice.gameObject;
        snowShot.shoot = Obj("shoot", 0.3f, 0.15f, snowPea);
        snowShot.sprite = snowPea.GetComponent<SpriteRenderer>();
        Clip<ShooterClip>(snowPea, snowShot.gameObject, 1.5f);

        GameObject sunflower = Plant("Sunflower", 300);
        Add<Sunflower>(sunflower).flowersunPrefab = sun;

        GameObject tripleSunflower = Plant("TripleSunflower", 300);
        TripleSunflower triple = Add<TripleSunflower>(tripleSunflower);
        triple.flowersunPrefab = sun;
        triple.sunplace = new[] { Obj("sun1", -0.3f, 0.3f, tripleSunflower).transform, Obj("sun2", 0, 0.4f, tripleSunflower).transform, Obj("sun3", 0.3f, 0.3f, tripleSunflower).transform };

        GameObject wallnut = Plant("Nut", 4000);
        wallnut.GetComponent<HPcontrol>().nutScript = Add<Nut>(wallnut);

        GameObject nutConnon = Plant("NutConnon", 300);
        Range(nutConnon, 10, 0.5f);
        NutConnon cannon = Add<NutConnon>(nutConnon);
        cannon.attackRate = 3;
        NutAtk nutShot = Add<NutAtk>(Obj("NutAtk", 0, 0, nutConnon, false));
        nutShot.zidan = nut;
        nutShot.shoot = Obj("shoot", 0.3f, 0.1f, nutConnon);
        nutShot.speed = 3;
        // Interval 0: the cannon's clip ignores time and waits only for the attack and charge
        // triggers.
        Clip<NutConnonClip>(nutConnon, nutShot.gameObject, 0).cannon = cannon;

        GameObject peathrower = Plant("Peathrower", 300);
        Peathrower thrower = Add<Peathrower>(peathrower);
        ThrowerAtk throw1 = Add<ThrowerAtk>(Obj("ThrowerAtk", 0, 0, peathrower, false));
        throw1.zidan = pod;
        throw1.shoot = Obj("shoot", 0, 0.3f, peathrower);
        throw1.peathrower = thrower;
        Clip<ThrowerClip>(peathrower, throw1.gameObject, 2);

        GameObject chomper = Plant("Chomper", 300);
        Range(chomper, 1.4f, 0.5f);
        Chomper jaws = Add<Chomper>(chomper);
        jaws.attackRate = 8;
        ChomperATK bite = Add<ChomperATK>(Obj("ChomperATK", 0, 0, chomper, false));
        bite.chomper = jaws;
        // The Chomper also uses interval 0, since its clip acts on attack and swallow, not on
        // time.
        Clip<ChomperClip>(chomper, bite.gameObject, 0).chomper = jaws;

        GameObject tripleChomper = Plant("TripleChomper", 300);
        Range(tripleChomper, 1.4f, 2.5f);
        TripleChomper jaws3 = Add<TripleChomper>(tripleChomper);
        ChomperATK bite3 = Add<ChomperATK>(Obj("ChomperATK", 0, 0, tripleChomper, false));
        bite3.tripleChomper = jaws3;
        // The triple chomper's jaw closes 1 s after each bite.
        Clip<TripleChomperClip>(tripleChomper, bite3.gameObject, 1).chomper = jaws3;

        GameObject cherrybomb = Plant("Cherrybomb", 300);
        Add<Cherrybomb>(cherrybomb).粒子 = particle;

        GameObject potatomine = Plant("Potatomine", 300);
        Potatomine mine = Add<Potatomine>(potatomine);
        mine.粒子 = particle;
        // The mine can explode only after its clip has counted 5 s of animator time.
        Clip<PotatomineClip>(potatomine, null, 5).mine = mine;

        GameObject potatoFortress = Plant("PotatoFortress", 1500);
        potatoFortress.GetComponent<HPcontrol>().dieTime = 0.5f; // 倒下前的片刻，它在 Update 里爆炸
        PotatoFortress fortress = Add<PotatoFortress>(potatoFortress);
        fortress.prefab = potatomine;
        fortress.粒子 = particle;

        GameObject randomBox = Plant("RandomBox", 300);
        RandomBox box = Add<RandomBox>(randomBox);
        // These are eleven templates; Cherrybomb and RandomBox itself are not among the outcomes.
        box.prefabs = new[] { peashooter, snowPea, sunflower, tripleSunflower, wallnut, nutConnon, peathrower, chomper, tripleChomper, potatomine, potatoFortress };
        box.lizi = particle;
        box.place = Obj("place", 0, 0, randomBox);
        // The box acts once its clip has counted 1 s.
        Clip<RandomBoxClip>(randomBox, null, 1);

        // 僵尸
        GameObject zombie = Zombie("Zombie", 200, 0.5f);
        GameObject bucketZombie = Zombie("铁桶僵尸", 1000, 0.5f);
        // The bucket zombie is a plain zombie with extra child parts (armour, body, arm, head),
        // each with a renderer and its own HP thresholds.
        GameObject bucket = Obj("防具", 0, 0.45f, bucketZombie);
        Add<SpriteRenderer>(bucket);
        Add<AudioSource>(bucket);
        防具 armour = Add<防具>(bucket);
        armour.sprites = new[] { Blank("铁桶2"), Blank("铁桶3") };
        armour.半血 = 800;
        armour.残血 = 600;
        armour.没血 = 400;
        armour.粒子 = particle;
        GameObject body = Obj("身体", 0, 0, bucketZombie);
        Add<SpriteRenderer>(body);
        变换 change = Add<变换>(body);
        change.sprites = Blank("残破身体");
        change.半血 = 200;
        GameObject arm = Obj("手臂", -0.2f, 0.1f, bucketZombie);
        Add<SpriteRenderer>(arm);
        掉落 drop = Add<掉落>(arm);
        drop.没血 = 100;
        drop.粒子 = particle;
        GameObject face = Obj("头", 0, 0.3f, bucketZombie);
        Add<SpriteRenderer>(face);
        Add<NoHpDestroy>(face).半血 = 0;
        GameObject zombiePig = Zombie("ZombiePig", 400, 0);
        ZombiePig rider = Add<ZombiePig>(zombiePig);
        rider.speed = 0.6f;
        rider.duration = 0.1f;
        GameObject pigs = Zombie("Pigs", 300, 0);
        Pigs pig = Add<Pigs>(pigs);
        pig.speed = 0.8f;
        pig.duration = 0.1f;

        // 奖励卡
        GameObject reward = Ui("RewardCard", 0, 0, holder);
        Add<AudioSource>(reward);
        Plantcard plantcard = Add<Plantcard>(reward);
        plantcard.Prefab = tripleSunflower;
        plantcard.plantToggle = Add<Toggle>(reward);
        plantcard.dirt = Prefabs["Dirt"];
        // The handler looks up Plantcard on the pressed object, so it works on whichever copy Host
        // found.
        Buttons["RewardCard"] = go => go.GetComponent<Plantcard>().OnSelected(0);

        // 场景
        Camera cam = MainCamera();
        GameObject canvas = Ui("Canvas", 0, 0, null);
        GameObject ui = Ui("UI", 0, 0, canvas);
        // The bar starts at y 800 and the pool at y -800. GameManager also gets mark objects at y
        // 440 and y 0 for them.
        GameObject bar = Ui("框框", 0, 800, ui);
        GameObject pool = Ui("大框", 0, -800, canvas);
        TextMeshProUGUI money = Add<TextMeshProUGUI>(Ui("Money", -500, 440, ui));
        GameObject 全部 = Ui("全部", 600, -480, ui, false);
        GameObject progress = Ui("Progress", 0, 0, 全部);
        Add<Image>(progress);
        ((RectTransform)progress.transform).sizeDelta = new Vector2(200, 20);
        GameObject pauseMenu = Ui("PauseMenu", 0, 0, canvas, false);
        GameObject lost = Ui("失败", 0, 0, canvas, false);

        GameObject gmObject = Obj("GameManager", 0, 0);
        Add<AudioSource>(gmObject);
        GameManager gm = Add<GameManager>(gmObject);
        gm.大波僵尸 = Ui("大波僵尸", 0, 0, canvas, false);
        gm.最后一波 = Ui("最后一波", 0, -100, canvas, false);
        gm.Card = reward;
        gm.生成 = Ui("生成", 0, 100, canvas);
        gm.canvasTransform = canvas.transform;
        gm.audioClips = new[] { new AudioClip { name = "大波僵尸" } };
        gm.大框 = pool;
        gm.框框 = bar;
        gm.大框原来位置 = Ui("大框原来位置", 0, 0, canvas);
        gm.大框移动位置 = Ui("大框移动位置", 0, -800, canvas);
        gm.框框原来位置 = Ui("框框原来位置", 0, 440, canvas);
        gm.cam = cam;
        gm.相机原来位置 = Obj("相机原来位置", 0, 0);
        // Both camera marks carry the camera's z of -10; the second lies 3 units to the right.
        gm.相机原来位置.transform.position = cam.transform.position;
        gm.相机移动位置 = Obj("相机移动位置", 3, 0);
        gm.相机移动位置.transform.position = new Vector3(3, 0, -10);
        gm.推车组 = Obj("推车组", -5, 0, null, false);
        gm.僵尸组 = Obj("僵尸组", 8, 0);
        gm.铲子 = Ui("铲子", 400, 440, ui, false);
        gm.三连 = Ui("三连", 300, 440, ui, false);
        gm.准备 = Ui("准备", 0, 0, ui, false);
        gm.naturalSun = Add<NaturalSun>(Obj("NaturalSun", 0, 4));
        gm.naturalSun.flowersunPrefab = sun;
        // Natural sun and the flag manager both start disabled, so neither runs its updates until
        // it is enabled.
        gm.naturalSun.enabled = false;
        gm.flagManager = Add<FlagManager>(Obj("FlagManager", 0, 0));
        gm.flagManager.全部 = 全部;
        gm.flagManager.progress = progress;
        gm.flagManager.head = Ui("Head", 100, 0, 全部);
        gm.flagManager.旗子 = Ui("旗子", -100, 0, 全部);
        gm.flagManager.旗子升起来 = Ui("旗子升起来", -100, 20, 全部, false);
        gm.flagManager.enabled = false;
        // Go is registered as a child of the pool, so press Go calls GameManager.Onclick while the
        // pool is active.
        Button("Go", pool, go => gm.Onclick());

        敌人生成 spawner = Add<敌人生成>(Obj("敌人生成", 0, 0));
        spawner.spawnPoints = new Transform[5];
        for (int r = 0; r < 5; r++)
        {
            // Spawn point r sits at x 7 with the same y as lawn row r, so counts[r] spawns into
            // row r.
            spawner.spawnPoints[r] = Obj("生成点" + r, 7, 2 - r).transform;
        }
        // The three waves hold 2, 3 and 4 zombies, 9 in all.
        spawner.waveDatas = new[]
        {
            new 敌人生成.WaveData { enemies = new[] { Enemy(zombie, 2), Enemy(pigs, 4) } },
            new 敌人生成.WaveData { enemies = new[] { Enemy(bucketZombie, 1), Enemy(zombie, 3), Enemy(zombiePig, 4) } },
            new 敌人生成.WaveData { enemies = new[] { Enemy(zombie, 0, 2), Enemy(bucketZombie, 3), Enemy(pigs, 4) } },
        };
        spawner.waveDelay = 10;
        spawner.spawnDelay = 2;

        Obj("Sun Management", -7.5f, 4.5f);
        GameObject plantedObject = Obj("Planted", 0, 0);
        Add<AudioSource>(plantedObject);
        Planted planted = Add<Planted>(plantedObject);
        // Text is a non-public field of Planted, so the money label is assigned through
        // reflection.
        typeof(Planted).GetField("Text", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(planted, money);
        planted.currentMoney = 300;
        planted.dirt = Prefabs["Dirt"];
        CardManager cards = Add<CardManager>(Obj("CardManager", 0, 0));
        cards.canvas1 = bar;
        cards.canvas2 = pool;
        cards.planted = planted;
        (GameObject plant, int cost, float cooldown)[] deck =
        {
            (peashooter, 100, 5), (snowPea, 175, 5), (sunflower, 50, 5), (tripleSunflower, 150, 10), (wallnut, 50, 10),
            (nutConnon, 150, 10), (peathrower, 150, 10), (chomper, 150, 10), (tripleChomper, 250, 15), (cherrybomb, 150, 20),
            (potatomine, 25, 10), (potatoFortress, 200, 20), (randomBox, 50, 10),
        };
        for (int i = 0; i < deck.Length; i++)
        {
            // Cards fill rows of 7 in the pool, 108 apart from x -336, with rows 150 apart: deck
            // entry 8 sits at (-228, 0). Each card is named after its plant template, and show
            // prints that name.
            GameObject card = Ui(deck[i].plant.name, -336 + i % 7 * 108, 150 - i / 7 * 150, pool);
            Add<Card>(card);
            ToggleCooldown tc = Add<ToggleCooldown>(card);
            tc.toggle = Add<Toggle>(card);
            // Cards start locked, and show reports them as locked until something makes them
            // interactable.
            tc.toggle.interactable = false;
            tc.Prefab = deck[i].plant;
            tc.cost = deck[i].cost;
            tc.cooldownDuration = deck[i].cooldown;
            tc.cooldownImage = Add<Image>(Ui("冷却", 0, 0, card));
        }

        // 草坪：5 行 9 列，格子 (行 r, 列 c) 的中心在 x = c - 4, y = 2 - r
        for (int r = 0; r < 5; r++)
        {
            for (int c = 0; c < 9; c++)
            {
                GameObject square = Obj("Square " + r + "," + c, c - 4, 2 - r);
                square.tag = "Ground";
                Add<BoxCollider2D>(square).isTrigger = true;
                // 层数 grows by row: row 0 gets 10 and row 4 gets 50.
                Add<Square>(square).层数 = (r + 1) * 10;
            }
        }
        Lost house = Add<Lost>(Obj("House", -5.75f, 0));
        // The house trigger is 6 units tall, covering all five rows at x -5.75, left of column 0
        // at x -4.
        Trigger<BoxCollider2D>(house.gameObject, 0, 0).size = new Vector2(0.5f, 6);
        house.lost = lost;
        house.ui = ui;
        // Four triggers lie just outside the play area on the left, right, top and bottom, each
        // with a Destroyer.
        foreach ((float x, float y, float w, float h) edge in new[] { (-10.5f, 0f, 1f, 14f), (10.5f, 0f, 1f, 14f), (0f, 6f, 22f, 1f), (0f, -6f, 22f, 1f) })
        {
            GameObject destroyer = Obj("Destroyer", edge.x, edge.y);
            Add<Destroyer>(destroyer);
            Trigger<BoxCollider2D>(destroyer, 0, 0).size = new Vector2(edge.w, edge.h);
        }
        // 栅栏在第 4 行（只有猪和猪僵尸走这一行）
        GameObject fence = Obj("Fence", -4.75f, -2);
        fence.tag = "wall";
        Add<SpriteRenderer>(fence);
        Trigger<CircleCollider2D>(fence, 0, 0).radius = 0.3f;
        Wall wall = Add<Wall>(fence);
        wall.maxHp = 1000;
        wall.Hp = 1000;
        // The fence HP widgets sit in the UI; show prints FenceText while a Wall exists.
        wall.hpImg = Add<Image>(Ui("FenceHp", 600, -440, ui));
        wall.hpEffectImg = Add<Image>(Ui("FenceHpEffect", 600, -440, ui));
        wall.hpText = Add<TextMeshProUGUI>(Ui("FenceText", 600, -400, ui));

        Menu menu = Add<Menu>(Obj("Menu", 0, 0));
        menu.menu = pauseMenu;
        // Pause sits in the UI, while Resume, Restart, MainMenu and the volume slider are children
        // of the inactive pause menu. Host can therefore press or slide them only while the pause
        // menu is active.
        Button("Pause", ui, go => menu.打开());
        Button("Resume", pauseMenu, go => menu.关闭());
        Button("Restart", pauseMenu, go => menu.reload());
        Button("MainMenu", pauseMenu, go => menu.OnSelected(0));
        GameObject music = Obj("Music", 0, 0);
        BGMcontrol bgm = Add<BGMcontrol>(music);
        bgm.audioSource = Add<AudioSource>(music);
        // show prints this AudioSource volume, which starts at 0.5.
        bgm.audioSource.volume = 0.5f;
        bgm.volumeSlider = Add<Slider>(Ui("Volume", 0, -100, pauseMenu));
    }
}
