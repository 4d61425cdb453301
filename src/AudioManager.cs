using UnityEngine;

/// <summary>
/// Plays clips through the AudioSource on the assigned manager object.
/// </summary>
public class AudioManager : MonoBehaviour
{
    [SerializeField] private GameObject manager;
    public AudioClip clip;
    // Start is called before the first frame update
    void Start()
    {
        // A clip set in the inspector starts playing as soon as the object starts.
        if (clip != null)
        {
            PlayClip(clip);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void PlayClip(AudioClip newClip)
    {
        manager.GetComponent<AudioSource>().clip = newClip;
        // Play replaces whatever the source was playing, which suits looping music.
        manager.GetComponent<AudioSource>().Play();
    }

    public void PlayClipOnce(AudioClip newClip)
    {
        manager.GetComponent<AudioSource>().clip = newClip;
        // PlayOneShot at half volume layers over current audio instead of interrupting it.
        manager.GetComponent<AudioSource>().PlayOneShot(newClip, .5f);
    }
}
