/*
 * Implements a single-use plant card. Once OnSelected sets an index, Update keeps a preview of
 * Prefab under the mouse, and HandleHoverPreview snaps a half-transparent copy to the first free
 * Ground square under the cursor. A left click on such a square creates the real plant there,
 * parents it to the Square, and sets sorting orders from 层数. It then enables the collider and
 * Cherrybomb, plays a sound, drops dirt and destroys the card. A right click, or selecting the
 * same index again, clears the selection and both previews.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Plantcard : MonoBehaviour
{
    public GameObject Prefab; // 预制体
    public Toggle plantToggle; // 每个卡片关联的 Toggle
    /// <summary>
    /// -1 means nothing is selected. Any other value only acts as a flag, because Prefab is the
    /// single prefab this card places.
    /// </summary>
    private int selectedIndex = -1; // 当前选择的预制体的索引
    private GameObject previewPlant; // 预览植物
    private GameObject hoverPreviewPlant; // 悬空预览植物
    private AudioSource audio;
    public GameObject dirt;

    void Start()
    {
        audio = GetComponent<AudioSource>();
        // Turning the toggle on discards the cursor preview, and Update recreates it on the next
        // frame while a selection is still active.
        plantToggle.onValueChanged.AddListener((isOn) =>
        {
            OnToggleValueChanged(isOn);
        });
    }

    void OnToggleValueChanged(bool isOn)
    {
        if (isOn)
        {
            DestroyPreviewPlant();
        }
    }

    void Update()
    {
        if (selectedIndex != -1)
        {
            // The preview is created once per selection and afterwards only moved.
            if (previewPlant == null)
            {
                // 创建预览对象并禁用不必要的组件
                previewPlant = Instantiate(Prefab);
                DisableUnnecessaryComponents(previewPlant);
            }

            // 如果有预览对象，更新位置
            Vector2 mouseWorldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Assigning the Vector2 drops the camera depth, so the preview sits at z 0.
            previewPlant.transform.position = mouseWorldPosition;
        }

        // This runs every frame even without a selection, so a ghost is removed as soon as the
        // cursor leaves free ground.
        HandleHoverPreview();

        // 检测鼠标点击事件
        if (Input.GetMouseButtonDown(0) && selectedIndex != -1) // 左键点击
        {
            Vector2 mouseWorldPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Collider2D[] hitColliders = Physics2D.OverlapPointAll(mouseWorldPosition); // 检测所有碰撞体
            bool placedOnPlane = false;
            Vector2 positionToPlace = Vector2.zero; // 默认值
            Square placedSquare = null;

            foreach (var collider in hitColliders)
            {
                Square square = collider.GetComponent<Square>();
                // The first collider tagged Ground whose Square is not 占有 is chosen. Ground
                // colliders need a Square, because 占有 is read without a null check.
                if (collider.tag == "Ground" && !square.占有)
                {
                    placedOnPlane = true;
                    // Snapping to the bounds center puts the plant in the middle of the tile,
                    // wherever inside it the click landed.
                    positionToPlace = collider.bounds.center;
                    placedSquare = square;
                    break; // 找到适合放置的Square后退出循环
                }
            }

            if (placedOnPlane)
            {
                GameObject newObject = Instantiate(Prefab, positionToPlace, Quaternion.identity);
                newObject.transform.SetParent(placedSquare.transform); // 设置父物体为Square

                // 设置父物体的 SpriteRenderer 层数
                SpriteRenderer spriteRenderer = newObject.GetComponent<SpriteRenderer>();
                if (spriteRenderer != null)
                {
                    // The root sprite takes the square's 层数 as its sorting order.
                    spriteRenderer.sortingOrder = placedSquare.层数;
                }

                // 设置所有子物体的SpriteRenderer层级数为父物体的层级数 - 1
                SpriteRenderer[] childSpriteRenderers = newObject.GetComponentsInChildren<SpriteRenderer>();
                if (childSpriteRenderers != null)
                {
                    foreach (var childSpriteRenderer in childSpriteRenderers)
                    {
                        if (childSpriteRenderer != spriteRenderer)
                        {
                            // Children draw one order below the root so the root stays in front.
                            // With 层数 5, the root gets 5 and every child gets 4.
                            childSpriteRenderer.sortingOrder = placedSquare.层数 - 1;
                        }
                    }
                }

                // 启用所有必要组件
                EnableNecessaryComponents(newObject);
                audio.Play();
                // The dirt effect appears 0.3 units below the tile center.
                Vector2 dirtPosition = new Vector2(positionToPlace.x, positionToPlace.y - 0.3f);
                Instantiate(dirt, dirtPosition, Quaternion.identity);
                DestroyPreviewPlant(); // 销毁预览植物
                DestroyHoverPreviewPlant(); // 销毁悬空预览植物
                // The card removes itself after one planting, so it can plant only once. Both
                // previews are destroyed just before, because nothing else would clean them up.
                Destroy(gameObject); // 销毁Plantcard
            }
        }
        // 右键取消已激活状态
        else if (Input.GetMouseButtonDown(1))
        {
            // This branch runs on a right click whenever the left-click branch was not taken, even
            // if nothing is selected.
            selectedIndex = -1;
            DestroyPreviewPlant();
            DestroyHoverPreviewPlant();
        }
    }

    /// <summary>
    /// Uses the same square search as placement but only shows the result. It creates the ghost
    /// once on free ground, moves it every frame, and destroys it when no free square is under the
    /// cursor.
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

        // The ghost is built only once while the cursor stays over free ground; later frames just
        // move it.
        if (canPlaceHere && selectedIndex != -1 && hoverPreviewPlant == null)
        {
            // 创建悬空预览对象并禁用不必要的组件
            hoverPreviewPlant = Instantiate(Prefab, positionToPlace, Quaternion.identity);
            DisableUnnecessaryComponents(hoverPreviewPlant);
            SetPreviewTransparency(hoverPreviewPlant, 0.5f);
        }
        else if (!canPlaceHere && hoverPreviewPlant != null)
        {
            DestroyHoverPreviewPlant();
        }

        if (hoverPreviewPlant != null)
        {
            // Moving the ghost to positionToPlace lets it jump between free tiles without being
            // recreated.
            hoverPreviewPlant.transform.position = positionToPlace;
        }
    }

    /// <summary>
    /// Picking the same index twice turns the selection off. A different index replaces the old one
    /// and keeps the existing previews.
    /// </summary>
    public void OnSelected(int index)
    {
        if (index != selectedIndex)
        {
            selectedIndex = index;
        }
        else if (index == selectedIndex)
        {
            selectedIndex = -1;
            DestroyPreviewPlant();
            DestroyHoverPreviewPlant();
        }
    }

    void DestroyPreviewPlant()
    {
        if (previewPlant != null)
        {
            Destroy(previewPlant);
            previewPlant = null;
        }
    }

    void DestroyHoverPreviewPlant()
    {
        if (hoverPreviewPlant != null)
        {
            Destroy(hoverPreviewPlant);
            hoverPreviewPlant = null;
        }
    }

    /// <summary>
    /// Sets alpha on the SpriteRenderer color of every renderer in the hierarchy and puts each one
    /// at sorting order 0.
    /// </summary>
    void SetPreviewTransparency(GameObject plant, float alpha)
    {
        SpriteRenderer[] spriteRenderers = plant.GetComponentsInChildren<SpriteRenderer>();
        if (spriteRenderers != null)
        {
            foreach (var spriteRenderer in spriteRenderers)
            {
                Color color = spriteRenderer.color;
                color.a = alpha;
                spriteRenderer.color = color;

                spriteRenderer.sortingOrder = 0;
            }
        }
    }

    /// <summary>
    /// Keeps a preview inert by freezing every Animator in the hierarchy and disabling the root
    /// colliders. Sunflower and TripleSunflower are also disabled when they are present.
    /// </summary>
    void DisableUnnecessaryComponents(GameObject plant)
    {
        // 禁用所有Animator组件
        Animator[] animators = plant.GetComponentsInChildren<Animator>();
        if (animators != null)
        {
            foreach (Animator animator in animators)
            {
                animator.enabled = false;
            }
        }

        // 禁用植物物体上的Collider2D组件
        Collider2D collider = plant.GetComponent<Collider2D>();
        if (collider != null)
        {
            collider.enabled = false;
        }

        // 禁用植物物体上的BoxCollider2D组件
        if (plant.GetComponent<BoxCollider2D>() != null)
        {
            plant.GetComponent<BoxCollider2D>().enabled = false;
        }

        // 禁用脚本组件
        if (plant.GetComponent<Sunflower>() != null)
        {
            plant.GetComponent<Sunflower>().enabled = false;
        }

        if (plant.GetComponent<TripleSunflower>() != null)
        {
            plant.GetComponent<TripleSunflower>().enabled = false;
        }
    }

    /// <summary>
    /// The placed plant is a fresh instance of Prefab, so preview changes never reach it. Only its
    /// root Collider2D is forced on, and Activate is called on Cherrybomb when that script is
    /// present.
    /// </summary>
    void EnableNecessaryComponents(GameObject plant)
    {
        // 启用在放置时需要的组件
        Collider2D collider = plant.GetComponent<Collider2D>();
        if (collider != null)
        {
            collider.enabled = true;
        }

        // 启用脚本组件
        Cherrybomb cherrybombScript = plant.GetComponent<Cherrybomb>();
        if (cherrybombScript != null)
        {
            cherrybombScript.Activate();
        }
    }
}
