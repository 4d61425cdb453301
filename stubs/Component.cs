// Stand-in for Unity: Component and the engine's components that the scripts use (Transform,
// SpriteRenderer, AudioSource). Nothing is drawn or heard; AudioSource writes what would be heard.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// The copy that Instantiate puts on the new object; a component that holds state of its
        /// own gives the copy a fresh one.
        /// </summary>
        internal virtual Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        private Transform parentTransform;
        private readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        /// <summary>
        /// The child goes last among its new parent's children; nothing is laid out here, so
        /// worldPositionStays changes nothing.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>
    /// Keeps its clip and whether it plays, and writes a line for each sound it would make.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log(gameObject.name + " plays " + clip.name);
        }

        public void Pause()
        {
            isPlaying = false;
            Debug.Log(gameObject.name + " pauses " + clip.name);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            Debug.Log(gameObject.name + " plays " + clip.name + " once at "
                + volumeScale.ToString(CultureInfo.InvariantCulture));
        }
    }
}
