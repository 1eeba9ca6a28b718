/*
 * Runs the card bar that shows and spends currentMoney; each ToggleCooldown holds a toggle,
 * prefab, cost and cooldown. Turning a toggle on selects its index and turns the previous toggle
 * off. While the state is Playing, Update keeps a preview at the mouse and a half-transparent
 * ghost on the free Ground square under it. A left click on free ground with enough money creates
 * the plant, parents it to the Square, subtracts the cost, drops dirt, starts the card's cooldown
 * and clears the selection. Every frame also refreshes the money text and each toggle's
 * interactable flag.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Planted : MonoBehaviour
{

    [SerializeField] private TextMeshProUGUI Text; // 引用UI文本组件

    public int currentMoney; // 当前资金

    /// <summary>
    /// -1 means no card is selected; any other value is an index into toggleCooldownsList.
    /// </summary>
    public int selectedIndex = -1; // 当前选择的预制体的索引
    public List<ToggleCooldown> toggleCooldownsList = new List<ToggleCooldown>(); // 预制体列表

    private GameObject previewObject; // 预览对象
    private GameObject hoverPreviewObject; // 悬空预览对象
    private AudioSource audio;
    public GameObject dirt;


    void Start()
    {
        audio = GetComponent<AudioSource>();
        for (int i = 0; i < toggleCooldownsList.Count; i++)
        {
            // The loop variable is copied so each listener captures its own index rather than the
            // shared i.
            int index = i;
            toggleCooldownsList[i].toggle.onValueChanged.AddListener((isOn) =>
            {
                OnToggleValueChanged(index, isOn);
            });
        }
    }

    public void OnToggleValueChanged(int index, bool isOn)
    {
        // Selection is ignored outside Playing. Turning a toggle off never clears selectedIndex
        // here; only planting or a right click does that.
        if (isOn && GameManager.Instance.currentState == GameManager.State.Playing)
        {
            // 取消其他toggle的选择
            if (selectedIndex != -1 && selectedIndex != index)
            {
                // Setting isOn to false on the old toggle fires this handler again with isOn
                // false, and the first check ignores that call.
                toggleCooldownsList[selectedIndex].toggle.isOn = false;
            }
            selectedIndex = index;
            // The old preview is dropped so that Update builds a new one from the newly selected
            // card's prefab on the next frame.
            DestroyPreviewObject(); // 销毁当前预览对象
        }
    }

    void Update()
    {
        // 更新UI文本以反映当前资金
        Text.text = currentMoney.ToString();

        // Runs for every card each frame, whether or not anything is selected.
        UpdateToggleInteractability(); // 检查是否可交互

        if (selectedIndex != -1 && GameManager.Instance.currentState == GameManager.State.Playing) // 如果有预制体被选中且游戏状态为Playing
        {
            ToggleCooldown selectedToggleCooldown = toggleCooldownsList[selectedIndex];

            // The preview is built once per selection and afterwards only moved.
            if (previewObject == null && selectedToggleCooldown.Prefab != null)
            {
                // 创建预览对象并禁用不必要的组件
                previewObject = Instantiate(selectedToggleCooldown.Prefab);
                // Animator and Collider2D are used without null checks, so every prefab that
                // reaches this point needs both on its root.
                previewObject.GetComponent<Animator>().enabled = false;
                previewObject.GetComponent<Collider2D>().enabled = false;

                // 禁用脚本组件
                if (previewObject.GetComponent<BoxCollider2D>() != null)
                {
                    previewObject.GetComponent<BoxCollider2D>().enabled = false;
                }

                // Only these four plant scripts are disabled on the preview, and each only when it
                // is present.
                if (previewObject.GetComponent<Sunflower>() != null)
                {
                    previewObject.GetComponent<Sunflower>().enabled = false;
                }

                if (previewObject.GetComponent<Potatomine>() != null)
                {
                    previewObject.GetComponent<Potatomine>().enabled = false;
                }

                if (previewObject.GetComponent<TripleSunflower>() != null)
                {
                    previewObject.GetComponent<TripleSunflower>().enabled = false;
                }

                if (previewObject.GetComponent<PotatoFortress>() != null)
                {
                    previewObject.GetComponent<PotatoFortress>().enabled = false;
                }
            }
        }

        if (previewObject != null) // 有预览对象时更新其位置并处理悬空预览
        {
            // 获取鼠标在世界坐标中的位置
            Vector2 mouseWorldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            previewObject.transform.position = mouseWorldPosition; // 更新预览对象的位置
            // HandleHoverPreview indexes toggleCooldownsList[selectedIndex]. It is called only
            // here, while a preview exists, and every place in this class that sets selectedIndex
            // to -1 also destroys the preview.
            HandleHoverPreview(); // 处理悬空预览
        }

        // 检测鼠标点击事件
        if (Input.GetMouseButtonDown(0) && selectedIndex != -1 && GameManager.Instance.currentState == GameManager.State.Playing) // 左键点击且当前有选择的预制体且游戏状态为Playing
        {
            Vector2 mouseWorldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Collider2D[] hitColliders = Physics2D.OverlapPointAll(mouseWorldPosition); // 检测所有碰撞体
            bool placedOnPlane = false;
            Vector2 positionToPlace = Vector2.zero; // 默认值
            Square placedSquare = null;

            foreach (var collider in hitColliders)
            {
                Square square = collider.GetComponent<Square>();
                // The first collider tagged Ground whose Square is not 占有 wins. A Square is
                // required on Ground colliders, because 占有 is read without a null check.
                if (collider.tag == "Ground" && !square.占有)
                {
                    placedOnPlane = true;
                    positionToPlace = collider.bounds.center;
                    placedSquare = square;
                    break; // 找到适合放置的Square后退出循环
                }
            }
            ToggleCooldown selectedToggleCooldown = toggleCooldownsList[selectedIndex];
            // Money is checked only at click time. With 50 money and a cost of 100, nothing is
            // placed, and the selection and preview both stay.
            if (currentMoney >= selectedToggleCooldown.cost)
            {
                if (placedOnPlane)
                {
                    GameObject newObject = Instantiate(selectedToggleCooldown.Prefab, positionToPlace, Quaternion.identity);
                    // The root collider of the real plant is forced on, and Activate is called
                    // when a Cherrybomb is present.
                    newObject.GetComponent<Collider2D>().enabled = true;

                    // 启用脚本组件
                    Cherrybomb cherrybombScript = newObject.GetComponent<Cherrybomb>();
                    if (cherrybombScript != null)
                    {
                        cherrybombScript.Activate();
                    }
                    // After parenting, the square's 层数 becomes the root sprite's sorting order;
                    // child renderers keep the orders set in the prefab.
                    newObject.transform.SetParent(placedSquare.transform); // 设置父物体为Square

                    SpriteRenderer spriteRenderer = newObject.GetComponent<SpriteRenderer>();
                    if (spriteRenderer != null)
                    {
                        spriteRenderer.sortingOrder = placedSquare.层数;
                    }

                    // The cost is subtracted only after a successful placement; for example, 150
                    // money and a cost of 50 leave 100.
                    currentMoney -= selectedToggleCooldown.cost; // 扣除花费的资金
                    audio.Play();

                    // 在种植位置生成 dirt 对象
                    Vector2 dirtPosition = new Vector2(positionToPlace.x, positionToPlace.y - 0.3f);
                    Instantiate(dirt, dirtPosition, Quaternion.identity);

                    DestroyPreviewObject(); // 销毁预览对象

                    DestroyHoverPreviewObject(); // 销毁悬空预览对象

                    // The cooldown starts with the current index before selectedIndex is reset to
                    // -1.
                    StartCooldownAndDisableToggle(selectedIndex); // 开始冷却并禁用Toggle
                    selectedIndex = -1; // 重置当前选择的预制体的索引
                }
            }
        }
        // 右键取消已激活状态
        else if (Input.GetMouseButtonDown(1) && selectedIndex != -1)
        {
            // A right click cancels only when something is selected and the left-click branch was
            // not taken this frame.
            DestroyPreviewObject(); // 销毁预览对象
            DestroyHoverPreviewObject(); // 销毁悬空预览对象
            selectedIndex = -1; // 重置当前选择的预制体的索引
        }
    }

    /// <summary>
    /// Uses the same square search as placement. While Playing, it creates the ghost once on free
    /// ground and moves it every frame, and it destroys the ghost when the cursor is off free
    /// ground.
    /// </summary>
    void HandleHoverPreview()
    {
        Vector2 mouseWorldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Collider2D[] hitColliders = Physics2D.OverlapPointAll(mouseWorldPosition); // 检测所有碰撞体
        bool canPlaceHere = false;
        Vector2 positionToPlace = Vector2.zero;

        foreach (var collider in hitColliders)
        {
            Square square = collider.GetComponent<Square>();
            if (collider.tag == "Ground" && !square.占有)
            {
                canPlaceHere = true;
                positionToPlace = collider.bounds.center;
                break; // 找到适合放置的Square后退出循环
            }
        }

        ToggleCooldown selectedToggleCooldown = toggleCooldownsList[selectedIndex];

        if (canPlaceHere && selectedToggleCooldown.Prefab != null && hoverPreviewObject == null && GameManager.Instance.currentState == GameManager.State.Playing)
        {
            // 创建悬空预览对象并禁用不必要的组件
            hoverPreviewObject = Instantiate(selectedToggleCooldown.Prefab, positionToPlace, Quaternion.identity);
            // Unlike the cursor preview, this also disables Animators on direct children; deeper
            // descendants are not touched.
            hoverPreviewObject.GetComponent<Animator>().enabled = false;
            foreach (Transform child in hoverPreviewObject.transform)
            {
                Animator animator = child.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.enabled = false;
                }
            }
            hoverPreviewObject.GetComponent<Collider2D>().enabled = false;

            // 禁用脚本组件
            if (hoverPreviewObject.GetComponent<BoxCollider2D>() != null)
            {
                hoverPreviewObject.GetComponent<BoxCollider2D>().enabled = false;
            }

            if (hoverPreviewObject.GetComponent<Sunflower>() != null)
            {
                hoverPreviewObject.GetComponent<Sunflower>().enabled = false;
            }

            if (hoverPreviewObject.GetComponent<Potatomine>() != null)
            {
                hoverPreviewObject.GetComponent<Potatomine>().enabled = false;
            }

            if (hoverPreviewObject.GetComponent<TripleSunflower>() != null)
            {
                hoverPreviewObject.GetComponent<TripleSunflower>().enabled = false;
            }

            if (hoverPreviewObject.GetComponent<PotatoFortress>() != null)
            {
                hoverPreviewObject.GetComponent<PotatoFortress>().enabled = false;
            }

            // 设置预览物体的SpriteRenderer为半透明显示
            SpriteRenderer spriteRenderer = hoverPreviewObject.GetComponent<SpriteRenderer>();
            if (spriteRenderer != null)
            {
                Color color = spriteRenderer.color;
                // Only the root sprite becomes half transparent and drops to sorting order 0.
                color.a = 0.5f;
                spriteRenderer.color = color;

                spriteRenderer.sortingOrder = 0;
            }
        }
        else if (!canPlaceHere && hoverPreviewObject != null)
        {
            DestroyHoverPreviewObject();
        }

        if (hoverPreviewObject != null)
        {
            hoverPreviewObject.transform.position = positionToPlace;
        }
    }

    /// <summary>
    /// The card's StartCooldown runs first, and WaitForCooldown calls EndCooldown after
    /// cooldownDuration seconds. Meanwhile UpdateToggleInteractability keeps the toggle disabled
    /// while isCooldownActive is true.
    /// </summary>
    void StartCooldownAndDisableToggle(int index)
    {
        toggleCooldownsList[index].StartCooldown(); // 启动冷却时间
        StartCoroutine(WaitForCooldown(index)); // 启动协程等待冷却时间
    }

    IEnumerator WaitForCooldown(int index)
    {
        // WaitForSeconds uses scaled time, so pausing with Time.timeScale at 0 also pauses the
        // cooldown.
        yield return new WaitForSeconds(toggleCooldownsList[index].cooldownDuration); // 等待冷却时间

        toggleCooldownsList[index].EndCooldown(); // 启用Toggle
    }

    void UpdateToggleInteractability()
    {
        // While Playing, a card is interactable only if it is not cooling down and currentMoney is
        // at least its cost; 75 money enables a card costing 75 but not one costing 100. In Move
        // every card is disabled, and in other states the flags are left unchanged.
        foreach (var toggleCooldown in toggleCooldownsList)
        {
            if (GameManager.Instance.currentState == GameManager.State.Playing)
            {
                if (!toggleCooldown.isCooldownActive) // 冷却时间未激活
                {
                    // 检查价格是否超过当前资金
                    if (currentMoney >= toggleCooldown.cost)
                    {
                        toggleCooldown.toggle.interactable = true;
                    }
                    else
                    {
                        toggleCooldown.toggle.interactable = false;
                    }
                }
                else // 冷却时间激活
                {
                    toggleCooldown.toggle.interactable = false;
                }
            }
            else if (GameManager.Instance.currentState == GameManager.State.Move)
            {
                toggleCooldown.toggle.interactable = false;
            }
        }
    }

    void DestroyPreviewObject()
    {
        if (previewObject != null)
        {
            Destroy(previewObject);
            previewObject = null;
        }

    }

    void DestroyHoverPreviewObject()
    {
        if (hoverPreviewObject != null)
        {
            Destroy(hoverPreviewObject);
            hoverPreviewObject = null;
        }
    }

    /// <summary>
    /// Cards added later look up their current index on each change, so their listeners keep
    /// pointing at the right card if earlier cards are removed.
    /// </summary>
    public void AddCard(ToggleCooldown toggleCooldown)
    {
        toggleCooldownsList.Add(toggleCooldown); // 将卡片添加到列表中
        toggleCooldown.toggle.onValueChanged.AddListener((isOn) =>
        {
            OnToggleValueChanged(toggleCooldownsList.IndexOf(toggleCooldown), isOn);
        });
    }

    // 从列表中删除卡片
    public void RemoveCard(ToggleCooldown toggleCooldown)
    {
        // Removing a card shifts the indices of the cards after it. IndexOf returns -1 for a card
        // that is not in the list, and then nothing is removed.
        int index = toggleCooldownsList.IndexOf(toggleCooldown);
        if (index != -1)
        {
            toggleCooldownsList.RemoveAt(index); // 从列表中移除卡片
        }
    }

    /// <summary>
    /// Reports whether a cursor preview currently exists.
    /// </summary>
    public bool HasPreviewObject()
    {
        return previewObject != null;
    }
}
