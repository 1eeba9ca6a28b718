/*
 * Stands in for animation clips: while the object's Animator is enabled, each clip advances its
 * own clock by the frame time times the animator speed, then reads animator parameters to decide
 * when to act. Acting means re-activating a child part, whose OnEnable is the attack, or setting a
 * flag on a linked plant script. Firing restarts the clock. Subclasses differ only in which
 * parameters they read and consume and when they fire.
 */
using UnityEngine;

// 动画片段做的事：在 Unity 里由片段的关键帧和动画事件完成，这里由播放器按动画器参数来做。动画器停用时什么也不做。
public abstract class Clip : MonoBehaviour
{
    public GameObject part; // 片段里重新激活的子物体
    public float interval; // 片段长度（秒）
    protected Animator anim;
    protected float time;

    void Start()
    {
        // The Animator must sit on the same object, because Update reads it every frame.
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        if (anim.enabled)
        {
            // The clock is scaled by speed: at speed 0.5 a 1.5 s interval takes 3 s of real frames
            // to fill.
            time += Time.deltaTime * anim.speed;
            Play();
        }
    }

    protected abstract void Play();

    // 重新激活子物体，它的 OnEnable 就是一次攻击
    protected void Fire()
    {
        // Turning the part off first makes its OnEnable run again even if it was still active.
        part.SetActive(false);
        part.SetActive(true);
        time = 0;
    }
}

// 豌豆射手、寒冰射手：attack 触发后每隔一段时间射一次，idle 触发后停止
public class ShooterClip : Clip
{
    bool attacking;

    protected override void Play()
    {
        if (anim.GetBool("attack"))
        {
            // Each parameter is reset once it is read, so a trigger switches the state only once,
            // and attacking stays as it is between triggers.
            anim.ResetTrigger("attack");
            attacking = true;
        }
        if (anim.GetBool("idle"))
        {
            anim.ResetTrigger("idle");
            attacking = false;
        }
        // time is not cleared on attack, so if it already exceeds interval the first shot comes at
        // once.
        if (attacking && time >= interval)
        {
            Fire();
        }
    }
}

// 投手：attack 为真时每隔一段时间投一次
public class ThrowerClip : Clip
{
    protected override void Play()
    {
        if (anim.GetBool("attack") && time >= interval)
        {
            Fire();
        }
    }
}

// 坚果炮：attack 触发时发射并开始装填，charge 触发结束装填
public class NutConnonClip : Clip
{
    public NutConnon cannon;
    bool reloading;

    protected override void Play()
    {
        // Each branch consumes only the trigger expected in the current state, so firing and
        // reloading alternate.
        if (reloading && anim.GetBool("charge"))
        {
            anim.ResetTrigger("charge");
            reloading = false;
        }
        else if (!reloading && anim.GetBool("attack"))
        {
            anim.ResetTrigger("attack");
            Fire();
            cannon.charge = true;
            reloading = true;
        }
    }
}

// 大嘴花：attack 时咬下并开始咀嚼，swallow 时吞下
public class ChomperClip : Clip
{
    public Chomper chomper;

    protected override void Play()
    {
        // chomper.charge marks the jaw as full: a bite is taken only while it is empty and a
        // swallow only while it is full.
        if (anim.GetBool("attack") && !chomper.charge)
        {
            Fire();
            chomper.charge = true;
        }
        else if (anim.GetBool("swallow") && chomper.charge)
        {
            gameObject.SendMessage("swallow");
            chomper.charge = false;
        }
    }
}

// 三头大嘴花：attack 时咬下，过一会儿合上嘴
public class TripleChomperClip : Clip
{
    public TripleChomper chomper;

    protected override void Play()
    {
        if (anim.GetBool("attack") && !chomper.charge)
        {
            Fire();
            chomper.charge = true;
        }
        else if (chomper.charge && time >= interval)
        {
            // Fire reset the clock, so the jaw closes interval seconds after the bite, which is 1
            // s in the scene.
            chomper.charge = false;
        }
    }
}

// 土豆雷：出土后才可以爆炸
public class PotatomineClip : Clip
{
    public Potatomine mine;

    protected override void Play()
    {
        if (time >= interval)
        {
            mine.可以 = true;
        }
    }
}

// 随机盒子：打开后变成随机植物，然后消失
public class RandomBoxClip : Clip
{
    protected override void Play()
    {
        if (time >= interval)
        {
            gameObject.SendMessage("Generate");
            gameObject.SendMessage("die");
            // Disabling the clip stops its Update, so Generate and die are sent only once.
            enabled = false;
        }
    }
}

// 僵尸：attack 为真时大约每秒咬一口；Die 之后是死亡片段，不再咬
public class ZombieClip : Clip
{
    protected override void Play()
    {
        if (anim.GetBool("attack") && !anim.GetBool("Die") && time >= interval)
        {
            // The clock is cleared by hand here, because the scene gives this clip no part to
            // fire.
            time = 0;
            gameObject.SendMessage("Attack");
        }
    }
}
