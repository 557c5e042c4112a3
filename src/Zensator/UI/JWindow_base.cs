using UnityEngine;

namespace Zensator.UI
{
    /// <summary>
    /// Base of the game's windows.
    /// </summary>
    public class JWindow_base : MonoBehaviour
    {
    }
}
