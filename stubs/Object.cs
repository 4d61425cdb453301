// Stand-in for Unity: UnityEngine.Object, the base of scene objects and assets, with the members
// that the scripts in src/ call.
namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Puts a live copy of the original in the scene: same tag, each component copied, and every
        /// field that pointed at a component of the original points at the copy's own.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            return Host.Instantiate(original);
        }

        /// <summary>
        /// Takes effect at the end of the frame; until then the object can still be found.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            Host.Destroy(obj);
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.keptOnLoad = true;
        }
    }
}
