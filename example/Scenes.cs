/*
 * Maps scene names to builder methods and holds the helpers those builders share. Register ties
 * each name to a builder, and "AITestScene 1" is built by the same GamePlay method as "GamePlay".
 * The builders create everything through Obj and the helpers layered on it, which set names, tags,
 * parents and active state. Splash, MainMenu and PoolExamples are built below.
 */
using System.Reflection;
using PathologicalGames;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// The game's scenes, built in code as the editor would have saved them: objects, names, tags,
/// child order and inspector references. Art is a blank placeholder.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        SceneManager.builders["Splash"] = Splash;
        SceneManager.builders["MainMenu"] = MainMenu;
        SceneManager.builders["GamePlay"] = GamePlay;
        SceneManager.builders["AITestScene 1"] = GamePlay;
        SceneManager.builders["PoolExamples"] = PoolExamples;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        // The tag is set at creation and the active state last; active false hides the object and
        // everything under it.
        var go = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            // With worldPositionStays false the local transform is kept, so a new child starts at
            // its parent's position.
            go.transform.SetParent(parent.transform, false);
        }
        go.SetActive(active);
        return go;
    }

    static GameObject At(GameObject go, float x, float y, float z)
    {
        // Sets the world position, not the local one, so the point does not depend on where the
        // parent is.
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static Text Label(GameObject parent, string name, string text)
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// A null onClick leaves the button without a listener; a non-null label adds a Text child
    /// named Label.
    /// </summary>
    static GameObject Btn(GameObject parent, string name, UnityAction onClick, string label = null)
    {
        GameObject go = Obj(name, parent);
        Button button = go.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        if (label != null)
        {
            Label(go, "Label", label);
        }
        return go;
    }

    static GameObject Dialog(GameObject canvas, string name, string title, params (string name, string label, UnityAction onClick)[] buttons)
    {
        // The dialog starts inactive; Title is child 0 and the buttons follow in argument order,
        // so the last child is the last button, which MainMenu relies on.
        GameObject dialog = Obj(name, canvas, false);
        Label(dialog, "Title", title);
        foreach (var button in buttons)
        {
            Btn(dialog, button.name, button.onClick, button.label);
        }
        return dialog;
    }

    static UnityAction Closes(GameObject go)
    {
        // Each call adds one more disabling component to go and returns its DisableThis, so any
        // button given this action hides go.
        return go.AddComponent<GameObjectSetActiveFalse>().DisableThis;
    }

    static Collider Col(GameObject go, float radius, bool trigger = false)
    {
        Collider collider = go.AddComponent<Collider>();
        collider.radius = radius;
        // A trigger collider reports overlaps without blocking.
        collider.isTrigger = trigger;
        return collider;
    }

    static T Asset<T>(string name) where T : Object, new()
    {
        // Each call makes a new named instance, so two calls with the same name give two distinct
        // objects.
        return new T { name = name };
    }

    static Slider Bar(GameObject parent, string name, float value)
    {
        Slider slider = Obj(name, parent).AddComponent<Slider>();
        slider.value = value;
        return slider;
    }

    /// <summary>
    /// For the inspector's private [SerializeField] fields.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        // Finds a non-public instance field on the target's runtime type; a wrong name makes
        // GetField return null and the SetValue call throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static void Splash()
    {
        Splash splash = Obj("Splash").AddComponent<Splash>();
        // The splash is given MainMenu as the next scene and a loading bar starting at 0.
        splash.levelName = "MainMenu";
        Bar(splash.gameObject, "LoadingBar", 0);
    }

    static void MainMenu()
    {
        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<CanvasScaler>();
        // A second canvas, holding only a scaler.
        Obj("Canvas (1)").AddComponent<CanvasScaler>();
        MainMenu menu = Obj("MenuManager").AddComponent<MainMenu>();

        // Start labels Text 0 and hides Buttons 1 and 2 of this object.
        GameObject mainMenu = Obj("MainMenu", canvas);
        Btn(mainMenu, "PlayButton", menu.PlayButton, "Play");
        Btn(mainMenu, "GDPRButton", menu.ShowGDPR);
        Btn(mainMenu, "MoreGamesButton", () => menu.LinkClick("https://play.google.com/store/apps/developer?id=Sample+Developer"));
        Btn(mainMenu, "RateButton", () => menu.LinkClick("market://details?id=com.example.sample.game"));
        Btn(mainMenu, "ExitButton", menu.ShowExitDialog);

        // Start labels Texts 0, 1 and 7, gives Button 2 the back call and moves Buttons 3 and 4.
        GameObject selection = Obj("CharacterSelection", canvas, false);
        Label(selection, "Title", "Character Selection");
        Btn(selection, "SelectButton", menu.CharacterSelectionPlaybutton, "Select");
        menu.watchVideoButton = Btn(selection, "WatchVideoButton", menu.UnLockCharacter, "Watch Video");
        foreach (string stat in new[] { "Speed", "Power", "Armor", "Skill" })
        {
            Label(selection, stat, stat);
        }
        Btn(selection, "BackButton", Closes(selection), "Back");
        // Left passes -1 and Right passes 1 to LeftRightButton.
        Btn(selection, "LeftButton", () => menu.LeftRightButton(-1));
        Btn(selection, "RightButton", () => menu.LeftRightButton(1));
        // The five Character objects come after the selection's buttons and labels, all active
        // under it.
        menu.characters = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            menu.characters[i] = Obj("Character" + i, selection);
        }
        menu.lockedImage = Obj("LockedImage", selection);
        menu.lockedImage.AddComponent<Image>();
        menu.characterSlection = selection;

        // The No, close and OK buttons get no handler here; the loop below gives each one a
        // handler that hides its dialog.
        menu.exitDialog = Dialog(canvas, "ExitDialog", "Exit the game?", ("ExitYesButton", "Yes", menu.ExitDialogYesButton), ("ExitNoButton", "No", null));
        menu.lockedDialog = Dialog(canvas, "LockedDialog", "This character is locked", ("LockedUnlockButton", "Watch Video", menu.UnLockCharacter), ("LockedCloseButton", "OK", null));
        menu.watchVideodialog = Dialog(canvas, "WatchVideoDialog", "Watch a video to unlock");
        menu.noVideoDialog = Dialog(canvas, "NoVideoDialog", "No video available", ("NoVideoOkButton", "OK", null));
        // The last child of each dialog is its last button: ExitDialog has Title, ExitYesButton
        // and ExitNoButton, so child 2 is No. WatchVideoDialog has no buttons and is left out,
        // since its last child is its title.
        foreach (GameObject dialog in new[] { menu.exitDialog, menu.lockedDialog, menu.noVideoDialog })
        {
            dialog.transform.GetChild(dialog.transform.childCount - 1).GetComponent<Button>().onClick.AddListener(Closes(dialog));
        }
        menu.loading = Obj("Loading", canvas, false);
        Bar(menu.loading, "LoadingBar", 0);

        MainUIHandler ui = Obj("MainUIHandler").AddComponent<MainUIHandler>();
        ui.mainMenuPanel = Obj("MainMenuPanel", canvas);
        Btn(ui.mainMenuPanel, "LevelsButton", ui.lspShowLevelSelectPanel, "Levels");
        Btn(ui.mainMenuPanel, "MissionButton", ui.mmpPlayButtonPressed, "Mission");
        Btn(ui.mainMenuPanel, "MenuRateButton", ui.mmpRateUsPressed, "Rate Us");
        Btn(ui.mainMenuPanel, "MenuMoreGamesButton", ui.mmpMoreGamesPressed, "More Games");
        Btn(ui.mainMenuPanel, "MenuExitButton", ui.Exit, "Exit");
        // No on the exit panel calls the same ui.Exit as the menu's exit button.
        ui.exitPanel = Dialog(canvas, "ExitPanel", "Exit the game?", ("ExitPanelYesButton", "Yes", ui.OnYesExit), ("ExitPanelNoButton", "No", ui.Exit));

        ui.levelSelectPanel = Obj("LevelSelectPanel", canvas, false);
        ui.allThumbs = new UILevelSelectThumb[7];
        for (int i = 0; i < 7; i++)
        {
            // thumbNum is a fresh variable each pass; a lambda reading i would share the single
            // loop variable and see 7 for every thumb.
            int thumbNum = i + 1;
            GameObject thumb = Btn(ui.levelSelectPanel, "Thumb" + thumbNum, () => ui.lspLevelThumbPressed(thumbNum), "Level " + thumbNum);
            ui.allThumbs[i] = thumb.AddComponent<UILevelSelectThumb>();
            ui.allThumbs[i].selectedImage = Obj("Selected", thumb).AddComponent<Image>();
            ui.allThumbs[i].lockImage = Obj("Lock", thumb).AddComponent<Image>();
        }
        ui.scSnap = Obj("LevelPages", ui.levelSelectPanel).AddComponent<ScrollSnap>();
        // Three empty pages, Page1 to Page3, under the ScrollSnap object.
        for (int i = 1; i <= 3; i++)
        {
            Obj("Page" + i, ui.scSnap.gameObject);
        }
        Btn(ui.levelSelectPanel, "ScrollNextButton", ui.lspNextLevelScrollPressed);
        Btn(ui.levelSelectPanel, "ScrollPreviousButton", ui.lspPreviousLevelScrollPressed);
        ui.unlockWithVideoButton = Btn(ui.levelSelectPanel, "UnlockWithVideoButton", ui.lspUnlockWithVideoPressed, "Unlock");
        ui.nextButton = Btn(ui.levelSelectPanel, "LevelNextButton", ui.lspNextButtonPressed, "Next");
        Btn(ui.levelSelectPanel, "LevelBackButton", ui.lspBackButtonPressed, "Back");
        ui.canUnlockWithVideo = true;

        ui.characterSelectPanel = Obj("CharacterSelectPanel", canvas, false);
        // Take Mission passes 0 and "Rifle".
        Btn(ui.characterSelectPanel, "TakeMissionButton", () => ui.cspNextButtonPressed(0, "Rifle"), "Take Mission");
        Btn(ui.characterSelectPanel, "CharacterBackButton", ui.cspBackButtonPressed, "Back");
        // The gun display is an inactive root outside the canvas.
        ui.characterGuns = Obj("CharacterGuns", null, false);
        ui.rewardeVideoPanel = Dialog(canvas, "RewardedVideoPanel", "No video available", ("RewardedVideoOkButton", "OK", ui.OnOkDisable));
    }

    static void PoolExamples()
    {
        // Prefabs is inactive, so the pool and its cube template stay dormant; the example gets
        // the SpawnPool component itself as poolPrefab.
        GameObject prefabs = Obj("Prefabs", null, false);
        GameObject shapes = Obj("Shapes", prefabs);
        shapes.AddComponent<SpawnPool>().poolName = "Shapes";
        Obj("Cube", shapes).AddComponent<OnSpawnedExample>();
        Obj("DeleteAndCreateInSameFrame").AddComponent<DeleteAndCreateInSameFrame>().poolPrefab = shapes.GetComponent<SpawnPool>();
        Obj("OnCreatedDelegateExample").AddComponent<OnCreatedDelegateExample>();
    }
}
