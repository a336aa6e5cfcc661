/*
 * Builds the gameplay scene in code and ties its managers, the two player characters, enemies,
 * cameras, HUD, seven stages and the cut scene into one GamePlayManager. GamePlay makes the shared
 * objects first and then calls BuildHud, BuildStages and BuildCutScene in that order. BuildHud
 * creates gpm.levelItems, which BuildStages then reads and fills, and BuildCutScene adds a Camera
 * to the multi-purpose camera made in GamePlay. Templates that are copied or fired at run time sit
 * under an inactive Prefabs root, so they never run on their own. Most links are plain field
 * assignments, so the names, tags and child order here are what the gameplay code works with.
 */
using HWRWeaponSystem;
using Invector.CharacterController;
using Invector.EventSystems;
using MalbersAnimations;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static partial class Scenes
{
    /// <summary>
    /// The seven stages lie 200 units apart along x; the cut scene plays far behind them.
    /// </summary>
    static void GamePlay()
    {
        // Prefabs stays inactive, so the explosion, missile, smoke and enemy templates under it
        // neither update nor collide; they serve only as sources for copies.
        GameObject prefabs = Obj("Prefabs", null, false);
        GamePlayManager gpm = Obj("GamePlayManager").AddComponent<GamePlayManager>();
        // The spawner shares the GamePlayManager's object; its enemy and soldier templates and the
        // stage 2 spawn points are set further down.
        AmbientAINPCSpawner spawner = gpm.gameObject.AddComponent<AmbientAINPCSpawner>();
        CutSceneManager cutSceneManager = Obj("CutSceneManager").AddComponent<CutSceneManager>();
        GameManager gm = Obj("GameManager").AddComponent<GameManager>();
        SoundManager soundManager = Obj("SoundManager").AddComponent<SoundManager>();
        // The sound manager and GamePlayManager each get their own AudioSource, so their clips
        // play on separate sources.
        soundManager.audioSource = soundManager.gameObject.AddComponent<AudioSource>();
        gpm.audioSource = gpm.gameObject.AddComponent<AudioSource>();
        // Index 0 is the click clip and index 1 the victory clip.
        gpm.clips = new[] { Asset<AudioClip>("Click"), Asset<AudioClip>("Victory") };
        gpm.sounds = Asset<SoundClipsScriptable>("Sounds");
        gpm.sounds.lionRoar = Asset<AudioClip>("LionRoar");
        gpm.terrain = Obj("Terrain").AddComponent<Terrain>();
        gpm.terrainMaterial = Asset<Material>("TerrainMaterial");

        GameObject explosion = Obj("Explosion", prefabs);
        // Every explosion made from this template carries a 10-point damage value for the player.
        explosion.AddComponent<ExplosionPhysicsForce>().playerDamage = new vDamage { damageValue = 10 };
        explosion.AddComponent<ParticleSystemMultiplier>();
        explosion.AddComponent<ParticleSystem>();
        GameObject missile = Obj("Missile", prefabs);
        // The missile spawns this explosion template; its 0.5-radius trigger collider reports
        // overlaps without pushing other bodies.
        missile.AddComponent<MessileScript>().explossionPrefab = explosion;
        missile.AddComponent<Rigidbody>();
        Col(missile, 0.5f, true);
        GameObject smoke = Obj("Smoke", prefabs);
        smoke.AddComponent<ParticleSystem>();

        // The lion: child 0 is the pointer to the end point.
        GameObject lion = Obj("lion", null, true, "Player");
        // Pointer is made before any other child, so it is child 0, and it starts inactive.
        Obj("Pointer", lion, false).AddComponent<LookAtScript>();
        // Kinematic, so physics never moves the lion, while its solid radius-1 collider still
        // blocks and can be hit.
        lion.AddComponent<Rigidbody>().isKinematic = true;
        Col(lion, 1);
        // Animal is added before CharacterControllerScript, whose Awake looks up the Animal on the
        // same object and sets its life to maxHealth; the script's health then reads that life.
        lion.AddComponent<Animal>();
        lion.AddComponent<CharacterControllerScript>();
        LionAttackScript attack = lion.AddComponent<LionAttackScript>();
        attack.lionAttackCollider = new GameObject[2];
        // The two attack colliders sit at x = i - 0.5: i = 0 gives world point (-0.5, 0, 1) and i
        // = 1 gives (0.5, 0, 1), one on each side of the lion's front; both start inactive with
        // solid 0.5 colliders.
        for (int i = 0; i < 2; i++)
        {
            attack.lionAttackCollider[i] = At(Obj("AttackCollider", lion, false), i - 0.5f, 0, 1);
            Col(attack.lionAttackCollider[i], 0.5f);
        }
        // The gun object starts inactive under the lion; its MeshRenderer is added further down.
        attack.lionGun = Obj("LionGun", lion, false);
        ShootScript shoot = lion.AddComponent<ShootScript>();
        shoot.weapon = Obj("Weapons", lion).AddComponent<WeaponController>();
        shoot.weapon.WeaponLists = new GameObject[3];
        // WeaponLists follows this array's order: 0 is the missile launcher, 1 the left gun and 2
        // the right gun, each with its HUD shown.
        string[] launchers = { "MissileLauncher", "LeftGun", "RightGun" };
        for (int i = 0; i < 3; i++)
        {
            shoot.weapon.WeaponLists[i] = Obj(launchers[i], shoot.weapon.gameObject);
            shoot.weapon.WeaponLists[i].AddComponent<WeaponLauncher>().ShowHUD = true;
        }
        // Sprite 0 is the missile and sprite 1 the gun.
        shoot.gunSprites = new[] { Asset<Sprite>("MissileSprite"), Asset<Sprite>("GunSprite") };
        gpm.lion = lion;
        gpm.lionSkinnedMeshRenderer = lion.AddComponent<SkinnedMeshRenderer>();
        // Slot 0 holds the body material and slot 1 the gun material; each MaterialsHolder below
        // keeps the same two-slot order.
        gpm.lionSkinnedMeshRenderer.sharedMaterials = new[] { Asset<Material>("LionBody"), Asset<Material>("LionGun") };
        gpm.gunsMesh = new[] { attack.lionGun.AddComponent<MeshRenderer>() };
        gpm.lionMaterials = new MaterialsHolder[5];
        // There are five skins, each a body and gun material pair, and every material gets a
        // texture named after it: for i = 2 the pair is Body2 with Body2Texture and Gun2 with
        // Gun2Texture.
        for (int i = 0; i < 5; i++)
        {
            gpm.lionMaterials[i] = new MaterialsHolder { lionMaterail = new[] { Asset<Material>("Body" + i), Asset<Material>("Gun" + i) } };
            foreach (Material material in gpm.lionMaterials[i].lionMaterail)
            {
                material.mainTexture = Asset<Texture>(material.name + "Texture");
            }
        }
        gpm.lionSprite = Asset<Sprite>("LionSprite");
        gpm.transformerSprite = Asset<Sprite>("RobotSprite");

        // The robot carries the Player tag like the lion but starts inactive, so at load the lion
        // is the only active Player-tagged object.
        GameObject robot = Obj("Robot", null, false, "Player");
        robot.AddComponent<vThirdPersonController>();
        robot.AddComponent<vShooterManager>();
        WeponHook hook = robot.AddComponent<WeponHook>();
        hook.weponHolder = Obj("WeaponHolder", robot);
        hook.equipPoint = Obj("EquipPoint", robot);
        // The three weapons start inactive under the holder, in the order rifle, shotgun,
        // launcher.
        hook.weapons = new[] { Obj("Rifle", hook.weponHolder, false), Obj("Shotgun", hook.weponHolder, false), Obj("Launcher", hook.weponHolder, false) };
        robot.AddComponent<ThirdPersonTriggerScript>();
        // Kinematic like the lion, with the same solid radius-1 collider.
        robot.AddComponent<Rigidbody>().isKinematic = true;
        Col(robot, 1);
        gpm.transformer = robot;

        // The enemy template lives under the inactive Prefabs root with the Emerald tag and
        // becomes the spawner's only ambient prefab below.
        GameObject enemy = Obj("TigerRobot", prefabs, true, "Emerald");
        Emerald_AI ai = enemy.AddComponent<Emerald_AI>();
        ai.startingHealth = 20;
        // Each enemy targets the lion's transform, not the robot's.
        ai.target = lion.transform;
        // The lambda looks up GamePlayManager.Instance at the moment of death instead of capturing
        // gpm, then counts the kill.
        ai.DeathEvent.AddListener(() => GamePlayManager.Instance.KillCounter());
        Col(enemy, 1);
        spawner.ambientAIPrefabs = new[] { enemy };
        // The soldiers that guard stage 2 fight as the tiger robots do.
        GameObject foji = Object.Instantiate(enemy, prefabs.transform);
        foji.name = "Foji";
        spawner.ambientFojiPrefabs = new[] { foji };

        gpm.vThirdpersonCamera = Obj("ThirdPersonCamera");
        // The third-person camera and its audio listener start disabled; the multi-purpose camera
        // only gets its Camera later, in BuildCutScene.
        gpm.vThirdpersonCamera.AddComponent<Camera>().enabled = false;
        gpm.vThirdpersonCamera.AddComponent<AudioListener>().enabled = false;
        gpm.multiPurposeCamera = Obj("MultiPurposeCamera");
        Obj("CameraPivot", gpm.multiPurposeCamera);
        // SmoothFollow keeps these values in private serialized fields, so Set writes them by
        // reflection: the camera follows the lion with a damping of 2 for both rotation and
        // height.
        SmoothFollow follow = gpm.multiPurposeCamera.AddComponent<SmoothFollow>();
        Set(follow, "target", lion.transform);
        Set(follow, "rotationDamping", 2f);
        Set(follow, "heightDamping", 2f);

        GameObject dino = Obj("Dino");
        // The behaviour is given the AttackIndex parameter and a count of 3.
        dino.AddComponent<Animator>().behaviours.Add(new RandomAnimationStateBehaviour { parameter = "AttackIndex", count = 3 });
        GameObject parrot = Obj("Parrot");
        parrot.AddComponent<AudioSource>();
        // The behaviour gets the ParrotCall clip and the Call parameter name; the AudioSource it
        // can play through is added just above.
        parrot.AddComponent<Animator>().behaviours.Add(new PlaySoundClipSMB { clip = Asset<AudioClip>("ParrotCall"), parameterName = "Call" });

        GameObject canvas = BuildHud(gpm, gm, shoot, hook);
        BuildStages(gpm, spawner, canvas, explosion, smoke);
        BuildCutScene(gpm, cutSceneManager, canvas, missile);
    }

    /// <summary>
    /// Builds the canvas and fills new UIElelments and LevelItems objects on gpm, wiring each
    /// button directly to a GamePlayManager, GameManager or ShootScript method; returns the canvas
    /// for the later builders.
    /// </summary>
    static GameObject BuildHud(GamePlayManager gpm, GameManager gm, ShootScript shoot, WeponHook hook)
    {
        GameObject canvas = Obj("Canvas");
        UIElelments ui = gpm.uiElements = new UIElelments();
        LevelItems items = gpm.levelItems = new LevelItems();
        // The start panel starts inactive; Closes puts a disabling component on the panel itself,
        // so pressing OK hides it.
        ui.startImage = Obj("StartImage", canvas, false);
        Label(ui.startImage, "ObjectiveText", "Kill the Enemies and get the enemy attack plan");
        Btn(ui.startImage, "StartOkButton", Closes(ui.startImage), "OK");

        GameObject controls = Obj("Controls", canvas, false);
        // gamePlayUI groups the controls and the joystick, and both start inactive.
        ui.gamePlayUI = new[] { controls, Obj("Joystick", canvas, false) };
        ui.transformButton = Btn(controls, "TransformButton", gpm.TransfomFun);
        gpm.transformButtonImage = ui.transformButton.AddComponent<Image>();
        ui.shootButton = Btn(controls, "ShootButton", () => gpm.PointerDownShoot(true));
        // The shoot, gun and robot jump buttons start hidden; the gun, robot jump and jump buttons
        // get no click listener here.
        ui.shootButton.SetActive(false);
        ui.gunbutton = Btn(controls, "GunButton", null);
        ui.gunbutton.SetActive(false);
        ui.lionAttackbutton = Btn(controls, "LionAttackButton", gpm.AttackInPut);
        ui.robotJumpButton = Btn(controls, "RobotJumpButton", null);
        ui.robotJumpButton.SetActive(false);
        // Run calls LionSpeedChange(2); in runSprites and jumSprites, sprite 0 is the lion's and
        // sprite 1 the robot's.
        ui.runImage = Btn(controls, "RunButton", () => gpm.LionSpeedChange(2)).AddComponent<Image>();
        ui.runSprites = new[] { Asset<Sprite>("LionRun"), Asset<Sprite>("RobotRun") };
        ui.jumpbuttonImage = Btn(controls, "JumpButton", null).AddComponent<Image>();
        ui.jumSprites = new[] { Asset<Sprite>("LionJump"), Asset<Sprite>("RobotJump") };
        // The gun change button starts hidden, and ShootScript receives its Image as
        // gunChangeImage.
        items.lionGunChange = Btn(controls, "GunChangeButton", shoot.SwitchWeapon);
        items.lionGunChange.SetActive(false);
        shoot.gunChangeImage = items.lionGunChange.AddComponent<Image>();
        // Pause sits directly on the canvas and stays active, outside the inactive controls group.
        Btn(canvas, "PauseButton", gm.PauseButton);

        GameObject minimapRoot = Obj("MiniMapRoot", canvas);
        minimapRoot.AddComponent<bl_MiniMap>();
        ui.minimap = Obj("MiniMap", minimapRoot);
        // The minimap object stays active, but its CanvasGroup alpha of 0 makes it invisible.
        ui.minimap.AddComponent<CanvasGroup>().alpha = 0;
        ui.healthbar = Obj("HealthBar", canvas).AddComponent<Image>();
        Label(ui.healthbar.gameObject, "HealthLabel", "Health");
        // The robot's health slider lives on the canvas, is handed to the weapon hook and starts
        // at 100.
        hook.healthSlider = Bar(canvas, "RobotHealth", 100);
        items.missileLeftText = Label(canvas, "MissileLeftText", "Missiles Left");
        items.missileLeftText.gameObject.SetActive(false);
        // The danger meter starts at 0, and dangerImage is the slider's own object, so activating
        // one activates the other.
        items.dangerSlider = Bar(canvas, "DangerMeter", 0);
        items.dangerImage = items.dangerSlider.gameObject;

        // Every dialog starts inactive, with its title as child 0 and the buttons after it in the
        // order listed; Home and Retry reuse the same handlers across dialogs, and DoRevive is on
        // both the game-over dialog and the revive panel.
        gm.pauseDialog = Dialog(canvas, "PauseDialog", "Pause", ("PauseHomeButton", "Home", gm.HomeButton), ("PauseRetryButton", "Retry", gm.Restart), ("ResumeButton", "Resume", gm.Resume));
        gm.gameOverDialog = Dialog(canvas, "GameOverDialog", "Mission Failed", ("GameOverHomeButton", "Home", gm.HomeButton), ("GameOverRetryButton", "Retry", gm.Restart), ("GameOverReviveButton", "Revive", gm.DoRevive));
        // Both rate buttons pass the same address string to RateUSYesClick.
        gm.levelCompleteDialog = Dialog(canvas, "LevelCompleteDialog", "Mission Complete", ("CompleteHomeButton", "Home", gm.HomeButton), ("CompleteRetryButton", "Retry", gm.Restart), ("NextButton", "Next", gm.Next), ("RateUsButton", "Rate Us", () => gm.RateUSYesClick("market://details?id=com.example.sample.game")));
        gm.rateUsDialog = Dialog(canvas, "RateUsDialog", "Rate us", ("RateYesButton", "Yes", () => gm.RateUSYesClick("market://details?id=com.example.sample.game")), ("RateNoButton", "Later", gm.RateUSNoButton));
        gm.revivePanel = Dialog(canvas, "RevivePanel", "Revive?", ("ReviveButton", "Revive", gm.DoRevive), ("NoReviveButton", "No", gm.DontRevive));
        // The loading panel starts inactive and holds a bar at 0.
        gm.loading = Obj("Loading", canvas, false);
        Bar(gm.loading, "LoadingBar", 0);
        return canvas;
    }

    /// <summary>
    /// Builds seven inactive stage roots with one LevelInfo each, placed 200 units apart along x,
    /// and adds extras to stage 1, stage 2, stage 3, stages 3 to 5 and stage 6.
    /// </summary>
    static void BuildStages(GamePlayManager gpm, AmbientAINPCSpawner spawner, GameObject canvas, GameObject explosion, GameObject smoke)
    {
        LevelItems items = gpm.levelItems;
        items.explosionPrefab = explosion;
        items.smokeParticles = smoke;
        gpm.levels = new LevelInfo[7];
        for (int i = 0; i < 7; i++)
        {
            // Each stage's points are offset from x = 200 * i; for i = 3, x = 600, so the start is
            // (600, 0, 0), the spawn points are (620, 0, 10) and (580, 0, 10), and the end is
            // (600, 0, 40).
            float x = 200 * i;
            GameObject stage = Obj("Stage" + (i + 1), null, false);
            // Every stage needs 2 kills and is named Stage1 to Stage7, one more than its index.
            LevelInfo level = gpm.levels[i] = new LevelInfo { levelName = stage.name, level = stage, levelKills = 2 };
            level.playerStartPoint = At(Obj("StartPoint", stage), x, 0, 0).transform;
            // Each stage camera starts inactive inside its stage.
            level.levelCamera = Obj("StageCamera", stage, false);
            level.levelCamera.AddComponent<Camera>();
            level.spawnPoints = new[] { At(Obj("SpawnPoint", stage), x + 20, 0, 10).transform, At(Obj("SpawnPoint", stage), x - 20, 0, 10).transform };
            GameObject endParent = stage;
            // In stage 1 the end point goes under an inactive Parking object, and the level items
            // also get the gate's Animator.
            if (i == 0)
            {
                items.level1Parking = endParent = Obj("Parking", stage, false);
                items.level1GateAnimator = Obj("Gate", stage).AddComponent<Animator>();
            }
            // Only stage 1's end point is created active, though its Parking parent is inactive;
            // every end point gets a radius-2 trigger tagged Finish.
            level.levelEndPoint = At(Obj("EndPoint", endParent, i == 0, "Finish"), x, 0, 40);
            Col(level.levelEndPoint, 2, true);
            if (i == 1)
            {
                // The spawner gets the same array instance as stage 2's LevelInfo, not a copy, so
                // both refer to the same two points.
                spawner.fojiSpawnPoint = level.spawnPoints;
            }
            if (i == 2)
            {
                // In stage 3 (x = 400) a radius-8 area trigger and a radius-0.5 mine trigger share
                // the point (400, 0, 25) and are told apart by their tags.
                GameObject area = At(Obj("MineFieldArea", stage, true, "MineFieldArea"), x, 0, 25);
                Col(area, 8, true);
                Col(At(Obj("Mine", area, true, "MineField"), x, 0, 25), 0.5f, true);
            }
            if (i >= 2 && i <= 4)
            {
                // The sixth child is shown once the prisoners are freed.
                GameObject group = Obj("Prisoners", stage);
                // SafeZone is a child of the stage, not of Prisoners, so the group holds only the
                // five prisoners and FreedText.
                Transform safeZone = At(Obj("SafeZone", stage), x, 0, 60).transform;
                // The prisoners stand at x + k along z = 30, so in stage 3 they run from (400, 0,
                // 30) to (404, 0, 30); each has the SafeZone, 30 units further along z, as its
                // destination.
                for (int k = 0; k < 5; k++)
                {
                    GameObject prisoner = At(Obj("Prisoner" + k, group), x + k, 0, 30);
                    prisoner.AddComponent<NavMeshAgent>();
                    prisoner.AddComponent<Animator>();
                    prisoner.AddComponent<Prisoners>().destination = safeZone;
                }
                Obj("FreedText", group, false);
            }
            if (i == 5)
            {
                // Stage 6 sits at x = 1000: the inactive wreck is the group's child 0, and the
                // helicopter at (1000, 30, 50) gets inactive smoke, the shared explosion template
                // and a HeliHealth slider of 200 on the canvas.
                GameObject heliGroup = Obj("HeliGroup", stage);
                Obj("HeliWreck", heliGroup, false);
                HeliCopterLevelScript heli = At(Obj("Helicopter", heliGroup), x, 30, 50).AddComponent<HeliCopterLevelScript>();
                heli.part = Obj("HeliSmoke", heli.gameObject, false).AddComponent<ParticleSystem>();
                heli.explosionPrefab = explosion;
                heli.heliHealthSlider = Bar(canvas, "HeliHealth", 200);
            }
        }
    }

    /// <summary>
    /// Builds the cut scene root, the fader, the bomb target, the plane and two turrets, and stores
    /// them in a new CutSceneItems on the cut scene manager.
    /// </summary>
    static void BuildCutScene(GamePlayManager gpm, CutSceneManager cutSceneManager, GameObject canvas, GameObject missile)
    {
        CutSceneItems items = cutSceneManager.items = new CutSceneItems();
        items.cutScene = Obj("CutScene");
        items.fader = Obj("Fader", canvas, false);
        items.fader.AddComponent<Image>();
        items.indicatormaterial = Asset<Material>("DangerRing");
        // The bomb target is an inactive root tagged BombTarget with a radius-1 trigger; both
        // turrets use it as playerHitTargets.
        GameObject bombTarget = Obj("BombTarget", null, false, "BombTarget");
        Col(bombTarget, 1, true);

        // The plane flies across in front of the cut-scene turret; the missile's trigger meets the
        // collider under the plane's "Plane" body.
        GameObject plane = At(Obj("Plane", items.cutScene), -60, 20, -400);
        // A 90-degree turn about y points the plane's forward along +x, so CameraMover at speed 20
        // carries it from x = -60 to x = 0 in 3 seconds.
        plane.transform.rotation = Quaternion.Euler(0, 90, 0);
        plane.AddComponent<CameraMover>();
        // Kinematic, so only CameraMover's transform steps move the plane; its solid radius-3
        // collider sits two levels down.
        plane.AddComponent<Rigidbody>().isKinematic = true;
        GameObject body = Obj("PlaneBody", plane, true, "Plane");
        Col(Obj("PlaneCollider", body), 3);
        // The wreck starts inactive, beside the body.
        Obj("PlaneWreck", plane, false);

        // Index 0 is the cut-scene turret at z = -500, aimed at the plane; index 1 is the inactive
        // gameplay turret at z = -60, aimed at the bomb target. Both fire the missile template.
        GameObject[] turrets = { At(Obj("CutSceneTurret", items.cutScene), 0, 0, -500), At(Obj("GameplayTurret", null, false), 0, 0, -60) };
        foreach (GameObject turret in turrets)
        {
            TurretScript script = turret.AddComponent<TurretScript>();
            script.head = Obj("Head", turret).transform;
            script.target = turret == turrets[0] ? plane.transform : bombTarget.transform;
            script.missilePrefab = missile;
            script.playerHitTargets = bombTarget.transform;
        }
        items.turret = turrets;
        // Camera 0 belongs to the cut scene; camera 1 is added to the multi-purpose camera, which
        // had no Camera before this.
        items.cutSceneCamera = new[] { Obj("CutSceneCamera", items.cutScene).AddComponent<Camera>(), gpm.multiPurposeCamera.AddComponent<Camera>() };
    }
}
