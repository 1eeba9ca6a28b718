/*
 * Moves cards between two canvases, but only in the Start state. A card clicked on canvas2 joins
 * the selected row on canvas1, up to 13 cards. A card clicked on canvas1 goes back to its saved
 * position on canvas2. Each move updates selectedCards and Planted, then lays the row out again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;


public class CardManager : MonoBehaviour
{
    public float cardSpacing = 108f;
    private List<RectTransform> selectedCards = new List<RectTransform>();
    public float initialXPosition = -336f;
    public GameObject canvas1; // 第一个Canvas
    public GameObject canvas2; // 第二个Canvas
    public Planted planted;

    // 卡牌被点击时调用
    public void OnCardClick(RectTransform card)
    {

        // Fetched before the parent check so the same component reaches Planted on either path.
        ToggleCooldown toggleCooldown = card.GetComponent<ToggleCooldown>();
        // 切换卡牌的父节点
        if (card.parent == canvas1.transform)
        {
            if (GameManager.Instance.currentState == GameManager.State.Start) //准备阶段才能摆放卡牌
            {
                // 将卡牌从Canvas1移动到Canvas2
                card.SetParent(canvas2.transform);
                card.localPosition = card.GetComponent<Card>().initialPosition;
                // 从已选列表中移除卡牌
                selectedCards.Remove(card);
                planted.RemoveCard(toggleCooldown);

                // 重新排列Canvas1中的卡牌
                RearrangeSelectedCards();
            }
        }
        else if (card.parent == canvas2.transform)
        {
            if (GameManager.Instance.currentState == GameManager.State.Start) //准备阶段才能摆放卡牌
            {
                // With 13 cards already selected, a click on another canvas2 card is ignored.
                if (selectedCards.Count < 13)
                {
                    card.SetParent(canvas1.transform);

                    // 将卡牌添加到已选列表中
                    selectedCards.Add(card);

                    // 不要调整卡牌的X位置，让RearrangeSelectedCards来调整
                    planted.AddCard(toggleCooldown);
                    // 重新排列所有已选的卡牌
                    RearrangeSelectedCards();

                }

            }
        }
    }

    // 重新排列所有已选的卡牌
    private void RearrangeSelectedCards()
    {
        // Positions follow list index, so removing a card shifts every later card left; with the
        // defaults the third card (i = 2) lands at x = -336 + 2 * 108 = -120.
        for (int i = 0; i < selectedCards.Count; i++)
        {
            // 计算新的X位置
            float newPosition = initialXPosition + (i * cardSpacing);

            // 更新卡牌位置
            selectedCards[i].localPosition = new Vector3(newPosition, 0f, 0f);
        }
    }


}
