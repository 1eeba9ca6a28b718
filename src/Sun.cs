/*
 * Flies a spawned sun to the object named "Sun Management" in half a second, then adds sunnumber
 * to Planted.currentMoney and destroys itself.
 */
using DG.Tweening;
using UnityEngine;

public class Sun : MonoBehaviour
{
    public Transform sunManagement;
    public Planted planted;
    public int sunnumber;
    void Start()
    {
        planted = FindObjectOfType<Planted>();
        sunManagement = GameObject.Find("Sun Management").GetComponent<Transform>();
        transform.DOMove(sunManagement.position, 0.5f).OnComplete(() => {
            planted.currentMoney += sunnumber;
            Destroy(gameObject); });
    }
    void Update()
    {
        
    }
}
