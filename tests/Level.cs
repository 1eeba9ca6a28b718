using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// 引擎替身是一个共享的世界，测试不能并行
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// 测试用：像玩家一样启动、点按钮、选卡、种植、等待
public class Level
{
    public readonly Host Host = new Host();

    // 从主菜单进入第一关，选卡；battle 为真时开战并等到 Playing
    public Level(bool battle, params string[] cards)
    {
        Do("press Level1", "wait 1");
        foreach (string card in cards)
        {
            Do("press " + card);
        }
        if (battle)
        {
            Do("press Go", "wait 4");
        }
    }

    public void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            int errors = Runtime.ErrorCount;
            string output = Host.Execute(line);
            Assert.True(output == "", line + ": " + output);
            Assert.True(Runtime.ErrorCount == errors, line + ": a script threw");
        }
    }

    public static Planted Planted
    {
        get { return Object.FindObjectOfType<Planted>(); }
    }

    public static 敌人生成 Waves
    {
        get { return 敌人生成.Instance; }
    }

    // 格子 (行, 列) 的中心
    public static string At(int row, int col)
    {
        return (col - 4) + " " + (2 - row);
    }

    // 选卡并点格子；种过的卡开关还开着，第一下只是把它关掉
    public void Plant(string card, int row, int col)
    {
        Do("press " + card);
        if (!GameObject.Find(card).GetComponent<Toggle>().isOn)
        {
            Do("press " + card);
        }
        Do("click " + At(row, col));
    }

    public static GameObject PlantAt(int row, int col)
    {
        Transform square = GameObject.Find("Square " + row + "," + col).transform;
        return square.childCount > 0 ? square.Cast<Transform>().First().gameObject : null;
    }

    // 激活的某个预制体副本的个数
    public static int Count(string prefab)
    {
        return Runtime.Objects.Count(go => go.name == prefab + "(Clone)" && go.activeInHierarchy);
    }

    // 在某行某处放一只僵尸（场景里的预制体）
    public static HPcontrol Zombie(string prefab, int row, float x)
    {
        return Object.Instantiate(Scenes.Prefabs[prefab], new Vector3(x, 2 - row, 0), Quaternion.identity).GetComponent<HPcontrol>();
    }
}
