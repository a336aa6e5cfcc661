/*
 * Exercises HUD helpers, animator sounds, analytics bucketing and pool recycling. Each test loads
 * a stage or scene, runs console-style commands through Run, and reads the results back from scene
 * objects, PlayerPrefs and the text Log. Timed behaviour is pinned by advancing simulated time to
 * just short of a threshold and then just past it.
 */
using HWRWeaponSystem;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MiscTests : GameTest
{
    [Fact]
    public void TheHudHelpersShowSetPlayStoreAndHideAndTheCamerasFollow()
    {
        GamePlayManager gpm = Stage(2);
        Run("GamePlayManager.ShowDialog Hello", "GamePlayManager.PlayAudioClip 1", "GamePlayManager.LoadLevel 5", "GamePlayManager.SHowHideHUD false");
        Assert.Equal("Hello", Find("ObjectiveText").GetComponent<Text>().text);
        Assert.Contains("AudioSource GamePlayManager plays Victory", Log);
        Assert.Equal(5, PlayerPrefs.GetInt("LevelIndex"));
        Assert.False(Get<WeaponLauncher>("MissileLauncher").ShowHUD);
        Run("click StartOkButton");
        Assert.Null(Find("StartImage"));
        gpm.SetCamera(new Vector3(1, 2, 3), new Vector3(0, 90, 0));
        Assert.Equal(new Vector3(1, 2, 3), Find("CameraPivot").transform.localPosition);

        Run("GamePlayManager.KillCounter", "GamePlayManager.KillCounter", "move lion 250 0 40", "wait 3");
        Vector3 camera = gpm.multiPurposeCamera.transform.position;
        // With the lion moved to x 250, z 40, the camera should sit at x 250, z 30, ten units
        // behind on z.
        Assert.Equal(250, camera.x, 1);
        Assert.Equal(30, camera.z, 1);
        Assert.Equal(-1, Find("Pointer").transform.forward.x, 3);
    }

    [Fact]
    public void AnimatorStatesPickARandomNumberAndPlayTheirTimedSound()
    {
        Stage(2);
        Assert.InRange((int)Get<Animator>("Dino").parameters["AttackIndex"], 0, 2);
        // The parrot call is due near fifteen seconds: it is absent at 14.9 and logged by 15.1.
        Run("wait 14.9");
        Assert.DoesNotContain("plays once ParrotCall", Log);
        Run("wait 0.2");
        Assert.Contains("AudioSource Parrot plays once ParrotCall", Log);
        Assert.Equal(false, Get<Animator>("Parrot").parameters["Call"]);
    }

    [Fact]
    public void AnalyticsReportsBucketTheirTimes()
    {
        // Expected buckets: 47 goes to 50, 14 goes to 10, and the robot time 29.9 goes to 20.
        Run("LanletraAnalyticsManager.reportLevelComplete 3 47", "LanletraAnalyticsManager.reportLevelFail 2 14", "LanletraAnalyticsManager.reportTimeAsRobot 29.9");
        Assert.Contains("GameAnalytics progression Complete 3 50", Log);
        Assert.Contains("GameAnalytics progression Fail 2 10", Log);
        Assert.Contains("GameAnalytics design Time As Robot 20", Log);
    }

    [Fact]
    public void RoundOffSendsHalvesToTheEvenMultiple()
    {
        // Halves go to the even multiple: 25 is 2.5 tens, so 20; 35 is 3.5 tens, so 40. With a
        // step of 20, 10 gives 0 and 30 gives 40.
        Assert.Equal(20, LanletraAnalyticsManager.RoundOff(25));
        Assert.Equal(40, LanletraAnalyticsManager.RoundOff(35));
        Assert.Equal(0, LanletraAnalyticsManager.RoundOff(10, 20));
        Assert.Equal(40, LanletraAnalyticsManager.RoundOff(30, 20));
    }

    [Fact]
    public void PoolsAreCreatedAndDestroyedEveryTwoSecondsAndSpawnedObjectsAreTold()
    {
        Program.Load("PoolExamples");
        Run("wait 0.02");
        Assert.Equal(1, Count("OnCreatedDelegateExample RunMe ran for pool Shapes"));
        SpawnPool pool = PoolManager.Pools["Shapes"];
        pool.Spawn(pool.transform.GetChild(0).gameObject, Vector3.zero, Quaternion.identity);
        Assert.Contains("OnSpawnedExample | OnSpawned running for 'Cube' in pool 'Shapes'.", Log);
        Run("wait 2.04");
        Assert.Equal(2, Count("OnCreatedDelegateExample RunMe ran for pool Shapes"));
        // Compared with == because the reference is still held; a destroyed pool is expected to
        // equal null.
        Assert.True(pool == null);
        SpawnPool second = PoolManager.Pools["Shapes"];
        Run("wait 2.1");
        Assert.True(second == null);
        Assert.Equal(3, Count("OnCreatedDelegateExample RunMe ran for pool Shapes"));
    }
}
