// Stand-in for Unity's scene loading: the start registers the builder of its scenes.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    internal static System.Action<string> build;

    public static void LoadScene(string sceneName)
    {
        GameObject.scene = new();
        MonoBehaviour.routines = new();
        build(sceneName);
    }
}
