/*
 * Tracks health for plants, walls and zombies. TakeDamage only subtracts from Hp, so callers such
 * as Bullet check GetHp and call Die, which chooses an ending from the tag, the isCharred flag and
 * whether the head is still attached. Each frame Update pushes Hp into the Animator and, for
 * zombies, drops a hand prefab once Hp reaches 100 or below. Highlight and Slow run coroutines
 * that recolor the same list of child renderer materials, and isSlowed decides which color the
 * flash restores.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Rendering;

public class HPcontrol : MonoBehaviour
{
    public float maxHp;
    public float Hp;
    public float dieTime;
    /// <summary>
    /// Holds the configured dieTime, copied in Start, so SlowRoutine can double dieTime and later
    /// put it back.
    /// </summary>
    public float dieTimemarked;
    public Animator myAnim;
    public bool losthand;
    public bool hasHead = true;
    public GameObject head;
    public GameObject hand;
    public GameObject place;
    public GameObject lostplace;
    private Color originalColor; 
    private AudioSource defenseAudioSource;
    public Nut nutScript; // 添加对Nut脚本的引用

    private Color slowColor = new Color(0.4f, 0.5f, 0.88f, 1.0f); // 减速时的颜色
    public bool isSlowed = false; // 是否处于减速状态
    public bool isCharred = false; // 是否处于烧焦状态
    private Coroutine slowCoroutine; // 用于存储协程的引用
    public GameObject 生成灰;
    public GameObject 灰;
    private Coroutine highlightCoroutine;
    private List<SpriteRenderer> spriteRenderers = new List<SpriteRenderer>(); // 存储所有需要高亮的 SpriteRenderer 组件
    private bool isHighlighted = false;// 存储当前对象是否处于高亮状态
    private SortingGroup sortingGroup; // SortingGroup 组件的引用

    void Start()
    {
        dieTimemarked = dieTime;
        myAnim = GetComponent<Animator>();

        // 添加父对象和所有子对象的 SpriteRenderer 组件到高亮列表
        spriteRenderers.AddRange(GetComponentsInChildren<SpriteRenderer>());

        if (spriteRenderers.Count > 0)
        {
            // The first renderer's material color becomes the base color that SlowRoutine
            // restores. With no renderers it is left unset.
            originalColor = spriteRenderers[0].material.color;
        }

        // 获取 SortingGroup 组件
        sortingGroup = GetComponent<SortingGroup>();

        // Only an object with a child named 防具 gets an armor audio source; without one, TakeDamage
        // plays no sound.
        Transform defenseTransform = gameObject.transform.Find("防具");
        if (defenseTransform != null)
        {
            defenseAudioSource = defenseTransform.GetComponent<AudioSource>();
        }
    }

    void Update()
    {
        myAnim.SetFloat("Hp", Hp);
        // losthand makes the hand spawn at most once. Objects not tagged Zombies never set it, so
        // for them the check repeats every frame with no effect.
        if (Hp <= 100 && !losthand) // 检查是否需要丢失手
        {
            if (gameObject.CompareTag("Zombies"))
            {
                GameObject newHand = Instantiate(hand);
                newHand.transform.position = lostplace.transform.position;
                losthand = true; // 设置为已丢失手
            }
        }
    }

    public float GetMaxHp()
    {
        return maxHp;
    }

    public float GetHp()
    {
        return Hp;
    }

    public void TakeDamage(float damage)
    {
        // Hp is not clamped and can go negative. Die is not called here, so the caller must check
        // GetHp afterwards.
        Hp -= damage;

        // 调用Nut脚本的SetEatenTrigger方法
        if (nutScript != null)
        {
            nutScript.SetEatenTrigger();
        }

        // 播放防具音效
        if (gameObject.name.Contains("铁桶僵尸") && defenseAudioSource != null)
        {
            defenseAudioSource.Play();
        }
        else if (gameObject.name.Contains("桶桶僵尸") && defenseAudioSource != null)
        {
            defenseAudioSource.Play();
        }
    }

    public void BoomDie()
    {
        GameObject newAsh = Instantiate(灰);
        newAsh.transform.position = 生成灰.transform.position;
        // 获取生成物体的 SpriteRenderer 组件
        SpriteRenderer spriteRenderer = newAsh.GetComponent<SpriteRenderer>();
        if (spriteRenderer != null)
        {
            // 设置生成物体的层数
            spriteRenderer.sortingOrder = sortingGroup.sortingOrder;
        }
        Destroy(gameObject);
    }

    public void LostHead()
    {
        GameObject newHead = Instantiate(head);
        newHead.transform.position = place.transform.position;
        hasHead = false; // 设置为已丢失头部
    }

    public void Die()
    {
        if (gameObject.CompareTag("Zombies"))
        {
            // The kill counters on 敌人生成 are raised before the death style is chosen, so charred
            // zombies are counted too.
            敌人生成.Instance.ZombieDieNumber += 1;
            敌人生成.Instance.ZombieDieCurrent += 1;
        }
        // A charred object turns to ash and is destroyed at once, whatever its tag.
        if (isCharred)
        {
            // 调用BoomDie方法
            BoomDie();
        }
        else if (gameObject.CompareTag("Plant") || gameObject.CompareTag("wall"))
        {
            // Plants and walls are removed after dieTime seconds without any animation flag.
            Destroy(gameObject, dieTime);
        }
        else if (hasHead && gameObject.CompareTag("Zombies"))
        {
            // A zombie that still has its head plays the death animation and drops the head
            // prefab. One without a head only animates. Either way it is destroyed after dieTime,
            // which is doubled while a slow is active.
            myAnim.SetBool("Die", true);
            LostHead();
            Destroy(gameObject, dieTime);
        }
        else if (!hasHead && gameObject.CompareTag("Zombies"))
        {
            myAnim.SetBool("Die", true);
            Destroy(gameObject, dieTime);
        }
    }

    public void Highlight()
    {
        // A call during a running flash is ignored rather than restarted, so rapid hits do not
        // lengthen the flash.
        if (!isHighlighted)
        {
            
            if (highlightCoroutine != null)
            {
                StopCoroutine(highlightCoroutine);
            }
            highlightCoroutine = StartCoroutine(HighlightRoutine());
        }
      
    }

    IEnumerator HighlightRoutine()
    {
        isHighlighted = true;
        // The base color is read from the first renderer at flash time and brightened by 0.3 per
        // channel with full alpha, so (0.5, 0.5, 0.5) becomes (0.8, 0.8, 0.8). During a slow the
        // base read here is the slow tint.
        Color originalColor = spriteRenderers[0].material.color;
        Color highlightColor = new Color(originalColor.r + 0.3f, originalColor.g + 0.3f, originalColor.b + 0.3f, 1);
        foreach (SpriteRenderer spriteRenderer in spriteRenderers)
        {
            if (spriteRenderer != null)
            {
                spriteRenderer.material.color = highlightColor;
            }
        }

        yield return new WaitForSeconds(0.2f);
        foreach (SpriteRenderer spriteRenderer in spriteRenderers)
        {
            if (spriteRenderer != null)
            {
                // Restores the slow tint if a slow is still running; otherwise it restores the
                // color read when this flash began.
                spriteRenderer.material.color = isSlowed ? slowColor : originalColor; // 恢复原本颜色
            }
        }
        isHighlighted = false;
    }

    public void Slow()
    {
        if (slowCoroutine != null)
        {
            StopCoroutine(slowCoroutine);
        }
        // Calling Slow again restarts the five-second period instead of stacking it.
        slowCoroutine = StartCoroutine(SlowRoutine());
    }

    IEnumerator SlowRoutine()
    {
        isSlowed = true;
        myAnim.speed = 0.5f;
        // The doubled value is derived from dieTimemarked, not the current dieTime, so repeated
        // slows never compound. A dieTime of 2 becomes 4 and goes back to 2 afterwards.
        dieTime = dieTimemarked * 2;
        foreach (SpriteRenderer spriteRenderer in spriteRenderers)
        {
            if (spriteRenderer != null)
            {
                spriteRenderer.material.color = slowColor;
            }
        }
        yield return new WaitForSeconds(5f);
        myAnim.speed = 1f;
        dieTime = dieTimemarked;
        isSlowed = false;
        foreach (SpriteRenderer spriteRenderer in spriteRenderers)
        {
            if (spriteRenderer != null)
            {
                // Resets to the color captured in Start, not to the local color that
                // HighlightRoutine uses.
                spriteRenderer.material.color = originalColor;
            }
        }
    }
}
