/*
 * Location button that tells the DialogueManager to switch to this location on click, after a
 * click sound and clearing Option-tagged objects, then adjusts the Music Manager's audio from the
 * location's flags.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LocationManager : MonoBehaviour, IPointerEnterHandler
{
    public Location location;
    [SerializeField] TextMeshProUGUI locationName;
    public DialogueManager dialogueManager;
    public Button locationButton;
    [SerializeField] private AudioClip hover;
    [SerializeField] private AudioClip click;
    // Start is called before the first frame update
    void Start()
    {
        locationName.text = location.locationName;
        locationButton.GetComponent<Button>().onClick.AddListener(TaskOnClick);
    }

    void Update()
    {

    }
    void TaskOnClick()
    {
        StopAllCoroutines();
        GameObject managerObject = GameObject.Find("Effects Manager");
        GameObject musicObject = GameObject.Find("Music Manager");
        managerObject.gameObject.GetComponent<AudioManager>().PlayClipOnce(click);
        DestroyAllOptions();
        dialogueManager.ChangeLocation(location);
        // The flags are checked independently in this order, so more than one can apply; if
        // pauseMusic and unpauseMusic are both set, Play runs after Pause and the music ends up
        // playing.
        if (location.changeMusic)
        {
            // PlayClip goes through the AudioManager's own manager object, whereas Pause and Play
            // below use the AudioSource on the Music Manager object itself.
            musicObject.gameObject.GetComponent<AudioManager>().PlayClip(location.music);
        }

        if (location.pauseMusic)
        {
            musicObject.gameObject.GetComponent<AudioSource>().Pause();
        }

        if (location.unpauseMusic)
        {
            musicObject.gameObject.GetComponent<AudioSource>().Play();
        }
}
    
    void DestroyAllOptions()
    {
        foreach (GameObject option in GameObject.FindGameObjectsWithTag("Option"))
        {
            Destroy(option);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        GameObject.Find("Effects Manager").gameObject.GetComponent<AudioManager>().PlayClipOnce(hover);
    }
}
