/*
 * Keeps an AudioSource's volume tied to a UI slider: Start copies the current volume into the
 * slider, then every slider change writes straight back to the source.
 */
using UnityEngine;
using UnityEngine.UI; // 如果你在使用Slider，需要这个命名空间

public class BGMcontrol : MonoBehaviour
{
    public Slider volumeSlider; // 拖入Inspector，这是你的进度条
    public AudioSource audioSource; // 拖入Inspector，这是你的音乐

    void Start()
    {
        // 初始化进度条为当前音量
        volumeSlider.value = audioSource.volume;

        // 绑定事件，这样当滑动条值改变时，调用SetVolume
        volumeSlider.onValueChanged.AddListener(SetVolume);
    }

    void SetVolume(float volume)
    {
        // volume是进度条的值，这里直接赋值给AudioSource的volume属性
        audioSource.volume = volume;
    }
}
