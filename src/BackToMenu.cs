/*
 * Back button that removes all Option-tagged objects, plays a click sound and asks the
 * DialogueManager to draw its options again, with a sound on hover.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BackToMenu : MonoBehaviour, IPointerEnterHandler
{
    [SerializeField] public DialogueManager dialogueManager;
    public Button optionButton;
    [SerializeField] private AudioClip hover;
    [SerializeField] private AudioClip click;
    
    void Start()
    {
        optionButton.GetComponent<Button>().onClick.AddListener(TaskOnClick);
    }

    void Update()
    {
    }

    void TaskOnClick()
    {
        // Destroy is deferred to the end of the frame, so this handler still finishes even if its
        // own button is tagged Option.
        DestroyAllOptions();
        GameObject.Find("Effects Manager").gameObject.GetComponent<AudioManager>().PlayClipOnce(click);
        dialogueManager.DrawOptions();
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
