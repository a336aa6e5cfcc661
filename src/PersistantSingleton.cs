using UnityEngine;

/// <summary>
/// Instance is the one T kept across scene loads: found in the scene, or made on first use.
/// </summary>
public class PersistantSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                Object[] found = FindObjectsOfType(typeof(T));
                if (found.Length > 0)
                {
                    instance = (T)found[0];
                }
                else
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }
}
