/*
 * Single persistent manager that runs the level flow. Start keeps the music off and moves the
 * camera, then slides 大框 and 框框 into place. Onclick sets Move, slides 大框 away and moves the camera
 * back. It then reveals the play UI, enables the sun and flag scripts, and two seconds later turns
 * the music on and sets Playing. Update watches 敌人生成.Instance and announces the final wave once.
 * After every wave is spent and no Zombies-tagged objects remain, it sets Won and drops a reward
 * card once.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public GameObject 大波僵尸;
    public GameObject 最后一波;
    public GameObject Card;
    public GameObject 生成;
    public bool Go;
    public bool Do;
    public Transform canvasTransform;
    public AudioClip[] audioClips;
    public AudioSource audio;
    public static GameManager Instance;
    public GameObject 大框;
    public GameObject 框框;
    public GameObject 大框原来位置;
    public GameObject 大框移动位置;
    public GameObject 框框原来位置;
    public Camera cam;
    public GameObject 相机原来位置;
    public GameObject 相机移动位置;
    public NaturalSun naturalSun;
    public FlagManager flagManager;
    public GameObject 推车组;
    public GameObject 僵尸组;
    public GameObject 铲子;
    public GameObject 三连;
    public GameObject 准备;

    public State currentState;
    public GameObject[] zombies;

    private void Awake()
    {
        // The first instance survives scene loads and any later copy destroys itself, so Instance
        // keeps referring to the first one.
        if (Instance == null)
        {
            Instance = this;  // 设置单例实例
            DontDestroyOnLoad(gameObject);  // 标记为不销毁，持续存在于整个游戏中
        }
        else
        {
            Destroy(gameObject);  // 如果已经存在另一个实例，销毁当前的重复实例
        }
    }
    /// <summary>
    /// audio stays disabled until WaitToPlay turns it on when play begins.
    /// </summary>
    void Start()
    {
        audio = GetComponent<AudioSource>();
        audio.enabled = false;
        cam.transform.DOMove(相机移动位置.transform.position, 1).OnComplete(() =>
        {
            大框.transform.DOMove(大框原来位置.transform.position, 0.5f);
            框框.transform.DOMove(框框原来位置.transform.position, 0.5f);
        });
        

    }

    public void Onclick()
    {
        currentState = State.Move;
        大框.transform.DOMove(大框移动位置.transform.position, 0.5f).OnComplete(() =>
        {
            cam.transform.DOMove(相机原来位置.transform.position, 1).OnComplete(() =>
            {
                三连.SetActive(true);
                铲子.SetActive(true);
                准备.SetActive(true);
                StartCoroutine(WaitToPlay());
                naturalSun.enabled = true;
                flagManager.enabled = true;
                Destroy(僵尸组);
            });
        });
        // Runs at once, before either tween finishes, unlike the steps inside the completion
        // callbacks.
        推车组.SetActive(true);
        

    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(3);
        最后一波.SetActive(true);
    }
    IEnumerator WaitToPlay()
    {
        yield return new WaitForSeconds(2);
        audio.enabled = true;
        currentState = State.Playing;
    }

    public enum State
    {
        Start,
        Won,
        Lost,
        Playing,
        Move,
    }
    void Update()
    {
        // Being in the scene at build index 0 destroys the persistent manager object.
        if(SceneManager.GetActiveScene().buildIndex == 0)
        {
            Destroy(Instance.gameObject);
        }
        switch(currentState)
        {
            case State.Start:
                break;
            case State.Won:
                break;
            case State.Lost:
                break;
            case State.Playing:
                break;
            case State.Move:
                break;
        }
        // Go latches, so 大波僵尸, the sound and the delayed 最后一波 reveal (3 s later through Wait) fire
        // only once.
        if (敌人生成.Instance.ZombieDieCurrent >= 敌人生成.Instance.totalZombiesInWave && 敌人生成.Instance.waveIndex == 敌人生成.Instance.maxWaveIndex&&Go == false )
        {
            Go = true;
            大波僵尸.SetActive(true);
            audio.PlayOneShot(audioClips[0]);
            StartCoroutine(Wait());
        }
        // Refreshed every frame, because the win check needs no Zombies-tagged object left in the
        // scene.
        zombies = GameObject.FindGameObjectsWithTag("Zombies");
        // Do latches, so the win branch and its card spawn run once; waveIndex must already be
        // past maxWaveIndex.
        if (敌人生成.Instance.ZombieCurrent == 敌人生成.Instance.totalZombies && Do == false && 敌人生成.Instance.waveIndex > 敌人生成.Instance.maxWaveIndex && zombies.Length ==0)
        {
            currentState = State.Won;
            audio.enabled = false;
            Do = true;
            GameObject cardObj = Instantiate(Card);
            cardObj.transform.SetParent(canvasTransform, true);
            cardObj.transform.position = 生成.transform.position;
            cardObj.transform.localScale = new Vector3(2, 2, 2);
            // The card jumps from 生成's position to a point 0.2 right and 0.2 down, with height
            // 0.5, one jump, over 0.5 s.
            cardObj.transform.DOJump(new Vector3(生成.transform.position.x + 0.2f, 生成.transform.position.y - 0.2f, 生成.transform.position.z), 0.5f, 1, 0.5f);
        }
    }
}
