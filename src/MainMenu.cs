/*
 * Drives the start menu and character selection: it shows ads at entry points, restyles and
 * relabels the UI by child index in Start, and cycles a wrapped characterIndex whose unlock state
 * is read from PlayerPrefs keys "Character" plus index. SetLock and EnableCharacter must run after
 * each index change to keep the lock image and visible model in step. isMenu is cleared when
 * selection opens and set again by the back button, and it gates the immediate-mode sound toggle
 * in OnGUI. Picking an unlocked character loads the GamePlay scene asynchronously behind a
 * progress slider.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{

    public GameObject characterSlection;
    public GameObject loading;
    public GameObject exitDialog;

    public GameObject lockedImage;
    public GameObject lockedDialog;
    public GameObject watchVideodialog;
    public GameObject watchVideoButton;
    public GameObject noVideoDialog;

    public GameObject[] characters;

    public bool unlockAll;
    /// <summary>
    /// Index into characters, kept in 0 to characters.Length-1 by LeftRightButton and used to build
    /// the PlayerPrefs unlock key.
    /// </summary>
    private int characterIndex;
    /// <summary>
    /// Static fields persist across the scene load, so this value remains readable after GamePlay
    /// loads. It is only written in LeftRightButton, so it keeps its previous value until an arrow
    /// is pressed.
    /// </summary>
    public static int selectedCharacterIndex;

    public bool isMenu=true;
    // Use this for initialization
    void Awake()
    {
        // This runs on every launch, so the first three characters are always unlocked. Any other
        // index reads the GetInt default of 0 and counts as locked until UnLockCharacter saves it.
        PlayerPrefs.SetInt("Character0", 1);
        PlayerPrefs.SetInt("Character1", 1);
        PlayerPrefs.SetInt("Character2", 1);
    }
    private void Start()
    {
        isMenu = true;
        characterIndex = 0;
        ConsoliAds.Instance.ShowInterstitial(AdPlacement.Default);
        Debug.Log("button shown");
        SetLock();  
        EnableCharacter();



        // Forces every CanvasScaler in the scene to scale with screen size in Expand mode,
        // overriding inspector settings; the log records the prior values.
        CanvasScaler[] comps= (CanvasScaler[])FindObjectsOfType(typeof(CanvasScaler));
        foreach (CanvasScaler item in comps)
        {
            Debug.LogFormat("name:{0} uiscale?mode{1} match mode:{2} resolution:{3}", item.name, item.uiScaleMode,item.screenMatchMode,item.referenceResolution);
            item.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            item.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
        }


        // The lookups below pick Text and Button components by position, and passing true includes
        // inactive children. Reordering the hierarchy changes which element each index hits, and
        // an index past the array end throws.
        GameObject.Find("MainMenu").GetComponentsInChildren<Text>(true)[0].text ="开始";

        Text[] characterTexts = characterSlection.GetComponentsInChildren<Text>(true);
        characterTexts[0].text = "角色选择";
        characterTexts[1].text = "选择";
        characterTexts[7].text = "返回";

        Button[] menuButtons = GameObject.Find("MainMenu").GetComponentsInChildren<Button>(true);
        menuButtons[1].gameObject.SetActive(false);
        menuButtons[2].gameObject.SetActive(false);
        // GameObject.Find only finds active objects; if "Canvas (1)" is absent or inactive it
        // returns null and this line throws.
        GameObject.Find("Canvas (1)").gameObject.SetActive(false);



        Button[] characterButtons = characterSlection.GetComponentsInChildren<Button>(true);
        for (int j = 0; j < characterButtons.Length; j++)
        {
            Debug.Log("componentsInChildren3 name ------------" + characterButtons[j].name);
        }
        // The back button restores isMenu so the OnGUI sound toggle reappears.
        characterButtons[2].onClick.AddListener(back);
        // Moves buttons 3 and 4 apart by 150 world units each, one left and one right.
        Vector3 pos = characterButtons[3].gameObject.transform.position;
        characterButtons[3].gameObject.transform.position = new Vector3(pos.x-150,pos.y,pos.z);

        Vector3 pos2 = characterButtons[4].gameObject.transform.position;
        characterButtons[4].gameObject.transform.position = new Vector3(pos2.x+150, pos2.y, pos2.z);


    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is also the Android back key. This passes the current Unity activity to a
            // static exit method on a Java class, which only resolves on an Android build.
            AndroidJavaClass bridge = new AndroidJavaClass("org.roid.sharp.ILBridge");
            AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            bridge.CallStatic("exit", activity);
        }
    }
    public void PlayButton()
    {
        ConsoliAds.Instance.ShowInterstitial(AdPlacement.Default);
        characterSlection.SetActive(true);
        Debug.Log("button hidden");
        isMenu = false;

    }
    public void LinkClick(string URL)
    {
        Application.OpenURL(URL);
    }
    public void LeftRightButton(int value)
    {
        // Example with 3 characters: index 2 plus 1 gives 3 and wraps to 0; index 0 minus 1 gives
        // -1 and wraps to 2. The checks assume steps of one.
        characterIndex += value;
        if (characterIndex < 0)
        {
            characterIndex = (characters.Length - 1);
        }
        else if (characterIndex == characters.Length)
        {
            characterIndex = 0;
        }
        selectedCharacterIndex = characterIndex;
        Debug.Log("Character Index" + characterIndex);
        SetLock();
        EnableCharacter();
    }
    void EnableCharacter()
    {
        // Hides every character, then shows the one at characterIndex, so exactly one is visible.
        for (int i = 0; i < characters.Length; i++)
        {
            characters[i].SetActive(false);
        }
        characters[characterIndex].SetActive(true);
    }
    public void UnLockCharacter()
    {
        // When a video is available, the unlock is saved right after ShowRewardedVideo is called,
        // and another rewarded video is requested for the next use. SetLock then refreshes the
        // lock image either way.
        if (ConsoliAds.Instance.IsRewardedVideoAvailable(Reward.HeroUnlock))
        {
            ConsoliAds.Instance.ShowRewardedVideo(Reward.HeroUnlock);

            ConsoliAds.Instance.LoadRewarded(Reward.HeroUnlock);

            PlayerPrefs.SetInt("Character" + characterIndex,1);
        }
        else
        {
          noVideoDialog.SetActive(true);
        }
       
        SetLock();
    }

    void SetLock()
    {
        // GetInt returns 0 for a missing key, so an index with no saved entry reads as locked. The
        // watch-video button is hidden in both branches; only the lock image changes.
        int characterUnlock = PlayerPrefs.GetInt("Character" + characterIndex);
        if (characterUnlock == 0)
        {
            watchVideoButton.SetActive(false);
            lockedImage.SetActive(true);

        }
        else
        {
            watchVideoButton.SetActive(false);

            lockedImage.SetActive(false);
        }
    }
    public void CharacterSelectionPlaybutton()
    {
        // Uses the same key check as SetLock; a locked character opens lockedDialog instead of
        // loading.
        int characterUnlock = PlayerPrefs.GetInt("Character" + characterIndex);
        if (characterUnlock == 0)
        {
            lockedDialog.SetActive(true);
        }
        else
        {
            loading.SetActive(true);
            StartCoroutine(LoadGame("GamePlay"));
        }

    }
    IEnumerator LoadGame(string sceneName)
    {
        // Needs a Slider under the loading object, which follows the load progress each frame
        // until the operation reports done.
        var loadingSlider = loading.GetComponentInChildren<Slider>();
        var aSync = SceneManager.LoadSceneAsync(sceneName);
        while (!aSync.isDone)
        {
            loadingSlider.value = aSync.progress;
            yield return null;
        }
    }
   


    public void ShowExitDialog()
    {
        ConsoliAds.Instance.ShowInterstitial(AdPlacement.Default);
        exitDialog.SetActive(true);
    }

 
    public void ExitDialogYesButton()
    {
        Application.Quit();
    }
    public void ShowGDPR()
    {
  
    }
    private void OnGUI()
    {
        if (!isMenu)
            return;
        // GUI.skin.button is the skin's own style object, so the font size and colour change every
        // GUI button drawn with that skin.
        GUIStyle button = GUI.skin.button;
        button.fontSize = 30;
        button.normal.textColor = Color.white;
        string _content = "声音：开启";
        // A CloseSound value of 1 means muted, and the default of 0 means sound on. Clicking flips
        // the pref and sets AudioListener.volume to 0 or 1 to match.
        if (PlayerPrefs.GetInt("CloseSound", 0) == 1)
        {
            _content = "声音：关闭";

        }
        // The rectangle is in fixed pixels and is not scaled with screen size; it is drawn only
        // while isMenu is true.
        if (GUI.Button(new Rect(120, 450, 200, 80), _content, button))
        {
            if (PlayerPrefs.GetInt("CloseSound", 0) == 1)
            {
                PlayerPrefs.SetInt("CloseSound", 0);
                Debug.Log("打开声音");
                AudioListener.volume = 1;
            }
            else
            {
                PlayerPrefs.SetInt("CloseSound", 1);
                Debug.Log("关闭声音");
                AudioListener.volume = 0;
            }
        }
    }
    private void back()
    {
        isMenu = true;
    }
}
