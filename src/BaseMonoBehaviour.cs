using UnityEngine;

/// <summary>
/// Base of the project's long-lived behaviours such as SingletonDonDestoryMono. It declares no Awake,
/// so subclasses keep their own.
/// </summary>
public class BaseMonoBehaviour : MonoBehaviour
{
}
