/*
 * Keeps one persistent instance of a component type across scene loads. It creates a named
 * GameObject on first access when none exists, and Awake destroys any later duplicate.
 */
using UnityEngine;

public class SingletonDonDestoryMono<T> : BaseMonoBehaviour where T : MonoBehaviour {
    private static readonly object sync = new();
    private static T instance = null;

    public static T Instance {
        get {
            if (instance == null) {
                lock (sync) {
                    instance = new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>();
                    DontDestroyOnLoad(instance.gameObject);
                }
            }
            return instance;
        }
    }

    public static bool HasInstance => instance != null;

    protected virtual void Awake() {
        if (instance != null) {
            if (instance.Equals(this)) {
                return;
            }
            // A second copy of the type destroys its whole GameObject, so the first registered
            // instance stays the only one.
            Destroy(this.gameObject);
        } else {
            instance = this.GetComponent<T>();
            DontDestroyOnLoad(this.gameObject);
        }
    }
}
