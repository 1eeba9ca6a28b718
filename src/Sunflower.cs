/*
 * Produces suns on a loop: after a 5 second startup delay it spawns one sun at its own position
 * and flashes brighter for half a second. It then waits productionInterval, so a default cycle
 * lasts 24.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Sunflower : MonoBehaviour
{
    public GameObject flowersunPrefab;
    public float productionInterval = 24.0f;
    private SpriteRenderer renderer;
    private Color originalColor;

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
            // Colour channels above 1 tint the sprite brighter than normal as a production flash,
            // and originalColor, captured in Start, restores it.
            renderer.material.color = new Color(1.5f, 1.5f, 1.5f, 1.5f);
            Instantiate(flowersunPrefab, transform.position, Quaternion.identity);
            yield return new WaitForSeconds(0.5f);
            renderer.material.color = originalColor;
            yield return new WaitForSeconds(productionInterval);
        }
    }
    private void Update()
    {

    }
}
