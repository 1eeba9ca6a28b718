// 替身（stand-in）：代替 Unity 的 2D 物理（碰撞体、刚体、重叠查询、触发消息）。按脚本的调用写成，不是 Unity 的源码。
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Bounds bounds
        {
            // Extents ignore the transform's scale and rotation, unlike Unity, which scales and
            // rotates collider bounds.
            get { return new Bounds { center = (Vector2)transform.position + offset, extents = Extents() }; }
        }

        internal abstract Vector2 Extents();

        // 点到形状的距离，在形状内为 0
        internal abstract float Distance(Vector2 p);

        internal bool Live
        {
            get { return !destroyed && enabled && gameObject.activeInHierarchy; }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Extents()
        {
            return size / 2;
        }

        internal override float Distance(Vector2 p)
        {
            Vector2 c = bounds.center;
            float dx = Mathf.Abs(p.x - c.x) - size.x / 2;
            float dy = Mathf.Abs(p.y - c.y) - size.y / 2;
            return new Vector2(dx > 0 ? dx : 0, dy > 0 ? dy : 0).magnitude;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 Extents()
        {
            return new Vector2(radius, radius);
        }

        internal override float Distance(Vector2 p)
        {
            float d = Vector2.Distance(p, bounds.center) - radius;
            return d > 0 ? d : 0;
        }
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1f;
        internal Vector2? target;

        public Vector2 velocity { get; set; }

        // 下一步物理时移到该处
        public void MovePosition(Vector2 position)
        {
            target = position;
        }
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static Vector2 gravity
        {
            // Gravity is fixed here, while Unity lets Physics2D.gravity be set.
            get { return new Vector2(0, -9.81f); }
        }

        public static Collider2D[] OverlapPointAll(Vector2 point)
        {
            return Colliders().Where(c => c.Distance(point) <= 0).ToArray();
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Colliders().Where(c => c.Distance(point) <= radius).ToArray();
        }

        static List<Collider2D> Colliders()
        {
            return Runtime.objects.Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
        }

        static bool Touches(Collider2D a, Collider2D b)
        {
            if (b is CircleCollider2D circle)
            {
                return a.Distance(circle.bounds.center) < circle.radius;
            }
            if (a is CircleCollider2D)
            {
                return Touches(b, a);
            }
            Bounds p = a.bounds;
            Bounds q = b.bounds;
            return p.min.x < q.max.x && q.min.x < p.max.x && p.min.y < q.max.y && q.min.y < p.max.y;
        }

        // 一步物理：移动刚体，再发触发消息（Enter 一次，Stay 每步，Exit 分开或失效时）
        internal static void Step(float dt)
        {
            foreach (Rigidbody2D rb in Runtime.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Rigidbody2D>()).ToList())
            {
                Vector3 p = rb.transform.position;
                if (rb.target != null)
                {
                    rb.transform.position = new Vector3(rb.target.Value.x, rb.target.Value.y, p.z);
                    rb.target = null;
                }
                else
                {
                    rb.velocity = rb.velocity + gravity * (rb.gravityScale * dt);
                    rb.transform.position = p + (Vector3)(rb.velocity * dt);
                }
            }
            List<Collider2D> live = Colliders();
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D a in live.Where(c => c.GetComponentInParent<Rigidbody2D>() != null))
            {
                foreach (Collider2D b in live)
                {
                    // Only pairs that include a trigger are recorded, and unlike Unity, solid
                    // colliders never block motion or send collision messages.
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger) && Touches(a, b))
                    {
                        touching.Add(a.id < b.id ? (a, b) : (b, a));
                    }
                }
            }
            HashSet<(Collider2D, Collider2D)> before = contacts;
            contacts = new HashSet<(Collider2D, Collider2D)>();
            foreach ((Collider2D, Collider2D) pair in before.Where(p => !touching.Contains(p)))
            {
                Send(pair, "OnTriggerExit2D");
            }
            foreach ((Collider2D a, Collider2D b) pair in touching)
            {
                if (pair.a.Live && pair.b.Live)
                {
                    contacts.Add(pair);
                    Send(pair, before.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
                }
                else if (before.Contains(pair))
                {
                    Send(pair, "OnTriggerExit2D");
                }
            }
        }

        // 消息发给两边物体上的所有脚本
        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            Deliver(pair.a, pair.b, message);
            Deliver(pair.b, pair.a, message);
        }

        static void Deliver(Collider2D self, Collider2D other, string message)
        {
            if (self.gameObject.destroyed || !self.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour mb in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Runtime.Call(mb, message, other);
            }
        }
    }
}
