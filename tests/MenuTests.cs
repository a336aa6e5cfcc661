/*
 * Drives the splash screen, main menu, character selection and level select through Program
 * commands such as click, tap, key and wait. Each test then checks which objects are active, the
 * PlayerPrefs values saved and lines in the captured log. GameTest's constructor clears saved
 * values, turns rewarded videos off and sets the chosen character to 0, so a test that needs a
 * video turns it on itself. Find gives null for inactive objects, so Assert.Null on a name means
 * hidden or gone.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Looked up by name on each use, so after Menu() loads the scene again it gives the handler
    /// that is active then.
    /// </summary>
    static MainUIHandler Handler { get { return Get<MainUIHandler>("MainUIHandler"); } }

    [Fact]
    public void SplashLoadsTheMainMenuWithItsSliderFollowingTheLoad()
    {
        Program.Load("Splash");
        Program.Wait(0.04f);
        // 0.04 s after Splash loads, the bar must read 0.3 to three decimals; 0.1 s later, 0.14 s
        // in all, Splash is gone and MainMenu is there.
        Assert.Equal(0.3f, Get<Slider>("LoadingBar").value, 3);
        Program.Wait(0.1f);
        Assert.Null(Find("Splash"));
        Assert.NotNull(Find("MainMenu"));
    }

    [Fact]
    public void MainMenuStartSetsTheLabelsHidesButtonsAndScalesTheCanvases()
    {
        Menu();
        Assert.Equal("开始", Find("MainMenu").GetComponentsInChildren<Text>(true)[0].text);
        Text[] selection = Get<MainMenu>("MenuManager").characterSlection.GetComponentsInChildren<Text>(true);
        // includeInactive is true, so texts on hidden objects count toward the indexes 0, 1 and 7.
        Assert.Equal(new[] { "角色选择", "选择", "返回" }, new[] { selection[0].text, selection[1].text, selection[7].text });
        Assert.Null(Find("GDPRButton"));
        Assert.Null(Find("MoreGamesButton"));
        Assert.Null(Find("Canvas (1)"));
        Assert.Equal(CanvasScaler.ScreenMatchMode.Expand, Get<CanvasScaler>("Canvas").screenMatchMode);
        Assert.Contains("ConsoliAds.ShowInterstitial 0", Log);
    }

    [Fact]
    public void PlayOpensCharacterSelectionAndItsBackButtonBringsTheSoundButtonBack()
    {
        Menu();
        // 200, 480 is the point that toggles sound in TheSoundButtonMutesAndUnmutesAndIsSaved.
        // Here it must leave CloseSound at 0 while the selection is open, and after Back the same
        // tap sets it to 1.
        Run("click PlayButton", "tap 200 480");
        Assert.NotNull(Find("CharacterSelection"));
        Assert.Equal(0, PlayerPrefs.GetInt("CloseSound"));
        Run("click BackButton", "tap 200 480");
        Assert.Null(Find("CharacterSelection"));
        Assert.Equal(1, PlayerPrefs.GetInt("CloseSound"));
    }

    [Fact]
    public void CharactersWrapBothWaysAndTheLockFollowsEachOnesUnlock()
    {
        // With Character4 saved as unlocked, left from 0 wraps to 4 with no LockedImage. Left
        // again reaches 3, which is locked, and two rights go 3 to 4 to 0.
        PlayerPrefs.SetInt("Character4", 1);
        Menu();
        Run("click PlayButton", "click LeftButton");
        Assert.NotNull(Find("Character4"));
        Assert.Null(Find("LockedImage"));
        Run("click LeftButton");
        Assert.NotNull(Find("Character3"));
        Assert.NotNull(Find("LockedImage"));
        Run("click RightButton", "click RightButton");
        Assert.NotNull(Find("Character0"));
        Assert.Null(Find("Character4"));
        Assert.Null(Find("LockedImage"));
        Assert.Equal(0, MainMenu.selectedCharacterIndex);
    }

    [Fact]
    public void ALockedCharacterIsUnlockedWithARewardedVideo()
    {
        Menu();
        Run("click PlayButton", "click LeftButton", "click SelectButton");
        Assert.NotNull(Find("LockedDialog"));
        // With nothing saved, one left from 0 reaches locked character 4. The video becomes
        // available only after LockedDialog is open, so the unlock click is what must use it.
        ConsoliAds.Instance.rewardedVideoAvailable = true;
        Run("click LockedUnlockButton");
        Assert.Equal(1, PlayerPrefs.GetInt("Character4"));
        Assert.Null(Find("LockedImage"));
        Assert.Contains("ConsoliAds.ShowRewardedVideo 1", Log);
    }

    [Fact]
    public void WithoutAVideoNothingUnlocksAndEachScreenSaysSo()
    {
        Menu();
        Run("click PlayButton", "click LeftButton", "click SelectButton", "click LockedUnlockButton");
        Assert.NotNull(Find("NoVideoDialog"));
        Assert.Equal(0, PlayerPrefs.GetInt("Character4"));
        Run("click LevelsButton", "click Thumb2", "click UnlockWithVideoButton");
        Assert.NotNull(Find("RewardedVideoPanel"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelIndex"));
        Run("click RewardedVideoOkButton");
        Assert.Null(Find("RewardedVideoPanel"));

        ConsoliAds.Instance.rewardedVideoAvailable = true;
        Run("click Thumb2", "click UnlockWithVideoButton");
        // Thumb names are one-based and allThumbs zero-based: unlocking Thumb2 raises the highest
        // unlocked level to 2 and clears the lock on allThumbs[1].
        Assert.Equal(2, PersistantSingleton<LanletraGlobalGameManager>.Instance.getHighestUnlockedLevel());
        Assert.False(Handler.allThumbs[1].lockImage.gameObject.activeSelf);
        Assert.True(Handler.allThumbs[0].selectedImage.gameObject.activeSelf);
    }

    [Fact]
    public void PlayingShowsTheLockedDialogOrLoadsTheGameWithTheChosenCharactersTextures()
    {
        Menu();
        Run("click PlayButton", "click LeftButton", "click SelectButton");
        Assert.NotNull(Find("LockedDialog"));
        Assert.Null(Find("Loading"));
        // Closing the dialog leaves character 4 chosen; two rights go 4 to 0 to 1, which is why
        // both textures asserted below end in 1.
        Run("click LockedCloseButton", "click RightButton", "click RightButton", "click SelectButton");
        Assert.NotNull(Find("Loading"));
        Program.Wait(0.1f);
        Assert.Equal("Body1Texture", Get<SkinnedMeshRenderer>("lion").materials[0].mainTexture.name);
        Assert.Equal("Gun1Texture", GamePlayManager.Instance.gunsMesh[0].materials[0].mainTexture.name);
    }

    [Fact]
    public void TheSoundButtonMutesAndUnmutesAndIsSaved()
    {
        Menu();
        Run("tap 200 480");
        Assert.Equal(1, PlayerPrefs.GetInt("CloseSound"));
        Assert.Equal(0, AudioListener.volume);
        Run("tap 200 480");
        Assert.Equal(0, PlayerPrefs.GetInt("CloseSound"));
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void LeavingQuitsThroughTheDialogsAndTheBackKeyAndLinksOpen()
    {
        Menu();
        Run("click ExitButton");
        Assert.NotNull(Find("ExitDialog"));
        Run("click ExitYesButton", "click MenuExitButton");
        Assert.NotNull(Find("ExitPanel"));
        Run("click ExitPanelYesButton", "key Escape", "click RateButton", "click MenuMoreGamesButton");
        Assert.Equal(2, Count("Application.Quit"));
        Assert.Equal(2, Count("Android: org.roid.sharp.ILBridge.exit(com.unity3d.player.UnityPlayer.currentActivity)"));
        Assert.Contains("Application.OpenURL market://details?id=com.example.sample.game", Log);
        Assert.Contains("Application.OpenURL https://play.google.com/store/apps/developer?id=Sample+Developer", Log);
    }

    [Fact]
    public void LevelSelectLocksThumbsScrollsStoresTheLevelAndTakesTheMission()
    {
        PlayerPrefs.SetInt("LevelIndex", 2);
        Menu();
        // A saved LevelIndex of 2 leaves the first two of the seven thumbs open; one ScrollNext
        // from the first page logs page 2 of 3.
        Run("click LevelsButton", "click ScrollNextButton");
        Assert.Null(Find("MainMenuPanel"));
        Assert.Equal(new[] { false, false, true, true, true, true, true }, System.Array.ConvertAll(Handler.allThumbs, t => t.lockImage.gameObject.activeSelf));
        Assert.Contains("ScrollSnap page 2 of 3", Log);
        Run("click Thumb2", "click LevelNextButton");
        Assert.Equal(2, PersistantSingleton<LanletraGlobalGameManager>.Instance.currentLevel);
        Run("click TakeMissionButton", "wait 0.02");
        Assert.NotNull(Find("GamePlayManager"));
        Assert.Equal(1, PlayerPrefs.GetInt("Tu"));
        // A saved index of 8, past the seven thumbs, opens them all.
        PlayerPrefs.SetInt("LevelIndex", 8);
        Menu();
        Run("click LevelsButton");
        Assert.All(Handler.allThumbs, t => Assert.False(t.lockImage.gameObject.activeSelf));
    }

    [Fact]
    public void ThumbsSelectWhenUnlockedOfferTheVideoForTheNextOneOnlyAndIgnoreTheRest()
    {
        PlayerPrefs.SetInt("LevelIndex", 5);
        Menu();
        // With LevelIndex 5, Thumb6, at allThumbs[5], is selected and offers the video in place of
        // LevelNextButton.
        Run("click LevelsButton", "click Thumb6");
        Assert.True(Handler.allThumbs[5].selectedImage.gameObject.activeSelf);
        Assert.NotNull(Find("UnlockWithVideoButton"));
        Assert.Null(Find("LevelNextButton"));
        // Thumb7 lies beyond it and is ignored, so currentlySelectedThumb stays 6, a one-based
        // number unlike the allThumbs index.
        Run("click Thumb7");
        Assert.Equal(6, Handler.currentlySelectedThumb);
        Run("click Thumb5");
        Assert.Null(Find("UnlockWithVideoButton"));
        Assert.NotNull(Find("LevelNextButton"));
        Handler.canUnlockWithVideo = false;
        // With canUnlockWithVideo off, Thumb6 is ignored as well, so the selection stays on
        // Thumb5.
        Run("click Thumb6");
        Assert.Equal(5, Handler.currentlySelectedThumb);
    }
}
