/*
 * Plays the opening cut scene and then hands over to gameplay. ChangeCamera swaps turrets and
 * cameras after timed waits, enables the player and rewrites two known UI strings. FireMissiles
 * marks the lion's position on an indicator material and has the second turret fire. Awake
 * publishes the static Instance for other scripts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CutSceneManager : MonoBehaviour {

    public CutSceneItems items;
    public bool isCutScene;
    public bool isSurvived;
    private static CutSceneManager instance;

    public static CutSceneManager Instance {
        get {
            return instance;
        }
        set {
            instance = value;
        }
    }


    void Awake()
    {
        // Awake reads GamePlayManager.Instance, so that singleton must already be assigned when
        // this runs.
        Instance = this;
        isCutScene = true;
        Debug.Log("------missileLeftText-----" + GamePlayManager.Instance.levelItems.missileLeftText.text);
    }

    public void ChangeCamera(int changeCameraIndex, int toChangeCameraIndex) {
        StartCoroutine(ChangeCameraCorroutine(changeCameraIndex, toChangeCameraIndex));
    }

    /// <summary>
    /// changeCameraIndex is the camera turned off and toChangeCameraIndex the one turned on. The
    /// player gets control 7 seconds after the call.
    /// </summary>
    IEnumerator ChangeCameraCorroutine(int changeCameraIndex, int toChangeCameraIndex) {
        yield return new WaitForSeconds(5.0f);
        items.fader.SetActive(true);
        items.turret[0].SetActive(false);
        items.turret[1].SetActive(true);
        items.cutSceneCamera[changeCameraIndex].gameObject.SetActive(false);
        yield return new WaitForSeconds(2.0f);
        Debug.Log("this.items.cutSceneCamera.Length------------" + items.cutSceneCamera.Length);
        items.cutSceneCamera[toChangeCameraIndex].gameObject.SetActive(true);
        GamePlayManager.Instance.EnablePlayer();
        GamePlayManager.Instance.uiElements.startImage.SetActive(true);
        // FindObjectsOfType returns only active objects, but GetComponentsInChildren(true) also
        // reaches inactive children. A Text can be visited once per active ancestor; later visits
        // no longer match because the text was already replaced.
        foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject)) as GameObject[]) {
            Debug.Log("gameObject name ------------" + go.gameObject.name);
            Text[] texts = go.GetComponentsInChildren<Text>(true);
            for (int i = 0; i < texts.Length; i++) {
                // The mission text is matched by substring, while "OK" must match exactly.
                if (texts[i].text.Contains("Kill the Enemies and get the enemy attack")) {
                    texts[i].text = "击败敌人，得到敌人的攻击计划";
                } else if (texts[i].text == "OK") {
                    texts[i].text = "确定";
                }
            }
        }
    }

    public void FireMissiles() {
        // Centres an 8-unit radius on the lion's current position, read once per call.
        items.indicatormaterial.SetFloat("_Radius", 8.0f);
        items.indicatormaterial.SetVector("_Center", GamePlayManager.Instance.lion.transform.position);
        GamePlayManager.Instance.levelItems.missileLeftText.gameObject.SetActive(true);
        TurretScript turret = items.turret[1].GetComponent<TurretScript>();
        // The coroutine runs on the turret's own component, using the turret that ChangeCamera
        // activates.
        turret.StartCoroutine(turret.FireMissile(6));
    }
}
