// The stand-in for Unity's SceneManager, Input System, UI and TextMeshPro.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine($"scene {sceneName}");
            Engine.Load(sceneName);
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public Action onValueChanged;

        public float value
        {
            get;
            set
            {
                field = value;
                // Unlike Unity, this calls the handler even when the value is unchanged.
                onValueChanged();
            }
        }
    }
}

namespace UnityEngine.InputSystem
{
    public record InputValue(object value)
    {
        public T Get<T>() => (T)value;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text = "0";
    }
}
