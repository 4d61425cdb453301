/*
 * Menu option button whose click either opens a submenu (items, a location list or areas) through
 * the DialogueManager or, for a plain option, restarts dialogue at the option's next line; every
 * path first clears all Option-tagged objects.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OptionManager : MonoBehaviour, IPointerEnterHandler
{
    public Option option;
    [SerializeField] TextMeshProUGUI optionName;
    public DialogueManager dialogueManager;
    public Button optionButton;
    [SerializeField] private AudioClip hover;
    [SerializeField] private AudioClip click;
    // Start is called before the first frame update
    void Start()
    {
        optionName.text = option.optionName;
        optionButton.GetComponent<Button>().onClick.AddListener(TaskOnClick);
    }

    void Update()
    {

    }
    void TaskOnClick()
    {
        StopAllCoroutines();
        GameObject.Find("Effects Manager").gameObject.GetComponent<AudioManager>().PlayClipOnce(click);
        // Flags are tested in a fixed priority and each branch returns, so only the first set flag
        // acts: an option with both itemMenu and areaMenu set only draws items.
        if (option.itemMenu)
        {
            DestroyAllOptions();
            dialogueManager.DrawItems();
            return;
        }

        if (option.locationManu)
        {
            DestroyAllOptions();
            dialogueManager.DrawLocationOptions(option.locations);
            return;
        }

        if (option.areaMenu)
        {
            DestroyAllOptions();
            dialogueManager.DrawAreaOptions();
            return;
            
        }

        // This branch runs only when none of the three flags is set, so it never runs alongside a
        // submenu.
        if (!option.areaMenu && !option.locationManu && !option.itemMenu)
        {
            DestroyAllOptions();
            dialogueManager.startingLine = option.nextLine;
            dialogueManager.StartDialogue();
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
