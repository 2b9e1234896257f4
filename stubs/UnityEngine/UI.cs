// Stand-in of Unity's UI, scene and event-system modules (UnityEngine.UI,
// UnityEngine.SceneManagement, UnityEngine.EventSystems).
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
        public void SetNativeSize() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // A load takes effect at the end of the frame that asked for it; the last one asked wins.
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
        public static void LoadScene(string sceneName) => Engine.pendingLoad = new AsyncOperation { index = Engine.SceneIndex(sceneName) };
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.pendingLoad = new AsyncOperation { index = sceneBuildIndex };
    }
}

namespace UnityEngine
{
    public class AsyncOperation
    {
        internal int index;
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current => FindObjectOfType<EventSystem>();
        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}
