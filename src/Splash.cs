/*
 * Loading screen: it resets timeScale to 1, starts loading the scene named levelName
 * asynchronously, and copies the load progress into a child Slider each frame until loading is
 * done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class Splash : MonoBehaviour
{
    public string levelName;

    void Start()
    {
        StartCoroutine(LoadGame(levelName));
    }

    private IEnumerator LoadGame(string sceneName)
    {
        Time.timeScale = 1;
        Slider loadingSlider = GetComponentInChildren<Slider>();
        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);

        while (!async.isDone)
        {
            loadingSlider.value = async.progress;
            yield return null;
        }
    }
}
