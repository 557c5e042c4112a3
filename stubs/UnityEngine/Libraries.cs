// Stand-ins for the libraries that src/ uses beside the engine: TMPro's TMP_Text, LeTai's
// TrueShadow, and placeholders for UnityEngine.SceneManagement and DG.Tweening, which src/ only
// imports (a namespace exists only where it holds a type).
namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text { get; set; } = "";
    }
}

namespace LeTai.TrueShadow
{
    public class TrueShadow : UnityEngine.Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Placeholder: nothing of it is used.</summary>
    public static class SceneManager { }
}

namespace DG.Tweening
{
    /// <summary>Placeholder: nothing of it is used.</summary>
    public static class DOTween { }
}
