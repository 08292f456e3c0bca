// Stand-in for Unity's engine, not the engine: the scene manager and the UI and TextMesh Pro
// members this game's scripts call. Scenes are built by the functions in Engine.Scenes.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() =>
            new Scene { buildIndex = Engine.activeScene, name = Engine.activeScene < 0 ? null : Engine.Scenes[Engine.activeScene].name };

        /// <summary>Loads at the end of this frame.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;

        /// <summary>progress climbs to 0.9 over nine frames; the scene loads on the frame after
        /// allowSceneActivation is true.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.operation = new AsyncOperation { scene = sceneName };
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component { public float value; }
}

namespace UnityEngine.UIElements
{
    class Namespace { }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component { public string text; }
}
