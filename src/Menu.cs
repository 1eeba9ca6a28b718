/*
 * Handles menu buttons and the pause panel: starting or choosing a scene, quitting, and reloading.
 * Opening menu by button or Space pauses by setting Time.timeScale to 0, and closing it resumes at
 * 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{

    public GameObject menu;
    void Start()
    {

    }
    public void OnclickStart()
    {
        SceneManager.LoadScene(1);
    }
    public void Exit()
    {
        Application.Quit();
    }

    public void OnSelected(int index)
    {
        SceneManager.LoadScene(index);
        // The time scale is reset because the game may have been paused at 0 when this was chosen.
        Time.timeScale = 1.0f;
    }

    public void 打开()
    {
        menu.SetActive(true);
        Time.timeScale = 0f;
    }
    public void 关闭()
    {
        menu.SetActive(false);
        Time.timeScale = 1.0f;

    }
    public void reload()
    {
        // Both singletons are destroyed and their Instance fields cleared before the reload, so
        // nothing still points at the old objects when the scene starts again.
        Destroy(GameManager.Instance.gameObject);
        GameManager.Instance = null;
        Destroy(敌人生成.Instance.gameObject);
        敌人生成.Instance = null;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Time.timeScale = 1.0f;
    }

    void Update()
    {
        // Space opens the menu when it is hidden and closes it when it is shown, pausing or
        // resuming to match.
        if (!menu.activeSelf && Input.GetKeyDown(KeyCode.Space))
        {
            menu.SetActive(true);
            Time.timeScale = 0f;
        }
        else if (menu.activeSelf && Input.GetKeyDown(KeyCode.Space))
        {
            menu.SetActive(false);
            Time.timeScale = 1.0f;
        }
    }
}
