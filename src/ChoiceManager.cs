/*
 * Dialogue choice button that labels itself with the choice's name and, when clicked, plays a
 * click sound, clears every Option-tagged object and restarts dialogue at the line the choice
 * points to.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChoiceManager : MonoBehaviour, IPointerEnterHandler
{
    public Choice choice;
    [SerializeField] TextMeshProUGUI choiceName;
    public DialogueManager dialogueManager;
    public Button choiceButton;
    [SerializeField] private AudioClip hover;
    [SerializeField] private AudioClip click;
    // Start is called before the first frame update
    void Start()
    {
        choiceName.text = choice.ChoiceName;
        choiceButton.GetComponent<Button>().onClick.AddListener(TaskOnClick);
    }

    void Update()
    {
    }

    void TaskOnClick()
    {
        GameObject.Find("Effects Manager").gameObject.GetComponent<AudioManager>().PlayClipOnce(click);
        DestroyAllChoices();
        // The choice steers the story by writing its nextLine into the shared DialogueManager
        // before StartDialogue runs, replacing whatever starting line was there.
        dialogueManager.startingLine = choice.nextLine;
        dialogueManager.StartDialogue();
    }

    void DestroyAllChoices()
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
