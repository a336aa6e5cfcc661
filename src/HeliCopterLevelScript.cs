/*
 * Runs a timed helicopter level. Start shows the timer text and starts a countdown that ends the
 * game when time runs out. Missile hits arrive through TakeDamage, which lowers health and
 * completes the level when health reaches zero.
 */
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeliCopterLevelScript : MonoBehaviour
{
    GamePlayManager gpManager;
    public bool isDestroyed;
    public ParticleSystem part;
    public GameObject explosionPrefab;
    public Slider heliHealthSlider;
    public float levelTime =60;
    public float health = 200;
    private void Start()
    {
        gpManager = GamePlayManager.Instance;
        gpManager.levelItems.missileLeftText.gameObject.SetActive(true);
        
        StartCoroutine(TimeCoRoutine());
    }
    public IEnumerator TimeCoRoutine()
    {
        while (levelTime > 0)
        {
            // The time is decremented before it is displayed, so a 60-second level first shows 59.
            levelTime--;
            gpManager.levelItems.missileLeftText.text = "剩余时间 : " + (int)levelTime + " 秒";
            yield return new WaitForSeconds(1);
        }
        GameManager.Instance.GameOverByTime();
    }
    public void TakeDamage(int damageValue)
    {
        health = health - damageValue;
        heliHealthSlider.value = health; 
        if (health<200)
        {
            part.gameObject.SetActive(true);
        }
        if (health <= 0)
        {
            transform.parent.GetChild(0).gameObject.SetActive(true);
            gpManager.levelItems.missileLeftText.gameObject.SetActive(false);
            Destroy(Instantiate(explosionPrefab, transform.position, transform.rotation),3);
            GameManager.Instance.LevelComplete();
            // Deactivating the object also stops TimeCoRoutine, so the time-out game over cannot
            // fire after the win.
            transform.gameObject.SetActive(false);
        }
    }
}
