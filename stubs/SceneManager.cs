//Stand-in for Unity's scene loading: the host loads the pending scene at the next frame.
namespace UnityEngine.SceneManagement;

public static class SceneManager {
    public static string pending;
    public static void LoadScene(string name) => pending = name;
}
