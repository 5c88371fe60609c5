// Plain stand-in for the Unity engine scene manager (UnityEngine.SceneManagement): scenes are set up by code registered with Engine.RegisterScene.
namespace UnityEngine.SceneManagement;

public struct Scene
{
    public string name { get; internal set; }
}

public static class SceneManager
{
    public static Scene GetActiveScene() => new Scene { name = Engine.sceneName };
    // Takes effect at the end of the current frame (at once outside a frame).
    public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
    // Progress rises to 0.9 over two frames; the load happens at the end of the first frame with allowSceneActivation set.
    public static AsyncOperation LoadSceneAsync(string sceneName)
    {
        Engine.CheckScene(sceneName);
        var op = new AsyncOperation { scene = sceneName };
        Engine.ops.Add(op);
        return op;
    }
}
