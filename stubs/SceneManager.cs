// Stand-in for Unity: UnityEngine.SceneManagement.SceneManager, which loads the scenes that the
// host registered by name.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// At the end of the frame every scene object not kept on load is destroyed and the scene
        /// of that name is built; a name with no scene logs an error and changes nothing.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Host.LoadScene(sceneName);
        }
    }
}
