// Stand-in for Unity's scene manager: the named scene replaces the running one once the frame has
// been shown. Not Unity's code.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static void LoadScene(string sceneName)
    {
        Engine.NextScene = sceneName;
    }
}
