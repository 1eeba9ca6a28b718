/*
 * Runs the cooldown for a card toggle. StartCooldown locks the toggle and fills the cooldown
 * image, Update drains it only while the game state is Playing, and EndCooldown unlocks the toggle
 * once time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleCooldown : MonoBehaviour
{
    public GameObject Prefab;
    public int cost;
    public float cooldownDuration;//总共cd时间
    public float cooldownTimeRemaining;
    public bool isCooldownActive = false;
    public Toggle toggle;
    public Image cooldownImage;

    private void Start()
    {
        cooldownImage.fillAmount = 0;
    }
    private void Update()
    {
        if (isCooldownActive&& GameManager.Instance.currentState == GameManager.State.Playing)
        {
            cooldownTimeRemaining -= Time.deltaTime;
            // The fill is the remaining fraction, so with a 10 second duration it reads 0.6 after
            // 4 seconds of play.
            cooldownImage.fillAmount = cooldownTimeRemaining / cooldownDuration;
            if (cooldownTimeRemaining <= 0)
            {
                EndCooldown();
            }
        }
    }

    public void StartCooldown()
    {
        cooldownImage.fillAmount = 1;
        isCooldownActive = true;
        toggle.interactable = false;
        cooldownTimeRemaining = cooldownDuration;
    }

    public void EndCooldown()
    {
        isCooldownActive = false;
        toggle.interactable = true;
        cooldownImage.fillAmount = 0;
    }
}
