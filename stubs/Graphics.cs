// 替身（stand-in）：代替 Unity 的相机、动画器、渲染与声音组件。没有画面也没有声音，只保存脚本读写的状态。不是 Unity 的源码。
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float ScreenWidth = 1920;
        const float ScreenHeight = 1080;
        const float OrthographicSize = 5;

        // 带 MainCamera 标签的激活相机
        public static Camera main
        {
            get
            {
                return Runtime.objects.Where(go => go.activeInHierarchy && go.CompareTag("MainCamera"))
                    .Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        float UnitsPerPixel
        {
            get { return OrthographicSize * 2 / ScreenHeight; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // Screen size and orthographic size are fixed here at 1920 by 1080 and 5, where Unity
            // reads the real screen and camera settings.
            return new Vector3(c.x + (p.x - ScreenWidth / 2) * UnitsPerPixel, c.y + (p.y - ScreenHeight / 2) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + ScreenWidth / 2, (p.y - c.y) / UnitsPerPixel + ScreenHeight / 2, p.z - c.z);
        }
    }

    // 只有参数，没有动画片段；片段的效果由宿主程序播放
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public float speed { get; set; } = 1f;

        public void SetBool(string name, bool value)
        {
            parameters[name] = value ? 1 : 0;
        }

        public bool GetBool(string name)
        {
            return parameters.TryGetValue(name, out float v) && v != 0;
        }

        // 触发器是一个布尔值，直到被消耗
        public void SetTrigger(string name)
        {
            // Nothing consumes the trigger in this stub, so it stays set until ResetTrigger,
            // whereas in Unity a transition that uses it resets it.
            SetBool(name, true);
        }

        public void ResetTrigger(string name)
        {
            SetBool(name, false);
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public int sortingOrder;
        Material own;

        // 每个渲染器有自己的材质
        public Material material
        {
            get { return own ?? (own = new Material()); }
        }
    }

    public class AudioClip : Object
    {
    }

    // 静音
    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder;
    }
}
