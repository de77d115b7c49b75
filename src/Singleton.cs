/*
 * Lazily supplies one shared component of type T. Instance first looks for any loaded T, and if
 * none exists it builds a GameObject named after T under a persistent SystemInternals object.
 * Ensure only reads Instance to force that creation early.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : Component
{
    private static T _instance;

    protected Singleton()
    {
    }

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
                if (_instance == null)
                {
                    var systemGO = GameObject.Find("SystemInternals") ?? new GameObject("SystemInternals");
                    DontDestroyOnLoad(systemGO);
                    _instance = new GameObject(typeof(T).Name) { transform = { parent = systemGO.transform } }.AddComponent<T>();
                    DontDestroyOnLoad(_instance.gameObject);
                }
            }

            return _instance;
        }
    }

    public static void Ensure()
    {
        T instance = Instance;
    }
}
