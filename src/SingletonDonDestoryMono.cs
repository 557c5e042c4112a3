using UnityEngine;

/// <summary>
/// Keeps one instance of T that survives scene loads. Instance creates a new GameObject on first
/// read if none exists yet.
/// </summary>
public class SingletonDonDestoryMono<T> : BaseMonoBehaviour where T : MonoBehaviour {
    private static readonly object sync = new();
    private static T instance = null;

    public static T Instance {
        get {
            if (SingletonDonDestoryMono<T>.instance == null) {
                lock (SingletonDonDestoryMono<T>.sync) {
                    SingletonDonDestoryMono<T>.instance = new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>();
                    DontDestroyOnLoad(SingletonDonDestoryMono<T>.instance.gameObject);
                }
            }
            return SingletonDonDestoryMono<T>.instance;
        }
    }

    public static bool HasInstance => instance != null;

    protected virtual void Awake() {
        // A second copy placed in a scene destroys its own GameObject, so the first registered
        // instance is kept.
        if (instance != null) {
            if (instance.Equals(this)) {
                return;
            }
            Destroy(this.gameObject);
        } else {
            instance = this.GetComponent<T>();
            DontDestroyOnLoad(this.gameObject);
        }
    }
}
