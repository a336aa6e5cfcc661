/*
 * Plays stage flows end to end: dialogs and their buttons, pause, death and revive, lion and robot
 * transformation, weapons, the mine field and the helicopter stage. Each test loads a numbered
 * stage with Stage, drives it with commands and simulated waits through Run, and checks scene
 * objects, PlayerPrefs, Time.timeScale and the text Log. Ad and store calls are only observed as
 * log lines.
 */
using HWRWeaponSystem;
using Invector.CharacterController;
using MalbersAnimations;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayTests : GameTest
{
    /// <summary>
    /// Damages the lion through its Animal component, with both vector arguments zero; an amount of
    /// 100 is enough to kill it in the revive tests.
    /// </summary>
    static void Hurt(float amount)
    {
        Get<Animal>("lion").getDamaged(Vector3.zero, Vector3.zero, amount);
    }

    [Fact]
    public void TheLevelCompleteDialogRatesGoesToTheNextStageRestartsAndGoesHome()
    {
        Stage(2);
        // The dialog appears after a delay, hence the 3.6 second wait; once it is shown, the game
        // is frozen with timeScale 0.
        Run("GamePlayManager.OnLevelComplete", "wait 3.6");
        Assert.Equal("任务成功", Find("LevelCompleteDialog").GetComponentsInChildren<Text>()[0].text);
        Assert.Equal(0, Time.timeScale);
        Run("click RateUsButton");
        Assert.Equal(1, PlayerPrefs.GetInt("Rateus"));
        Assert.Contains("Application.OpenURL market://details?id=com.example.sample.game", Log);
        Run("click NextButton", "wait 0.1");
        Assert.Equal(3, PlayerPrefs.GetInt("LevelIndex"));
        Assert.NotNull(Find("Stage3"));
        GameManager first = GameManager.Instance;
        // Retry reloads the same stage, so a fresh GameManager instance is expected while Stage3
        // remains.
        Run("click PauseButton", "click PauseRetryButton", "wait 0.1");
        Assert.NotSame(first, GameManager.Instance);
        Assert.NotNull(Find("Stage3"));
        Run("click PauseButton", "click PauseHomeButton", "wait 0.1");
        Assert.NotNull(Find("MainMenuPanel"));
    }

    [Fact]
    public void LevelPlayedIsSetOnlyWhenLevelTwoIsCompleted()
    {
        // On stage 3 the saved index is 3, so LevelPlayed stays 0; it becomes 1 only once the
        // saved index is forced to 2.
        Stage(3);
        Run("GameManager.ShowLevelCompleteDialog");
        Assert.Equal(0, PlayerPrefs.GetInt("LevelPlayed"));
        PlayerPrefs.SetInt("LevelIndex", 2);
        Run("GameManager.ShowLevelCompleteDialog");
        Assert.Equal(1, PlayerPrefs.GetInt("LevelPlayed"));
    }

    [Fact]
    public void PauseFreezesTheGameAndResumeGoesOn()
    {
        Stage(2);
        WeaponLauncher launcher = Get<WeaponLauncher>("MissileLauncher");
        Run("click PauseButton");
        Assert.Equal("暂停", Find("PauseDialog").GetComponentsInChildren<Text>()[0].text);
        Assert.Equal(0, Time.timeScale);
        Assert.False(launcher.ShowHUD);
        Run("click ResumeButton");
        Assert.Null(Find("PauseDialog"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(launcher.ShowHUD);
    }

    [Fact]
    public void DeathOffersTheRevivePanelWhoseReviveHealsAndWhoseNoEndsTheGame()
    {
        GamePlayManager gpm = Stage(3);
        // Forcing a rewarded video to be available selects the rewarded path; the next test leaves
        // it unset and expects the interstitial instead.
        ConsoliAds.Instance.rewardedVideoAvailable = true;
        Hurt(100);
        Run("wait 0.1");
        Assert.True(GameManager.Instance.isGameover);
        // The revive panel is not shown right after death; it is expected within the following two
        // seconds.
        Assert.Null(Find("RevivePanel"));
        Run("wait 2", "click ReviveButton", "wait 0.1");
        Assert.Contains("ConsoliAds.ShowRewardedVideo 6", Log);
        Assert.Null(Find("RevivePanel"));
        // A revive restores full health, so the bar is at 1 before the second death. That death's
        // No button leads to the game-over dialog with no revive button.
        Assert.Equal(1, gpm.uiElements.healthbar.fillAmount);
        Hurt(100);
        Run("wait 2.2", "click NoReviveButton", "wait 0.3");
        Assert.Equal("任务失败", Find("GameOverDialog").GetComponentsInChildren<Text>()[0].text);
        Assert.Null(Find("GameOverReviveButton"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void WithoutARewardedVideoTheReviveFallsBackToAnInterstitial()
    {
        Stage(3);
        Hurt(100);
        Run("wait 2.2", "click ReviveButton");
        Assert.Contains("ConsoliAds.ShowInterstitial 3", Log);
        Assert.DoesNotContain("ConsoliAds.ShowRewardedVideo", Log);
        Assert.Contains("Revived", Log);
    }

    [Fact]
    public void TransformingSwapsTheBodiesInPlaceWithTheirButtonsMinimapAndHealthBar()
    {
        GamePlayManager gpm = Stage(2);
        bl_MiniMap minimap = Get<bl_MiniMap>("MiniMapRoot");
        Assert.Null(Find("GunButton"));
        Run("move lion 210 0 5", "click TransformButton");
        Assert.NotNull(Find("GunButton"));
        // The robot takes the lion's exact position, and the swap back places the lion where the
        // robot stood, here x 220.
        Assert.Equal(new Vector3(210, 0, 5), Find("Robot").transform.position);
        Assert.Null(Find("lion"));
        Assert.Null(Find("MultiPurposeCamera"));
        Assert.True(gpm.vThirdpersonCamera.GetComponent<Camera>().enabled);
        Assert.Same(gpm.transformer, minimap.m_Target);
        Assert.Equal("RobotRun", gpm.uiElements.runImage.sprite.name);
        Assert.All(gpm.GetComponent<AmbientAINPCSpawner>().allAmbientNPCAI, ai => Assert.Null(ai.GetComponent<Emerald_AI>().target));
        Get<vThirdPersonController>("Robot").currentHealth = 25;
        Run("wait 0.02");
        // Health 25 is expected to show as a fill of 0.25.
        Assert.Equal(0.25f, gpm.uiElements.healthbar.fillAmount);
        Run("move Robot 220 0 5", "click TransformButton");
        Assert.Equal(new Vector3(220, 0, 5), Find("lion").transform.position);
        Assert.Same(gpm.lion, minimap.m_Target);
    }

    [Fact]
    public void TheLionShootsInTwoModesFiresWhileHeldBitesWithARoarAndRuns()
    {
        GamePlayManager gpm = Stage(2);
        Run("click ShootButton");
        Assert.Equal(1, Count("WeaponLauncher.Shoot MissileLauncher"));
        Run("click GunChangeButton", "click ShootButton");
        Assert.Equal(1, Count("WeaponLauncher.Shoot LeftGun"));
        Assert.Equal(1, Count("WeaponLauncher.Shoot RightGun"));
        Assert.Equal("GunSprite", gpm.levelItems.lionGunChange.GetComponent<Image>().sprite.name);
        // Holding fire for 0.1 seconds adds five left-gun shots to the single earlier one, giving
        // 6.
        Run("ShootScript.DoShoot true", "wait 0.1", "ShootScript.DoShoot false", "wait 0.1");
        Assert.Equal(6, Count("WeaponLauncher.Shoot LeftGun"));

        // Moved close to an enemy, the bite sets Attack1, plays the roar and counts one kill.
        Run("move lion 220 0 9", "click LionAttackButton", "wait 0.02");
        Assert.True(Get<Animal>("lion").Attack1);
        Assert.Contains("AudioSource SoundManager plays LionRoar", Log);
        Assert.Equal(1, gpm.levelKills);
        Run("click RunButton");
        Assert.Equal(2, Get<Animal>("lion").groundSpeed);
    }

    [Fact]
    public void TheRobotTakesItsWeaponsInTurnOnWeaponSwitch()
    {
        Stage(2);
        Run("GamePlayManager.TransfomFun", "wait 0.02");
        Transform equipPoint = Find("EquipPoint").transform;
        Assert.Equal("Shotgun", equipPoint.GetChild(0).name);
        // Each switch keeps one weapon on the equip point: Shotgun first, then Launcher in its
        // place, then Rifle.
        Run("button WeaponSwitch");
        Assert.Equal(1, equipPoint.childCount);
        Assert.Equal("Launcher", Get<vShooterManager>("Robot").rightWeapon.name);
        Assert.Null(Find("Shotgun"));
        Run("button WeaponSwitch");
        Assert.Equal("Rifle", equipPoint.GetChild(0).name);
    }

    [Fact]
    public void TheMineFieldsMeterRisesAndAMineBlastHurtsAndFailsTheStage()
    {
        GamePlayManager gpm = Stage(3);
        Run("move lion 400 0 16", "wait 0.04");
        // The danger meter reads 1 at z 16 and 3.6 at z 22.5. The blast at z 24.5 then empties the
        // health bar, and the stage fails after three seconds.
        Assert.Equal(1, gpm.levelItems.dangerSlider.value, 2);
        Run("move lion 400 0 22.5", "wait 0.04");
        Assert.Equal(3.6f, gpm.levelItems.dangerSlider.value, 2);
        Run("move lion 400 0 24.5", "wait 0.04");
        Assert.Null(Find("Mine"));
        Assert.NotNull(Find("Explosion"));
        Assert.Equal(0, gpm.uiElements.healthbar.fillAmount);
        Run("wait 3");
        Assert.Contains("failed", Log);
        Assert.True(GameManager.Instance.isGameover);
    }

    [Fact]
    public void AMineStaysQuietWhenReachedFromFurtherThanThreeUnits()
    {
        GamePlayManager gpm = Stage(3);
        // Jumping from z 16 straight to z 24.5 covers 8.5 units in one step, more than three, so
        // the mine must neither blow up nor hurt the lion.
        Run("move lion 400 0 16", "wait 0.04", "move lion 400 0 24.5", "wait 0.04");
        Assert.NotNull(Find("Mine"));
        Assert.Equal(1, gpm.uiElements.healthbar.fillAmount);
    }

    [Fact]
    public void TheHelicopterCountsDownSmokesWhenHitAndItsDestructionCompletesTheStage()
    {
        GamePlayManager gpm = Stage(6);
        Run("wait 0.02");
        Assert.Equal("剩余时间 : 59 秒", gpm.levelItems.missileLeftText.text);
        Run("HeliCopterLevelScript.TakeDamage 50");
        Assert.NotNull(Find("HeliSmoke"));
        // 50 damage leaves the health slider at 150 and starts the smoke; a further 150 destroys
        // the helicopter, clears the timer text and ends the game.
        Assert.Equal(150, Get<Slider>("HeliHealth").value);
        Run("HeliCopterLevelScript.TakeDamage 150");
        Assert.NotNull(Find("HeliWreck"));
        Assert.Null(Find("Helicopter"));
        Assert.Null(Find("MissileLeftText"));
        Assert.True(GameManager.Instance.isGameover);
    }

    [Fact]
    public void TheHelicopterSmokesOnlyBelowFullHealthAndTimingOutEndsTheGameWithoutARevive()
    {
        Stage(6);
        // Zero damage keeps the helicopter at full health, so there is no smoke; waiting past the
        // countdown shows game over with no revive panel.
        Run("HeliCopterLevelScript.TakeDamage 0", "wait 62");
        Assert.Null(Find("HeliSmoke"));
        Assert.NotNull(Find("GameOverDialog"));
        Assert.Null(Find("RevivePanel"));
    }
}
