/*
 * Aims a turret head at a target every frame and fires timed missile barrages. FireMissile waits
 * waitTime, then launches one missile every three seconds; outside a cut scene each missile is
 * sent to a marker moved onto the lion, and a shared indicator material draws a danger ring there.
 * After a long enough barrage the scene is flagged survived and the next objective is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TurretScript : MonoBehaviour
{
    public Transform head;
    public Transform target;
    GamePlayManager gpManager;
    CutSceneManager ctManager;
    int _ShaderColorHash;
    public float waitTime = 5.0f;
    public GameObject missilePrefab;
    public Transform playerHitTargets;
    bool m_Invincible;
   
    void Start()
    {
        gpManager = GamePlayManager.Instance;
        ctManager = CutSceneManager.Instance;
        // Outside a cut scene nothing fires here; CutSceneManager.FireMissiles starts the barrage.
        if (ctManager.isCutScene)
        {
            StartCoroutine(FireMissile(1));
        }
    }

    void Update()
    {
        head.LookAt(target);
    }

    public IEnumerator FireMissile(int count)
    {
        
        // Outside a cut scene the ring is made visible here, and it is hidden again after the loop
        // by zeroing both values.
        if (!ctManager.isCutScene)
        {
            ctManager.items.indicatormaterial.SetFloat("_Radius", 8);
            ctManager.items.indicatormaterial.SetFloat("_Border", 0.8f);
           

        }
        yield return new WaitForSeconds(waitTime);
        for (int i = 0; i < count; i++)
        {
            target.gameObject.SetActive(true);
            GameObject missileObj = Instantiate(missilePrefab, transform);
            missileObj.GetComponent<MessileScript>().SetTarget(target);
            if (!ctManager.isCutScene)
            {
                // Overrides the target set just above, so cut scene missiles hit target and
                // gameplay missiles hit the lion's current position.
                missileObj.GetComponent<MessileScript>().SetTarget(playerHitTargets);
                ctManager.items.indicatormaterial.SetVector("_Center", gpManager.lion.transform.position);
                playerHitTargets.transform.position = gpManager.lion.transform.position;
                // Shows remaining missiles including this one, e.g. count 6 gives 6 /6 first and 1
                // /6 last.
                gpManager.levelItems.missileLeftText.text = "Missiles Left: " + (count - i) + " /6";
            }
            // Only the last missile of a barrage of three or more sets survival; a count of one or
            // two never does.
            if (i > 1 && i == count - 1)
            {
                ctManager.isSurvived = true;
            }
            // The three-second colour sweep matches the wait below, so each missile gets one full
            // green-to-red cycle.
            StartCoroutine(ChangeCOlorTimer(3f));
            yield return new WaitForSeconds(3f);


        }
        ctManager.items.indicatormaterial.SetFloat("_Border", 0);
        ctManager.items.indicatormaterial.SetFloat("_Radius", 0);
        if (ctManager.isSurvived)
        {
            gpManager.EnableUIElements(false);
            gpManager.levelItems.missileLeftText.gameObject.SetActive(false);
            gpManager.levelItems.level1Parking.SetActive(true);
            gpManager.uiElements.minimap.GetComponent<CanvasGroup>().alpha = 1;
           gpManager.lion.transform.GetChild(0).gameObject.SetActive(true);
            gpManager.lion.transform.GetChild(0).GetComponent<LookAtScript>().target = gpManager.levels[gpManager.levelIndex].levelEndPoint.transform;
            gpManager.ShowDialog("Now Reach at Point Shown in Map to Get Your Ammo");
        }


    }
    protected IEnumerator ChangeCOlorTimer(float timer)
    {
        // The flag is set here and cleared at the end; the loop also stops early if it becomes
        // false.
        m_Invincible = true;
        float timerCount = 0.0f;
        float switchStamp = 1;
        float time = 0;
      
        while (timerCount < timer && m_Invincible)
        {
            timerCount += Time.deltaTime;
            ctManager.items.indicatormaterial.SetColor("_AreaColor",Color.Lerp(Color.green,Color.red,timerCount/timer) );
            time += Time.deltaTime;
            if ( .1f < time)
            {
                time = 0.0f;
                switchStamp = 1.0f - switchStamp;
            }
            yield return null;
        }
        ctManager.items.indicatormaterial.SetColor("_AreaColor", Color.white);
        m_Invincible = false;

    }

}
