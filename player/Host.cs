/*
 * Drives the game from text commands. The constructor resets the runtime, registers both scenes
 * and loads the first. Execute turns one line into a call: wait runs frames, press, click, move,
 * key and slide inject input and then run one frame, and show prints a snapshot of the current
 * scene. Objects are found by name among active ones, so a command reaches only what is currently
 * in the hierarchy. Execute returns an empty string on success and an error or usage text
 * otherwise.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// 播放器：做 Unity 播放器的那部分——加载场景、跑帧、把点击和按键交给脚本
public class Host
{
    public Host()
    {
        Runtime.Reset();
        Scenes.Register();
        // Scenes must be registered before LoadScene can pick index 0, which is Menu in Register's
        // order.
        Runtime.LoadScene(0);
    }

    // 一行命令；返回要打印的文字
    public string Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // rest is everything after the command word, so press Start Button gives the name Start
        // Button with its inner space kept.
        string rest = line.Substring(line.IndexOf(words[0]) + words[0].Length).Trim();
        try
        {
            switch (words[0])
            {
                case "wait":
                    Wait(Number(words[1]));
                    return "";
                case "press":
                    return Press(rest) ? "" : "no active object named " + rest;
                case "click":
                case "rclick":
                    Click(Number(words[1]), Number(words[2]), words[0] == "click" ? 0 : 1);
                    return "";
                case "move":
                    Move(Number(words[1]), Number(words[2]));
                    return "";
                case "key":
                    return Key(rest) ? "" : "unknown key " + rest;
                case "slide":
                    // The slider name is all the text before the last space and the value is the
                    // last word: slide Volume 0.3 sets Volume to 0.3.
                    string name = rest.Substring(0, rest.LastIndexOf(' '));
                    return Slide(name, Number(words[words.Length - 1])) ? "" : "no active slider named " + name;
                case "show":
                    return Show();
            }
        }
        catch (IndexOutOfRangeException)
        {
        }
        catch (ArgumentOutOfRangeException)
        {
        }
        catch (FormatException)
        {
        }
        // An unknown command word ends here. So do missing arguments, a slide line with no space
        // and numbers that do not parse, through the caught exceptions.
        return "cannot read: " + line + " (commands: wait S, press NAME, click X Y, rclick X Y, move X Y, key space, slide NAME V, show)";
    }

    static float Number(string s)
    {
        // InvariantCulture makes 0.5 parse with a dot whatever the machine's locale is.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    public void Wait(float seconds)
    {
        // The frame count is the duration divided by the runtime's frame time, rounded: 0.5 s at a
        // 0.1 s frame gives 5 frames. The loop stops early once the game has asked to quit.
        for (int i = 0; i < Math.Round(seconds / Runtime.FrameTime) && !Runtime.QuitRequested; i++)
        {
            Runtime.Frame();
        }
    }

    static GameObject Find(string name)
    {
        // Copies made by Instantiate carry the (Clone) suffix, so a plain name also finds a
        // spawned copy when no active object has the exact name.
        return Runtime.Objects.FirstOrDefault(go => go.activeInHierarchy && go.name == name)
            ?? Runtime.Objects.FirstOrDefault(go => go.activeInHierarchy && go.name == name + "(Clone)");
    }

    // 点击界面物体：事件系统把点击交给它的 IPointerClickHandler，按钮调用它的目标
    public bool Press(string name)
    {
        GameObject go = Find(name);
        if (go == null)
        {
            return false;
        }
        // Every click handler on the object is called, then the scene's registered onClick for
        // that name, and then one frame runs.
        foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
        {
            handler.OnPointerClick(new PointerEventData());
        }
        // The lookup uses the typed name, so press RewardCard reaches the handler registered as
        // RewardCard even when the object found is RewardCard(Clone).
        if (Scenes.Buttons.TryGetValue(name, out Action<GameObject> click))
        {
            click(go);
        }
        Runtime.Frame();
        return true;
    }

    public void Move(float x, float y)
    {
        // World coordinates are turned into screen space through Camera.main, so each scene must
        // have a camera tagged MainCamera.
        Runtime.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
        Runtime.Frame();
    }

    // 在世界坐标 (x, y) 点鼠标：0 左键，1 右键
    public void Click(float x, float y, int button)
    {
        // The button goes down before Move, so the frame that Move runs sees the press at the new
        // position.
        Runtime.MouseDown(button);
        Move(x, y);
    }

    public bool Key(string key)
    {
        if (key != "space")
        {
            return false;
        }
        Runtime.KeyDown(KeyCode.Space);
        Runtime.Frame();
        return true;
    }

    public bool Slide(string name, float value)
    {
        Slider slider = Find(name)?.GetComponent<Slider>();
        if (slider == null)
        {
            return false;
        }
        slider.value = value;
        Runtime.Frame();
        return true;
    }

    static string Plain(string name)
    {
        return name.Replace("(Clone)", "");
    }

    static GameObject Named(string name)
    {
        return Runtime.Objects.FirstOrDefault(go => go.name == name);
    }

    // 卡牌：名字、价格、冷却、能否点
    static string Cards(string holderName, bool slots)
    {
        GameObject holder = Named(holderName);
        if (holder == null)
        {
            return "";
        }
        // Cards are ordered top row first, then left to right. The slot number inverts the pool
        // layout, so x = -336 is slot 1 and x = -120 is slot 3 (216 / 108 = 2, plus 1).
        return string.Join("; ", holder.transform.Cast<Transform>().Select(t => t.GetComponent<ToggleCooldown>()).Where(tc => tc != null)
            .OrderByDescending(tc => tc.transform.localPosition.y).ThenBy(tc => tc.transform.localPosition.x)
            .Select(tc => (slots ? "[" + (Math.Round((tc.transform.localPosition.x + 336) / 108) + 1) + "] " : "")
                + tc.name + " cost " + tc.cost + " cooldown " + tc.cooldownTimeRemaining.ToString("0.0", CultureInfo.InvariantCulture)
                + (tc.isCooldownActive ? " cooling" : "") + (tc.toggle.interactable ? " interactable" : " locked") + (tc.toggle.isOn ? " on" : "")));
    }

    public string Show()
    {
        StringBuilder s = new StringBuilder();
        Scene scene = SceneManager.GetActiveScene();
        s.Append("scene " + scene.name + ", state " + (GameManager.Instance != null ? GameManager.Instance.currentState.ToString() : "-"));
        s.AppendLine(", time scale " + Time.timeScale + ", time " + Time.time.ToString("0.0", CultureInfo.InvariantCulture));
        // Money and the two card lists appear only in a scene that has a Planted object.
        Planted planted = UnityEngine.Object.FindObjectOfType<Planted>();
        if (planted != null)
        {
            s.AppendLine("money " + planted.currentMoney);
            s.AppendLine("bar: " + Cards("框框", true));
            s.AppendLine("pool: " + Cards("大框", false));
        }
        foreach (Square square in Runtime.Objects.Select(go => go.GetComponent<Square>()).Where(q => q != null && q.transform.childCount > 0))
        {
            Vector3 p = square.transform.position;
            foreach (Transform plant in square.transform)
            {
                HPcontrol hp = plant.GetComponent<HPcontrol>();
                // Row and column invert the lawn layout: a square at (1, -1) is row 2 - (-1) = 3,
                // column 1 + 4 = 5.
                s.AppendLine("square row " + Math.Round(2 - p.y) + " col " + Math.Round(p.x + 4) + ": " + Plain(plant.name) + (hp != null ? " HP " + hp.Hp : ""));
            }
        }
        foreach (GameObject z in GameObject.FindGameObjectsWithTag("Zombies"))
        {
            s.AppendLine("zombie " + Plain(z.name) + " x " + z.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture)
                + " row " + Math.Round(2 - z.transform.position.y) + " HP " + z.GetComponent<HPcontrol>().Hp);
        }
        敌人生成 waves = 敌人生成.Instance;
        if (waves != null)
        {
            Image progress = Named("Progress").GetComponent<Image>();
            s.AppendLine("waves: index " + waves.waveIndex + " of max " + waves.maxWaveIndex + ", spawned " + waves.ZombieCurrent + "/" + waves.totalZombies
                + ", this wave " + waves.ZombieDieCurrent + "/" + waves.totalZombiesInWave + " dead, dead in all " + waves.ZombieDieNumber
                + ", progress " + progress.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        }
        // Each pair maps an object name to the label that is printed when an active object has
        // that name.
        string[] shown = new[] { ("大波僵尸", "huge wave"), ("最后一波", "final wave"), ("旗子升起来", "flag raised"), ("失败", "lost panel"), ("RewardCard(Clone)", "reward card"), ("PauseMenu", "pause menu") }
            .Where(b => Runtime.Objects.Any(go => go.name == b.Item1 && go.activeInHierarchy)).Select(b => b.Item2).ToArray();
        s.AppendLine("shown: " + (shown.Length > 0 ? string.Join(", ", shown) : "none"));
        GameObject fenceText = Named("FenceText");
        if (fenceText != null)
        {
            // When no Wall exists, the fence is reported as broken instead of its text.
            s.AppendLine("fence: " + (UnityEngine.Object.FindObjectOfType<Wall>() != null ? fenceText.GetComponent<TMPro.TextMeshProUGUI>().text : "broken"));
        }
        GameObject music = Named("Music");
        if (music != null)
        {
            s.AppendLine("music volume " + music.GetComponent<AudioSource>().volume.ToString("0.00", CultureInfo.InvariantCulture));
        }
        return s.ToString().TrimEnd();
    }
}
