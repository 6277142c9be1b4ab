/*
 * Controls the in-game pause menu by switching Time.timeScale between 0 and 1 and choosing which
 * sub-panel is shown. Escape flips between paused and running until a restart sets defeated. The
 * help, settings and quit panels each replace the pause panel until BackToPause restores it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

// script to control pause menus
public class PauseNavigation : MonoBehaviour
{
    [SerializeField]
    GameObject pauseMenuPanel;

    [Space(10f)]
    [SerializeField]
    GameObject pausePanel;
    [SerializeField]
    GameObject helpPanel;
    [SerializeField]
    GameObject settingsPanel;
    [SerializeField]
    GameObject quitPanel;

    bool paused = false;
    bool defeated = false;

    void Start ()
    {
        // The scene starts paused with time frozen, but pauseMenuPanel is not activated here, so
        // the first Escape press calls ReturnToGame.
        paused = true;
        Time.timeScale = 0;

        defeated = false;
    }
	void Update ()
    {
	    if(!defeated && Input.GetKeyDown(KeyCode.Escape)) {
            if (paused) ReturnToGame();
            else PauseGame();
        }
	}

    public void PauseGame() {
        paused = true;
        Time.timeScale = 0;
        pauseMenuPanel.SetActive(true);
    }
    public void ReturnToGame() {
        paused = false;
        Time.timeScale = 1;
        pauseMenuPanel.SetActive(false);
    }
    public void DisplayHelpScreen() {
        pausePanel.SetActive(false);
        helpPanel.SetActive(true);
    }

    public void QuitToMenu() {
        Debug.Log("Quitting");
        Application.Quit();
    }
    public void BackToPause() {
        pausePanel.SetActive(true);
        helpPanel.SetActive(false);
        quitPanel.SetActive(false);
        settingsPanel.SetActive(false);
    }
    public void OpenSettings() {
        pausePanel.SetActive(false);
        settingsPanel.SetActive(true);
    }
    public void QuitConfirm() {
        pausePanel.SetActive(false);
        quitPanel.SetActive(true);
    }
    public void RestartLevel() {
        // Setting defeated stops Escape from toggling pause while the scene reloads
        // asynchronously.
        defeated = true;
        SceneManager.LoadSceneAsync("GameScene");
    }
}
