/*
 * Runs the pause, game-over, revive and level-complete flow of the gameplay scene. Each outcome
 * hides the HUD, shows its dialog after a short wait, makes an ad call and freezes play by setting
 * Time.timeScale to 0. The handlers that leave a frozen dialog set the scale back to 1 first.
 * Restart, Next and HomeButton all go through LoadGame, which fills the loading slider while a
 * scene loads. Start rewrites dialog and HUD labels by their child order and by matching their
 * text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public GameObject pauseDialog;
    public GameObject gameOverDialog;
    public GameObject levelCompleteDialog;
    public GameObject rateUsDialog;
    public GameObject loading;
    public GameObject revivePanel;

    public bool isPaused;
    public bool isGameover;

    /// <summary>
    /// Awake reassigns this each time a GameManager wakes, so other scripts reach the most recently
    /// awakened one.
    /// </summary>
    private static GameManager instance;
    public static GameManager Instance
    {
        get
        {
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    void Awake()
    {
        // Requests rewarded slot 6 ahead of time so that DoRevive can find it ready.
        ConsoliAds.Instance.LoadRewarded(6);
        Instance = this;
        ConsoliAds.Instance.HideBanner();
    }

    public void GameOver()
    {
        isGameover = true;
        GamePlayManager.Instance.SHowHideHUD(false);
        StartCoroutine(ReviveCoroutine());
    }

    public void GameOverByTime()
    {
        isGameover = true;
        GamePlayManager.Instance.SHowHideHUD(false);
        // A timeout skips the revive offer and goes straight to the game-over dialog.
        StartCoroutine(GameOverCorutine());
    }

    IEnumerator ReviveCoroutine()
    {
        // Real-time wait, so the 2 seconds still pass even while the time scale is 0.
        yield return new WaitForSecondsRealtime(2);
        revivePanel.SetActive(true);
    }

    public void DoRevive()
    {
        Time.timeScale = 1;
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(6))
        {
            ConsoliAds.Instance.ShowRewardedVideo(6);
            // Reloads slot 6 after showing it, so a later revive has a fresh ad to use.
            ConsoliAds.Instance.LoadRewarded(6);
        }
        else
        {
            ConsoliAds.Instance.ShowInterstitial(3);
        }
        // Runs straight after the ad call in both branches, without waiting for any ad callback.
        Revive();
    }

    void Revive()
    {
        Debug.Log("Revived");
        Time.timeScale = 1f;
        GamePlayManager.Instance.SHowHideHUD(true);
        revivePanel.SetActive(false);
        GamePlayManager.Instance.lion.GetComponent<CharacterControllerScript>().OnRevive();
    }

    public void DontRevive()
    {
        Time.timeScale = 1;
        StartCoroutine(GameOverCorutine());
    }

    IEnumerator GameOverCorutine()
    {
        // WaitForSeconds uses scaled time, so the scale must be 1 or the 0.2 s wait would never
        // end.
        Time.timeScale = 1f;
        yield return new WaitForSeconds(0.2f);
        gameOverDialog.SetActive(true);
        ConsoliAds.Instance.ShowInterstitial(2);
        Time.timeScale = 0f;
    }

    public void LevelComplete()
    {
        isGameover = true;
        GamePlayManager.Instance.SHowHideHUD(false);
        // This 1.5 s wait plus the 1 s in ShowAdOnlevelComplete puts the dialog about 2.5 s after
        // completion.
        StartCoroutine(RateUsCoRoutine());
    }

    IEnumerator RateUsCoRoutine()
    {

        yield return new WaitForSeconds(1.5f);
        StartCoroutine(ShowAdOnlevelComplete());

    }

    public void RateUSNoButton()
    {
        StartCoroutine(ShowAdOnlevelComplete());
    }

    IEnumerator ShowAdOnlevelComplete()
    {
        yield return new WaitForSeconds(1);
        ShowLevelCompleteDialog();
        ConsoliAds.Instance.ShowInterstitial(2);
        Time.timeScale = 0;
    }

    public void ShowLevelCompleteDialog()
    {
        Time.timeScale = 1;
        // LevelPlayed is set to 1 only the first time level index 2 is completed; other levels
        // leave it unchanged.
        if (PlayerPrefs.GetInt("LevelIndex") == 2)
        {
            if (PlayerPrefs.GetInt("LevelPlayed") == 0)
            {
                PlayerPrefs.SetInt("LevelPlayed", 1);
            }
        }
        levelCompleteDialog.SetActive(true);
    }

    public void PauseButton()
    {
        isPaused = true;
        GamePlayManager.Instance.SHowHideHUD(false);
        ConsoliAds.Instance.ShowInterstitial(2);
        pauseDialog.SetActive(true);
        Time.timeScale = 0;
    }

    public void Next()
    {
        // GetInt returns 0 for a missing key, so the first Next stores 1. With a stored 3, the
        // reloaded scene sees 4.
        PlayerPrefs.SetInt("LevelIndex", PlayerPrefs.GetInt("LevelIndex") + 1);
        Restart();
    }

    public void Resume()
    {
        Time.timeScale = 1;
        GamePlayManager.Instance.SHowHideHUD(true);
        pauseDialog.SetActive(false);
        Time.timeScale = 1;
    }

    public void RateUSYesClick(string URL)
    {
        // Saves the Rateus flag before opening the link, then reaches the same dialog as the No
        // button.
        PlayerPrefs.SetInt("Rateus", 1);
        Application.OpenURL(URL);
        StartCoroutine(ShowAdOnlevelComplete());
    }

    public void Restart()
    {
        Time.timeScale = 1;
        loading.SetActive(true);
        StartCoroutine(LoadGame("GamePlay"));
    }

    IEnumerator LoadGame(string sceneName)
    {
        Time.timeScale = 1f;
        Slider loadingSlider = loading.GetComponentInChildren<Slider>();

        AsyncOperation aSync = SceneManager.LoadSceneAsync(sceneName);
        while (!aSync.isDone)
        {
            // Unity reports progress only up to about 0.9 before activation. The loop ends when
            // isDone turns true and the new scene replaces this one.
            loadingSlider.value = aSync.progress;
            yield return null;
        }
    }

    public void HomeButton()
    {
        loading.SetActive(true);
        StartCoroutine(LoadGame("MainMenu"));
    }

    private void Start()
    {
        // Passing true includes inactive children, because the dialogs can be hidden at Start. The
        // index writes below assume at least three Text children in hierarchy order.
        Text[] gameOverTexts = this.gameOverDialog.GetComponentsInChildren<Text>(true);
        for (int i = 0; i < gameOverTexts.Length; i++)
        {
            Debug.Log(" this.gameOverDialog text -------------" + gameOverTexts[i].text);
        }
        gameOverTexts[0].text = "任务失败";
        gameOverTexts[1].text = "主页";
        gameOverTexts[2].text = "重试";
        // Hides the third Button found under the game-over dialog.
        this.gameOverDialog.GetComponentsInChildren<Button>(true)[2].gameObject.SetActive(false);

        Text[] pauseTexts = this.pauseDialog.GetComponentsInChildren<Text>(true);
        for (int i = 0; i < pauseTexts.Length; i++)
        {
            Debug.Log(" this.pauseDialog text -------------" + pauseTexts[i].text);
        }
        pauseTexts[0].text = "暂停";
        pauseTexts[1].text = "主页";
        pauseTexts[2].text = "重试";
        pauseTexts[3].text = "继续";

        Text[] levelCompleteTexts = this.levelCompleteDialog.GetComponentsInChildren<Text>(true);
        for (int i = 0; i < levelCompleteTexts.Length; i++)
        {
            Debug.Log(" this.levelCompleteDialog text -------------" + levelCompleteTexts[i].text);
        }
        levelCompleteTexts[0].text = "任务成功"; //任务成功
        levelCompleteTexts[1].text = "主页"; //主页
        levelCompleteTexts[2].text = "重试"; //重试
        levelCompleteTexts[3].text = "下一关"; //下一关
        Debug.Log("game manager GameObject-----------");


        // Only labels under the object named Canvas whose text is exactly "OK" are replaced.
        Text[] canvasTexts = GameObject.Find("Canvas").GetComponentsInChildren<Text>(true);
        for (int i = 0; i < canvasTexts.Length; i++)
        {
            if (canvasTexts[i].text == "OK")
            {
                canvasTexts[i].text = "确定";
            }

            Debug.Log("Canvas text -------------" + canvasTexts[i].text);
        }

        // FindObjectsOfType returns only active objects, but their inactive children are searched
        // too. A nested label is renamed only on its first visit, because afterwards its text no
        // longer matches.
        foreach (GameObject go in FindObjectsOfType(typeof(GameObject)) as GameObject[])
        {
            Text[] childTexts = go.GetComponentsInChildren<Text>(true);
            for (int i = 0; i < childTexts.Length; i++)
            {
                if (childTexts[i].text == "Health")
                {
                    Debug.Log("gameObject name ------------" + go.gameObject.name);
                    childTexts[i].text = "生命";
                }
            }
        }
    }
}
