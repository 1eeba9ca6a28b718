/*
 * Box that, when Generate runs, shows lizi at place and spawns one randomly chosen prefab onto the
 * parent square, with the prefab's root drawn at the square's 层数 and its child sprites one level
 * below. die destroys the box separately.
 */
using UnityEngine;

public class RandomBox : MonoBehaviour
{
    public GameObject[] prefabs; // 存储不同预制体的数组
    public GameObject lizi;
    public GameObject place;
    void die()
    {
        Destroy(this.gameObject);
    }
    void Generate()
    {
        Instantiate(lizi, place.transform.position, Quaternion.identity);
        // The int overload of Random.Range excludes its maximum, so any index up to Length-1 is
        // possible, and prefabs must not be empty.
        int index = Random.Range(0, prefabs.Length); // 随机选择预制体的索引
        GameObject selectedPrefab = prefabs[index]; // 根据索引选择预制体
        // 生成位置为父物体碰撞体的中心位置
        Vector3 spawnPosition = GetComponentInParent<Collider2D>().bounds.center;

        // 生成新的预制体
        GameObject spawnedObject = Instantiate(selectedPrefab, spawnPosition, Quaternion.identity);

        // 将生成的对象作为选定对象的子物体
        spawnedObject.transform.SetParent(transform.parent);

        // Generate expects the parent to carry a Square, whose 层数 sets both sort orders.
        Square square = transform.parent.GetComponent<Square>();
        SpriteRenderer spriteRenderer = spawnedObject.GetComponent<SpriteRenderer>();
        if (spriteRenderer != null)
        {
            spriteRenderer.sortingOrder = square.层数;
        }

        // 获取生成物体及其所有子物体的SpriteRenderer组件
        SpriteRenderer[] spriteRenderers = spawnedObject.GetComponentsInChildren<SpriteRenderer>();
        if (spriteRenderers != null)
        {
            // 将排序设置为层数减一
            foreach (var renderer in spriteRenderers)
            {
                // GetComponentsInChildren also returns the root renderer, so it is skipped to keep
                // the order just set. With 层数 5, the root gets 5 and every child 4.
                if (renderer != spriteRenderer)
                {
                    renderer.sortingOrder = square.层数 - 1;
                }
            }
        }
    }
}
