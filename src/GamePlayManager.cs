/*
 * Runs one gameplay scene. Awake works out a zero-based level index from PlayerPrefs and copies
 * the selected character's textures onto the lion and its guns. Start then calls ChooseLevel,
 * which sends control to one LevelN method; that method places the lion, activates the level's
 * objects and spawns NPCs through AmbientAINPCSpawner. Other scripts reach this class through the
 * static Instance to count kills, show dialogs and toggle the HUD. During play the player swaps
 * between the lion and the transformer robot, and Update keeps the health bar tied to whichever
 * body is active.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using HWRWeaponSystem;
using UnityEngine.Advertisements;
using MalbersAnimations;
public class GamePlayManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance; Awake assigns it, so the most recently woken manager is the one
    /// other scripts reach.
    /// </summary>
    static GamePlayManager instance;
    public GameObject lion;
    public SkinnedMeshRenderer lionSkinnedMeshRenderer;
    public MeshRenderer[] gunsMesh;
    public GameObject transformer;
    public GameObject vThirdpersonCamera;
    public GameObject multiPurposeCamera;
    public SoundClipsScriptable sounds;
    public Terrain terrain;
    public Material terrainMaterial;
    public Image transformButtonImage;
    public Vector3 topDowncameraPosition;
    public Vector3 tpsCameraPosition;
    public Vector3 topDowncameraRotaionAngel;
    public Vector3 tpscameraRotationAngel;
    public LevelInfo[] levels;
    public LevelItems levelItems;
    public MaterialsHolder[] lionMaterials;
    public Sprite lionSprite;
    public Sprite transformerSprite;
    public UIElelments uiElements;
    public AudioSource audioSource;
    public AudioClip[] clips;

    public static GamePlayManager Instance { get { return instance; } set { instance = value; } } 
   
    AmbientAINPCSpawner spawner;
    /// <summary>
    /// Only the HUD of the first weapon in the lion's ShootScript weapon list is switched.
    /// </summary>
    public void SHowHideHUD(bool value)
    {
        lion.GetComponent<ShootScript>().weapon.WeaponLists[0].GetComponent<WeaponLauncher>().ShowHUD = value;
    }
    [HideInInspector]
    public bool isLion = true;
    [HideInInspector]
    public int levelIndex;
    /// <summary>
    /// Raised by KillCounter and compared with levels[levelIndex].levelKills to decide when a
    /// level's goal is reached.
    /// </summary>
    public int levelKills;
    /// <summary>
    /// When set, Awake ignores the saved progress and uses levelnumber instead.
    /// </summary>
    public bool canTest;
    public int levelnumber;
    Animal animal;
    private void Awake()
    {
        // Instance is assigned before anything else so that scripts calling it from their own
        // Start find this manager.
        Instance = this;
        isLion = true;
        Time.timeScale = 1f;
        _CCS = lion.GetComponent<CharacterControllerScript>();
        animal = lion.GetComponent<Animal>();
        _TPS = transformer.GetComponent<vThirdPersonController>();
        spawner = GetComponent<AmbientAINPCSpawner>();
        // The lion's maximum health is cached once here; Update divides current health by it.
        maxLife = _CCS.maxHealth;
        // Each material slot gets the texture from the same slot of the selected character's set,
        // so that set needs at least as many entries as the renderer has materials.
        Material[] lionMats = lionSkinnedMeshRenderer.materials;
        for (int i = 0; i < lionMats.Length; i++)
        {
            lionMats[i].mainTexture = lionMaterials[MainMenu.selectedCharacterIndex].lionMaterail[i].mainTexture;

        }
        for (int i = 0; i < gunsMesh.Length; i++)
        {
            // Every gun mesh uses material slot 1 of the selected character's set.
            gunsMesh[i].material = lionMaterials[MainMenu.selectedCharacterIndex].lionMaterail[1];
        }
        // An unset pref reads as 0, so it is normalised to 1, meaning the first level.
        if (PlayerPrefs.GetInt("LevelIndex") == 0)
        {
            PlayerPrefs.SetInt("LevelIndex", 1);
        }
        // A first-ever play picks index 0, the opening level. Otherwise the pref is reduced by
        // one; for example, a pref of 3 gives index 2 and runs Level3.
        if (PlayerPrefs.GetInt("LevelIndex") == 1 && PlayerPrefs.GetInt("LevelPlayed") == 0)
        {
            levelIndex = 0;
            
        }
        else
        {
            levelIndex = PlayerPrefs.GetInt("LevelIndex") - 1;
        }
        // Past the seventh level, Random.Range(3, 6) with integers picks 3, 4 or 5. For example, a
        // pref of 9 gives index 8, which is replaced by one of those three.
        if (levelIndex > 6)
        {
            levelIndex = Random.Range(3, 6);
        }
        Debug.Log("Level index" + levelIndex);
        
        // The test override also writes the one-based value back, so later progress continues from
        // the chosen level.
        if (canTest)
        {
            levelIndex = levelnumber;
            PlayerPrefs.SetInt("LevelIndex", (levelIndex + 1));
        }
        for (int i = 0; i < levels.Length; i++)
        {
            Debug.Log("objectiveText ---------------" + levels[i].objectiveText);
        }
        // The objective texts are overwritten on every Awake, replacing any inspector values;
        // levels must hold at least seven entries.
        levels[0].objectiveText = "靠发射导弹生存";
        levels[1].objectiveText = "摧毁所有的老虎机器人，找到公文包";
        levels[2].objectiveText = "通过摧毁老虎机器人来拯救机器人村庄";
        levels[3].objectiveText = "把所有人质从老虎机器人手中解救出来";
        levels[4].objectiveText = "从老虎机器人手中拯救丛林";
        levels[5].objectiveText = "摧毁敌人的直升机，注意老虎机器人在保护它";
        levels[6].objectiveText = "消灭所有老虎机器人";
    }
    public void PlayAudioClip(int index)
    {
        // The current sound is stopped first so that the new clip always starts from its
        // beginning.
        audioSource.Stop();
        audioSource.clip = clips[index];
        audioSource.Play();

    }
    /// <summary>
    /// Called once per enemy kill. Once the level's kill target is reached, it reveals the exit or
    /// finishes the level, depending on levelIndex.
    /// </summary>
    public  void KillCounter()
    {
        
        levelKills++;
        // On level index 1, reaching the target shows the end point and the minimap, and turns on
        // the lion's first child as a pointer aimed at it.
        if(levelKills >= levels[levelIndex].levelKills && levelIndex==1)
        {
           levels[levelIndex].levelEndPoint.SetActive(true);
            uiElements.minimap.GetComponent<CanvasGroup>().alpha = 1;
            lion.transform.GetChild(0).gameObject.SetActive(true);
            lion.transform.GetChild(0).GetComponent<LookAtScript>().target = levels[levelIndex].levelEndPoint.transform;
        }
        else if (levelKills >= levels[levelIndex].levelKills && levelIndex == 2)
        {
            lion.transform.GetChild(0).GetComponent<LookAtScript>().target = levels[levelIndex].levelEndPoint.transform;
            levels[levelIndex].levelEndPoint.SetActive(true);
        }
        // Indices 2, 3, 4 and 6 complete on kills, each after 3 seconds, and index 2 both reveals
        // its end point above and completes here. Indices 0, 1 and 5 never complete through this
        // method.
        if (levelKills >= levels[levelIndex].levelKills)
        {
            if (levelIndex == 3 || levelIndex == 4 || levelIndex == 6 || levelIndex == 2)
            {
                if (levelIndex == 6)
                {
                    StartCoroutine(levelCompleteCoroutine(3f));
                }
                else
                {
                    // Assumes the level contains at least one Prisoners component. The sixth child
                    // of the first prisoner's parent is activated, and every prisoner is allowed
                    // to run.
                    Prisoners[] prisoners = levels[levelIndex].level.GetComponentsInChildren<Prisoners>();
                    prisoners[0].transform.parent.GetChild(5).gameObject.SetActive(true);
                    foreach (Prisoners p in prisoners)
                    {
                        p.canRun = true;
                    }
                    StartCoroutine(levelCompleteCoroutine(3));
                }
               
            }
        }
    }
    void Start()
    {
        // The level is chosen here, after Awake has settled levelIndex. The rest of Start only
        // logs the texts found under each level camera and under every active GameObject.
        ChooseLevel();
        Debug.Log("game play Start-----------");
        for (int i = 0; i < levels.Length; i++)
        {
            Debug.Log("this.levels-----------" + i);
            foreach (Text text in levels[i].levelCamera.GetComponentsInChildren<Text>(true))
            {
                Debug.Log("this.levels texts-----------" + text.text);
            }
        }
        Debug.Log("game play GameObject-----------");
        GameObject[] gos = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
        foreach (GameObject g in gos)
        {
            Debug.Log("gameObject name ------------" + g.gameObject.name);
            Text[] texts = g.GetComponentsInChildren<Text>(true);
            for (int i=0; i < texts.Length; i++)
            {
                Debug.Log("text -------------" + texts[i].text);
            }
        }
    }
    void ChooseLevel()
    {
        // Any index outside 0..6 matches no case, so no level is set up.
        switch (levelIndex)
        {
            case 0:
                this.Level1();
                break;
            case 1:
                this.Level2();
                break;
            case 2:
                this.Level3();
                break;
            case 3:
                this.Level4();
                break;
            case 4:
                this.Level5();
                break;
            case 5:
                this.Level6();
                break;
            case 6:
                this.Level7();
                break;
        }
    }
    /// <summary>
    /// Moves the lion to the current level's start point before activating it, so it never appears
    /// at its old position.
    /// </summary>
    public void EnablePlayer()
    {
        this.lion.transform.position = levels[levelIndex].playerStartPoint.position;
        this.lion.transform.rotation = levels[levelIndex].playerStartPoint.rotation;
        this.lion.SetActive(true);
        uiElements.startImage.SetActive(true);
    }
    /// <summary>
    /// Only acts during the opening level. It hides the cutscene, saves progress as level 2, and
    /// runs ChooseLevel again, which now calls Level2.
    /// </summary>
    public void InitGameAfterCutScene()
    {
        if(levelIndex == 0)
        {
            CutSceneManager.Instance.items.cutScene.SetActive(false);
            PlayerPrefs.SetInt("LevelIndex", 2);
            levelIndex = 1;
            
            this.EnableUIElements(true);

            this.ChooseLevel();
        }
      
    }
    /// <summary>
    /// Only stores the one-based level in PlayerPrefs; the stored value takes effect the next time
    /// Awake reads it.
    /// </summary>
    public void LoadLevel(int Levelnumber)
    {
        PlayerPrefs.SetInt("LevelIndex", Levelnumber);
    }
    /// <summary>
    /// The opening level leaves the gameplay UI off; InitGameAfterCutScene enables it once the
    /// cutscene ends.
    /// </summary>
    void Level1()
    {
        lion.SetActive(true);
        terrain.materialType = Terrain.MaterialType.Custom;
        uiElements.minimap.transform.parent.GetComponentInChildren<bl_MiniMap>().m_Target = lion;
        terrain.materialTemplate = terrainMaterial;
        levels[levelIndex].level.SetActive(true);
    }
    /// <summary>
    /// Shared setup for every level after the first: it places the lion, shows the gameplay UI and
    /// minimap, and activates the level root.
    /// </summary>
    void SpawnLion()
    {
        lion.SetActive(true);
        lion.transform.position = levels[levelIndex].playerStartPoint.position;
        lion.transform.rotation = levels[levelIndex].playerStartPoint.rotation;
        this.EnableUIElements(true);
        uiElements.minimap.transform.parent.GetComponentInChildren<bl_MiniMap>().m_Target = lion;
        levels[levelIndex].level.SetActive(true);
        uiElements.minimap.GetComponent<CanvasGroup>().alpha = 1;
        // Every level except index 1 shows its objective text on start.
        if(levelIndex != 1)
        {
            this.ShowLevelText();
        }
       
    }
    void Level2()
    {
        spawner.SpawnFoji();
        this.SpawnLion();
        uiElements.shootButton.SetActive(true);
        levelItems.level1GateAnimator.SetBool("isReached", true);
        levelItems.lionGunChange.SetActive(true);
    }
    void Level3()
    {
        SpawnLion();
        this.lion.GetComponent<LionAttackScript>().lionGun.SetActive(true);
        spawner.SpawnKidnapper();
        uiElements.shootButton.SetActive(true);
        levelItems.lionGunChange.SetActive(true);
    }  
    void Level4()
    {
        SpawnLion();
        this.lion.GetComponent<LionAttackScript>().lionGun.SetActive(true);
        levelItems.lionGunChange.SetActive(true);
        uiElements.shootButton.SetActive(true);
        uiElements.shootButton.SetActive(false);
        uiElements.shootButton.SetActive(true);
        spawner.SpawnKidnapper();
    }
    /// <summary>
    /// Also used for Level6 and Level7. It turns on the level's intro camera, and DisableCamera
    /// switches that camera off again after 3 seconds.
    /// </summary>
    void Level5()
    {
        SpawnLion();
        levels[levelIndex].levelCamera.SetActive(true);
        this.lion.GetComponent<LionAttackScript>().lionGun.SetActive(true);
        levelItems.lionGunChange.SetActive(true);
        uiElements.shootButton.SetActive(true);
        uiElements.shootButton.SetActive(false);
        uiElements.shootButton.SetActive(true);
        levels[levelIndex].levelCamera.SetActive(true);
        spawner.SpawnKidnapper();
        StartCoroutine(DisableCamera());
    }
    void Level6()
    {
        Level5();
    }
    void Level7()
    {
        Level5();
    }
    IEnumerator DisableCamera()
    {
        yield return new WaitForSeconds(3);
        // levelIndex is read when the wait ends, not when the coroutine starts.
        levels[levelIndex].levelCamera.SetActive(false);
    }
    void ShowLevelText()
    {
        uiElements.startImage.SetActive(true);
        uiElements.startImage.GetComponentInChildren<Text>().text = levels[levelIndex].objectiveText;
    }
    public void EnableUIElements(bool value)
    {
        foreach (GameObject ui in uiElements.gamePlayUI)
        {
            ui.SetActive(value);
        }
    }
    /// <summary>
    /// Only the first child of multiPurposeCamera is moved, using local coordinates.
    /// </summary>
    public void SetCamera(Vector3 positionVector, Vector3 rotationVector)
    {
        multiPurposeCamera.transform.GetChild(0).localPosition = positionVector;
        multiPurposeCamera.transform.GetChild(0).localEulerAngles = rotationVector;
    }
    public void OnLevelComplete()
    {
        StartCoroutine(levelCompleteCoroutine(1));
    }
    /// <summary>
    /// Every level completion in this class passes through this delay before
    /// GameManager.Instance.LevelComplete is called.
    /// </summary>
    IEnumerator levelCompleteCoroutine(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        GameManager.Instance.LevelComplete();
    }
    /// <summary>
    /// Swaps the active body: the lion and the transformer are never active together. The
    /// multipurpose camera follows the lion, while the third-person camera and its audio listener
    /// follow the robot.
    /// </summary>
    public void TransfomFun()
    {
        isLion = !isLion;
        Debug.Log(isLion);
        lion.SetActive(isLion);
        transformer.SetActive(!isLion);
        multiPurposeCamera.SetActive(isLion);
        vThirdpersonCamera.GetComponent<Camera>().enabled = !isLion;
        vThirdpersonCamera.GetComponent<AudioListener>().enabled = !isLion;
        
        if (isLion)
        {
            uiElements.gunbutton.SetActive(false);
            uiElements.lionAttackbutton.SetActive(true);
            uiElements.robotJumpButton.SetActive(false);
            uiElements.runImage.sprite = uiElements.runSprites[0];
            levelItems.lionGunChange.SetActive(true);
            uiElements.gunbutton.SetActive(false);
            uiElements.jumpbuttonImage.sprite = uiElements.jumSprites[0];
            // The lion takes over the robot's pose, so the swap happens in place.
            lion.transform.position = transformer.transform.position;
            lion.transform.rotation = transformer.transform.rotation;
            timeCounter = 0;
            uiElements.minimap.transform.parent.GetComponentInChildren<bl_MiniMap>().m_Target = lion;
            // Every ambient NPC has its targets cleared after the swap.
            foreach (var vAI in this.GetComponent<AmbientAINPCSpawner>().allAmbientNPCAI)
            {
                vAI.GetComponent<Emerald_AI>().ClearTargets();

            }

        }
        else
        {
            // Index 1 of the jump and run sprite arrays is used for the robot, and index 0 for the
            // lion.
            timeCounter = 0;
            uiElements.jumpbuttonImage.sprite = uiElements.jumSprites[1];

            uiElements.lionAttackbutton.SetActive(false);
            uiElements.robotJumpButton.SetActive(true);
            uiElements.runImage.sprite = uiElements.runSprites[1];
            uiElements.gunbutton.SetActive(true);
            transformer.transform.position = lion.transform.position;
            transformer.transform.rotation = lion.transform.rotation;
            uiElements.minimap.transform.parent.GetComponentInChildren<bl_MiniMap>().m_Target = transformer;
            levelItems.lionGunChange.SetActive(false);
            uiElements.gunbutton.SetActive(true);
            foreach (var vAI in this.GetComponent<AmbientAINPCSpawner>().allAmbientNPCAI)
            {
                vAI.GetComponent<Emerald_AI>().ClearTargets();

            }
        }
    }
    public void LionSpeedChange(int groundValue)
    {
        // The value is passed straight to CharacterControllerScript.Run.
        _CCS.Run(groundValue);
    }
    public void PointerDownShoot(bool value)
    {
        // The value parameter is not used, and shooting only happens while the lion is active.
        if (isLion)
        {
            lion.GetComponent<ShootScript>().Shoot();
        }
    }
    public  void AttackInPut()
    {
        if(isLion)
        {
            // Sets the animal's attack flag, enables the attack colliders and plays the roar in
            // one step.
            animal.Attack1 = true;
            animal.GetComponent<LionAttackScript>().EnableColliders();
            SoundManager.Instance.PlayAudio(sounds.lionRoar);
        }
        
    }
    void OnDisable()
    {
    }
    CharacterControllerScript _CCS;
    float maxLife;
    float timeCounter;
    vThirdPersonController _TPS;
    
    // Update is called once per frame
    void Update()
    {
        // The health bar reads from whichever body is active. For example, a lion health of 50
        // with a maxLife of 200 fills it to 0.25.
        if(!isLion)
        {
            uiElements.healthbar.fillAmount = _TPS.currentHealth / _TPS.maxHealth;
        }
        else
        {
            uiElements.healthbar.fillAmount = _CCS.health / maxLife;
        }
        // timeCounter grows every frame and is reset to 0 on each transform.
        timeCounter += Time.deltaTime;
    }
    void ReportAnalytics(float t, string eventname)
    {
    }

    public void ShowDialog(string textToShow)
    {
        uiElements.startImage.SetActive(true);
        // The text goes into the first child of startImage, which must carry a Text component.
        uiElements.startImage.transform.GetChild(0).GetComponent<Text>().text = textToShow;
    }

    void PlayVideo(string video)
    {
        // The name is given without an extension, and ".mp4" is appended here.
        Handheld.PlayFullScreenMovie(video + ".mp4", Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.Fill);
    }
}
