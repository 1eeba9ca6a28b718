/*
 * A zombie entering this trigger ends the round. It hides ui, shows lost, freezes time with
 * Time.timeScale set to 0, and sets the GameManager state to Lost.
 */
using UnityEngine;

public class Lost : MonoBehaviour
{
    public GameObject lost;
    public GameObject ui;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Zombies")
        {
            // 显示游戏失败的蒙板
            ui.SetActive(false);
            lost.SetActive(true);

            // 暂停游戏
            Time.timeScale = 0f;
            GameManager.Instance.currentState = GameManager.State.Lost;
        }
    }
    void Update()
    {

    }
}
