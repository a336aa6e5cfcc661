/*
 * Checks how a stage is chosen and set up, and how each stage's script moves it toward completion.
 * It covers the saved or test-mode level index, the opening cut scene and missile barrage, enemy
 * kill counting and reaching the end point. Tests load numbered stages through Stage or whole
 * scenes through Program.Load, advance simulated time with Program.Wait or wait commands, and read
 * the objective text shown on the start image.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StageTests : GameTest
{
    static string Objective { get { return Find("StartImage").GetComponentInChildren<Text>().text; } }

    [Fact]
    public void AStageIsSetUpFromTheSavedProgressWithItsStageCameraForThreeSeconds()
    {
        GamePlayManager gpm = Stage(5);
        // Stage numbers are one-based and levelIndex is zero-based: stage 5 gives index 4, whose
        // stage camera stays active for about three seconds.
        Assert.Equal(4, gpm.levelIndex);
        Assert.NotNull(Find("Stage5"));
        Assert.Equal(new Vector3(800, 0, 0), gpm.lion.transform.position);
        Assert.Equal(2, gpm.GetComponent<AmbientAINPCSpawner>().allAmbientNPCAI.Count);
        Assert.Equal("从老虎机器人手中拯救丛林", Objective);
        Assert.True(gpm.levels[4].levelCamera.activeSelf);
        Program.Wait(3.1f);
        Assert.False(gpm.levels[4].levelCamera.activeSelf);
    }

    [Fact]
    public void TheStageComesFromTheSavedLevelIndexOrFromTestMode()
    {
        Program.Load("GamePlay");
        // With no saved progress, the GamePlay scene starts at index 0 and stores the one-based
        // value 1.
        Assert.Equal(0, GamePlayManager.Instance.levelIndex);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelIndex"));
        Assert.Equal(2, Stage(3).levelIndex);
        // A stage number past the last one is expected to land on one of the indices 3 to 5.
        Assert.InRange(Stage(9).levelIndex, 3, 5);

        Action gamePlay = SceneManager.builders["GamePlay"];
        // The TestMode builder runs the GamePlay builder first so that a GamePlayManager exists.
        // It then sets that manager's test flag and level number 4, giving index 4 and a saved
        // value of 5.
        SceneManager.builders["TestMode"] = () =>
        {
            gamePlay();
            var gpm = (GamePlayManager)UnityEngine.Object.FindObjectsOfType(typeof(GamePlayManager))[0];
            gpm.canTest = true;
            gpm.levelnumber = 4;
        };
        Program.Load("TestMode");
        Assert.Equal(4, GamePlayManager.Instance.levelIndex);
        Assert.Equal(5, PlayerPrefs.GetInt("LevelIndex"));
    }

    [Fact]
    public void TheCutScenesTurretDownsThePlaneThenTheCamerasChangeAndTheGameMovesOnToStageTwo()
    {
        GamePlayManager gpm = Stage(1);
        // Seven seconds into stage 1 the plane is downed and the cut scene is over; seven more
        // seconds remove the cut-scene camera and show the start image.
        Program.Wait(7);
        Assert.NotNull(Find("PlaneWreck"));
        Assert.Null(Find("PlaneBody"));
        Assert.False(CutSceneManager.Instance.isCutScene);
        Program.Wait(7);
        Assert.Null(Find("CutSceneCamera"));
        Assert.NotNull(Find("GameplayTurret"));
        Assert.Equal("击败敌人，得到敌人的攻击计划", Objective);
        Assert.Equal("确定", Find("StartOkButton").GetComponentInChildren<Text>().text);
        Run("GamePlayManager.InitGameAfterCutScene");
        Assert.Null(Find("CutScene"));
        Assert.Equal(2, PlayerPrefs.GetInt("LevelIndex"));
        Assert.NotNull(Find("Stage2"));
        Assert.NotNull(Find("Controls"));
        Assert.Equal(2, gpm.GetComponent<AmbientAINPCSpawner>().allAmbientNPCAI.Count);
        Assert.All(gpm.GetComponent<AmbientAINPCSpawner>().allAmbientNPCAI, ai => Assert.Equal("Foji", ai.name));
    }

    [Fact]
    public void TheBarrageHurtsTheLionWhereItStandsAndSurvivingItOpensTheWayToTheEndPoint()
    {
        GamePlayManager gpm = Stage(1);
        Program.Wait(14);
        // After the first barrage the lion has 50 health and the counter reads 6 of 6. The lion
        // then moves between x 20 and x -20 every three seconds, and its health stays at half.
        Run("CutSceneManager.FireMissiles", "wait 5.8");
        Assert.Equal(50, gpm.lion.GetComponent<CharacterControllerScript>().health);
        Assert.Equal("Missiles Left: 6 /6", gpm.levelItems.missileLeftText.text);
        Run("move lion 20 0 0", "wait 2.5");
        for (int i = 0; i < 5; i++)
        {
            Run("move lion " + (i % 2 == 0 ? -20 : 20) + " 0 0", "wait 3");
        }
        Assert.Equal(0.5f, gpm.uiElements.healthbar.fillAmount);
        Assert.Null(Find("MissileLeftText"));
        Assert.NotNull(Find("Parking"));
        Assert.Same(gpm.levels[0].levelEndPoint.transform, Get<LookAtScript>("Pointer").target);
        Assert.Equal("Now Reach at Point Shown in Map to Get Your Ammo", Objective);
    }

    [Fact]
    public void TheTurretCountsTheBarrageSurvivedOnlyFromThreeMissiles()
    {
        Stage(1);
        Program.Wait(14);
        TurretScript turret = Get<TurretScript>("GameplayTurret");
        // Two missiles are too few to count as surviving the barrage; three set isSurvived and
        // bring out the parking area.
        turret.StartCoroutine(turret.FireMissile(2));
        Program.Wait(11.5f);
        Assert.False(CutSceneManager.Instance.isSurvived);
        Assert.Null(Find("Parking"));
        turret.StartCoroutine(turret.FireMissile(3));
        Program.Wait(14.5f);
        Assert.True(CutSceneManager.Instance.isSurvived);
        Assert.NotNull(Find("Parking"));
    }

    [Fact]
    public void EnemyDeathsAreCountedAndRevealTheEndPointOrFreeThePrisonersWhoRun()
    {
        GamePlayManager gpm = Stage(2);
        Run("Emerald_AI.Damage 20 NonAITarget", "Emerald_AI.Damage 20 NonAITarget");
        Assert.Equal(2, gpm.levelKills);
        Assert.True(gpm.levels[1].levelEndPoint.activeSelf);
        Assert.Equal(1, gpm.uiElements.minimap.GetComponent<CanvasGroup>().alpha);
        Assert.Same(gpm.levels[1].levelEndPoint.transform, Get<LookAtScript>("Pointer").target);

        gpm = Stage(4);
        Run("Emerald_AI.Damage 20 NonAITarget", "Emerald_AI.Damage 20 NonAITarget", "wait 1");
        Assert.NotNull(Find("FreedText"));
        Assert.InRange(Find("Prisoner0").transform.position.z, 33, 34);
        Assert.Equal(true, Get<Animator>("Prisoner0").parameters["run"]);
    }

    [Fact]
    public void KillCounterFollowsEachStagesRulesAndDoesNothingBelowTheTarget()
    {
        // Stages 1 to 7 each get two kill-counter calls, and one call never reveals the end point.
        // After two calls, indices 1 and 2 show the end point, indices 2 to 4 free prisoners, and
        // every index from 2 except 5 ends the game. For example, stage 4 (index 3) frees
        // prisoners and ends the game with no end point.
        for (int index = 0; index < 7; index++)
        {
            GamePlayManager gpm = Stage(index + 1);
            Run("GamePlayManager.KillCounter");
            Assert.False(gpm.levels[index].levelEndPoint.activeInHierarchy);
            Run("GamePlayManager.KillCounter", "wait 3.1");
            Assert.Equal(index == 1 || index == 2, gpm.levels[index].levelEndPoint.activeInHierarchy);
            Assert.Equal(index >= 2 && index <= 4, Find("FreedText") != null);
            Assert.Equal(index >= 2 && index != 5, GameManager.Instance.isGameover);
        }
    }

    [Fact]
    public void ReachingTheEndPointCompletesTheStageAsLionOrAsRobot()
    {
        GamePlayManager gpm = Stage(2);
        Run("GamePlayManager.KillCounter", "GamePlayManager.KillCounter", "move lion 200 0 40", "wait 0.1");
        // Reaching the end point hides it and brings out LionGun and smoke, and the complete
        // dialog follows within 3.5 seconds.
        Assert.False(gpm.levels[1].levelEndPoint.activeSelf);
        Assert.NotNull(Find("LionGun"));
        Assert.NotNull(Find("Smoke"));
        Program.Wait(3.5f);
        Assert.NotNull(Find("LevelCompleteDialog"));

        Stage(2);
        // As the robot, reaching the same point completes the stage too.
        Run("GamePlayManager.KillCounter", "GamePlayManager.KillCounter", "GamePlayManager.TransfomFun", "move Robot 200 0 40", "wait 3.6");
        Assert.NotNull(Find("LevelCompleteDialog"));
    }
}
