/*
 * Saves the card's local position at Start and passes each pointer click on it to the scene's
 * CardManager, which uses that saved position to put the card back.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Card : MonoBehaviour, IPointerClickHandler
{
    public Vector3 initialPosition; // 卡牌的初始位置
    private CardManager cardManager; // 引用CardManager脚本

    void Start()
    {
        // 设置卡牌的初始位置
        initialPosition = transform.localPosition;

        // 查找场景中的CardManager
        cardManager = FindObjectOfType<CardManager>();
    }

    // 实现OnPointerClick方法
    public void OnPointerClick(PointerEventData eventData)
    {
        // 调用CardManager中的OnCardClick方法，传递自己
        cardManager.OnCardClick(transform as RectTransform);
    }
}
