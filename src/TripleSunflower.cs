/*
 * Produces three suns per cycle at the sunplace points. After a 5 second startup delay it spawns
 * them together and brightens its sprite for half a second, then waits productionInterval before
 * repeating.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class TripleSunflower : MonoBehaviour
{
    public GameObject flowersunPrefab;
    public float productionInterval = 24.0f;
    private SpriteRenderer renderer;
    private Color originalColor;
    /// <summary>
    /// Must hold at least three transforms, because createSun reads indices 0 to 2 on every cycle.
    /// </summary>
    public Transform[] sunplace;
    void Start()
    {
        renderer = GetComponent<SpriteRenderer>();
        originalColor = renderer.material.color;
        StartCoroutine(InitialCooldown());
    }

    IEnumerator InitialCooldown()
    {
        yield return new WaitForSeconds(5.0f);
        StartCoroutine(createSun());
    }

    IEnumerator createSun()
    {
        while (true)
        {
            renderer.material.color = new Color(1.5f, 1.5f, 1.5f, 1.5f);
            Instantiate(flowersunPrefab, sunplace[0].position, Quaternion.identity);
            Instantiate(flowersunPrefab, sunplace[1].position, Quaternion.identity);
            Instantiate(flowersunPrefab, sunplace[2].position, Quaternion.identity);
            yield return new WaitForSeconds(0.5f);
            renderer.material.color = originalColor;
            // With the default interval, the full cycle is 24.5 seconds, the half-second flash
            // included.
            yield return new WaitForSeconds(productionInterval);
        }
    }
    private void Update()
    {

    }
}
