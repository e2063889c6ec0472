/*
 * Lazy singleton base with separate static state for each T. The first access reuses an existing T
 * or creates a GameObject carrying one. Parentless instances survive scene loads. After quit
 * begins, nothing new is found or created, and OnDestroy clears the reference so the next access
 * searches again.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    private static T _instance;
    private static bool _isApplicationOnQuit;
    public static T instance {
        get {
            if (_instance == null && !_isApplicationOnQuit) {

                _instance = FindObjectOfType(typeof(T)) as T;

                if (_instance == null) {
                    _instance = new GameObject("Singleton-" + typeof(T)).AddComponent<T>();
                }
            }

            // DontDestroyOnLoad acts on root GameObjects, so a parented instance stays tied to its
            // scene.
            if (_instance != null && _instance.transform.parent == null) {
                DontDestroyOnLoad(_instance.gameObject);
            }

            return _instance;
        }
    }

    void OnApplicationQuit() {
        _isApplicationOnQuit = true;
    }

    void OnDestroy() {
        _instance = null;
    }
}
