// 替身（stand-in）：代替 DOTween 的 DOMove、DOJump 与 OnComplete。按脚本的调用写成，不是 DOTween 的源码。
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public class Tweener
    {
        internal Transform target;
        internal Vector3 from;
        internal Vector3 to;
        internal float duration;
        internal float elapsed;
        internal float jumpPower;
        internal int jumps;
        internal TweenCallback done;

        public Tweener OnComplete(TweenCallback action)
        {
            done = action;
            return this;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return TweenRunner.Add(new Tweener { target = target, from = target.position, to = endValue, duration = duration });
        }

        // 沿弧线跳到终点
        public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            return TweenRunner.Add(new Tweener { target = target, from = target.position, to = endValue, duration = duration, jumpPower = jumpPower, jumps = numJumps });
        }
    }

    // 补间在自己的常驻物体上按缩放后的时间运行
    class TweenRunner : MonoBehaviour
    {
        static TweenRunner instance;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static Tweener Add(Tweener t)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenRunner>();
            }
            instance.tweens.Add(t);
            return t;
        }

        void Update()
        {
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.target == null)
                {
                    tweens.Remove(t);
                    continue;
                }
                t.elapsed += Time.deltaTime;
                float p = t.duration > 0 ? Mathf.Clamp01(t.elapsed / t.duration) : 1;
                // Progress maps linearly to position in this stub, while DOTween's default ease is
                // OutQuad, so the in-between points differ.
                Vector3 at = t.from + (t.to - t.from) * p;
                if (t.jumps > 0)
                {
                    float q = p * t.jumps % 1;
                    at.y += t.jumpPower * 4 * q * (1 - q);
                }
                t.target.position = at;
                if (p >= 1)
                {
                    tweens.Remove(t);
                    t.done?.Invoke();
                }
            }
        }
    }
}
