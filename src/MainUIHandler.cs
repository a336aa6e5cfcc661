/*
 * Drives the main-menu scene's screens: each public button handler sets menuState and calls
 * switchScreen, which shows one panel and hides the others. The level-select screen reads the
 * highest unlocked level from the global game manager to lock thumbnails and to decide what a tap
 * may select. The level after the highest unlocked one can be offered for unlock through a
 * rewarded video. Choosing a level stores it on the game manager and moves on to character select,
 * whose confirm button loads the gameplay scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI.Extensions;


[System.Serializable]
public enum MainUIState
{
    MainMenu,
    LevelSelect,
    CharacterSelect,
    Misc
}

/// <summary>
/// Thumb numbers are 1-based, while allThumbs is 0-based, so thumb n is allThumbs[n - 1].
/// </summary>
public class MainUIHandler : MonoBehaviour {
    

    public MainUIState menuState;

	[Header("Main Menu")]
	public GameObject mainMenuPanel;
    public GameObject exitPanel;


    [Header("Level Select")]
	public GameObject levelSelectPanel;
    
    public UILevelSelectThumb[] allThumbs;
    public GameObject unlockWithVideoButton;
    public GameObject nextButton;
    public bool canUnlockWithVideo = false;

    public UnityEngine.UI.Extensions.ScrollSnap scSnap;

    public int currentlySelectedThumb = 1;




    [Header("Character Select")]
	public GameObject characterSelectPanel;
    public GameObject characterGuns;
    public GameObject rewardeVideoPanel;
    // Use this for initialization
    void Start () {

        // Sets menuState first so switchScreen has a consistent screen before anything else runs.
        showMainMenuPanel();
        
        // Restores normal time scale and full volume on entering the scene.
        Time.timeScale = 1;
        AudioListener.volume = 1;
        ConsoliAds.Instance.ShowBanner(0);
	}
    // Update is called once per frame
    void Update () {

        // The Android exit bridge is only reached from the main menu; on other screens Escape does
        // nothing here.
        if (Input.GetKeyDown(KeyCode.Escape) && mainMenuPanel.activeSelf == true)
        {
            AndroidJavaClass curActivity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = curActivity.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaClass bridge = new AndroidJavaClass("org.roid.sharp.ILBridge");
            bridge.CallStatic("exit", activity);
        }

        
    }



    
    public void Exit()
    {
        // Toggles the exit confirmation panel, so the same button opens and closes it.
        exitPanel.SetActive(!exitPanel.activeSelf);
    }

    public void OnYesExit()
    {
        Application.Quit();
    }

    // Main Menu Panel Code
    void switchScreen()
    {
        // Every case sets all four objects, so no panel stays visible from the previous state.
        // Misc hides all of them.
        switch (menuState)
        {
            case MainUIState.MainMenu:

                mainMenuPanel.SetActive(true);
                levelSelectPanel.SetActive(false);
                characterSelectPanel.SetActive(false);
                characterGuns.SetActive(false);
                break;

            case MainUIState.LevelSelect:
                mainMenuPanel.SetActive(false);
                // Level select goes through lspOpenLevelSelectPanel, which also refreshes lock
                // icons and resets the selection.
                lspOpenLevelSelectPanel();
                characterSelectPanel.SetActive(false);
                characterGuns.SetActive(false);
                break;

            case MainUIState.CharacterSelect:
                mainMenuPanel.SetActive(false);
                levelSelectPanel.SetActive(false);
                characterSelectPanel.SetActive(true);
                characterGuns.SetActive(true);
                break;

            case MainUIState.Misc:
                mainMenuPanel.SetActive(false);
                levelSelectPanel.SetActive(false);
                characterSelectPanel.SetActive(false);
                characterGuns.SetActive(false);
                break;
        }
    }

  

    public void showMainMenuPanel()
    {
        menuState = MainUIState.MainMenu;
        switchScreen();
    }

    public void mmpPlayButtonPressed()
    {
        menuState = MainUIState.CharacterSelect;
        switchScreen();
    }
    public void mmpRateUsPressed()
    {
        Application.OpenURL("market://details?id=com.example.sample.game");
    }

    public void mmpMoreGamesPressed()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Developer");
    }

    // Level Select Panel Code
    public void lspShowLevelSelectPanel()
    {
        menuState = MainUIState.LevelSelect;
        switchScreen();
    }

    void lspOpenLevelSelectPanel()
    {
        levelSelectPanel.SetActive(true);
        setupLevelLockUnlockStatus();
        // Passing -1 matches no thumb, since i + 1 is at least 1, so every highlight is cleared.
        deselectAllThumbsExcept(-1);
        currentlySelectedThumb = 1;
        // Reselects thumb 1 each time the panel opens, which also resets the unlock and next
        // buttons.
        lspLevelThumbPressed(currentlySelectedThumb);
    }

    public void lspLevelThumbPressed(int thumbNum)
    {
        int highestUnlockedLevel = PersistantSingleton<LanletraGlobalGameManager>.Instance.getHighestUnlockedLevel();

        // For example, with highest unlocked level 3, thumbs 1 to 3 are selectable and show the
        // next button.
        if(thumbNum <= highestUnlockedLevel) // Thumb already unlocked, allow user to select it.
        {
            currentlySelectedThumb = thumbNum;
            deselectAllThumbsExcept(currentlySelectedThumb);

            unlockWithVideoButton.SetActive(false);
            nextButton.SetActive(true);
        }
        else
        {
            if(canUnlockWithVideo == true) // only allow unlock with video if next Thumb is selected
            {
                // With highest unlocked level 3, only thumb 4 can be picked for video unlock.
                // Thumb 5 or above is ignored, and the previous selection and buttons stay as they
                // were.
                if(thumbNum == highestUnlockedLevel + 1)
                {
                    currentlySelectedThumb = thumbNum;
                    deselectAllThumbsExcept(currentlySelectedThumb);

                    unlockWithVideoButton.SetActive(true);
                    nextButton.SetActive(false);
                }
            }
        }
    }

    public void lspNextLevelScrollPressed()
    {
        scSnap.NextScreen();
    }
    public void lspPreviousLevelScrollPressed()
    {
        scSnap.PreviousScreen();
    }

    public void lspNextButtonPressed()
    {
        // The chosen level is kept on the persistent game manager so the gameplay scene can read
        // it.
        PersistantSingleton<LanletraGlobalGameManager>.Instance.currentLevel = currentlySelectedThumb;

        cspShowLevelSelectPanel();
    }

    public void lspBackButtonPressed()
    {
        showMainMenuPanel();
    }

    public void lspUnlockWithVideoPressed()
    {
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(0))
        {
            // Loads another rewarded ad right after showing one, so a later request can find one
            // available.
            ConsoliAds.Instance.ShowRewardedVideo(0);
            ConsoliAds.Instance.LoadRewarded(0);
            PlayerPrefs.SetInt("LevelIndex", currentlySelectedThumb);
            // Reopening the panel resets the selection to thumb 1 and reapplies lock status.
            lspShowLevelSelectPanel();
        }
        else
        {
            // With no video ready, a notice panel is shown instead; OnOkDisable hides it.
            rewardeVideoPanel.SetActive(true);
        }
    }

    void deselectAllThumbsExcept(int thumbNumber)
    {
        for(int i = 0; i < allThumbs.Length; i++)
        {
            // Highlights only the thumb whose 1-based number equals thumbNumber.
            if(i + 1 == thumbNumber)
            {
                allThumbs[i].selectedImage.gameObject.SetActive(true);
            }
            else
            {
                allThumbs[i].selectedImage.gameObject.SetActive(false);
            }
        }
    }

    void setAllLockSprites()
    {
        for (int i = 0; i < allThumbs.Length; i++)
        {
            allThumbs[i].lockImage.gameObject.SetActive(true);
        }
    }
    void setupLevelLockUnlockStatus()
    {
        // Locks every thumb first, so thumbs above the highest unlocked level stay locked.
        setAllLockSprites();
        int highestUnlockedLevel = PersistantSingleton<LanletraGlobalGameManager>.Instance.getHighestUnlockedLevel();

        
        // Unlocks the first highestUnlockedLevel thumbs; with a value of 3, indices 0 to 2 lose
        // their lock icon.
        for (int i = 0; i < highestUnlockedLevel; i++)
        {
            allThumbs[i].lockImage.gameObject.SetActive(false);
        }
    }



    /////////////////////
    /// Char Select Code
    /// ///////////////

    public void cspShowLevelSelectPanel()
    {
        menuState = MainUIState.CharacterSelect;
        switchScreen();
    }

    public void cspNextButtonPressed(int weaponIndex, string weaponName) // PRESSED ON TAKE MISSION BUTTON..
    {
        // Saves the "Tu" preference as 1 before the gameplay scene loads.
        PlayerPrefs.SetInt("Tu", 1);
        SceneManager.LoadScene("AITestScene 1");
    }

    public void cspBackButtonPressed()
    {
        showMainMenuPanel();
    }

    
    public void OnOkDisable()
    {
        // Hides the rewarded-video notice only if it is showing.
        if(rewardeVideoPanel.activeSelf == true)
        {
            rewardeVideoPanel.SetActive(false);
        }
    }

    
}
