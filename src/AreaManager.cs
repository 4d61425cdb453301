/*
 * Area button that shows the area's name, plays effect sounds on hover and click, and on click
 * clears every Option-tagged object before loading the scene with that same name.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AreaManager : MonoBehaviour, IPointerEnterHandler
{
    public Area area;
    [SerializeField] TextMeshProUGUI areaName;
    public DialogueManager dialogueManager;
    public Button areaButton;
    [SerializeField] private AudioClip hover;
    [SerializeField] private AudioClip click;
    // Start is called before the first frame update
    void Start()
    {
        areaName.text = area.areaName;
        areaButton.GetComponent<Button>().onClick.AddListener(TaskOnClick);
    }

    void Update()
    {

    }
    void TaskOnClick()
    {
        StopAllCoroutines();
        GameObject.Find("Effects Manager").gameObject.GetComponent<AudioManager>().PlayClipOnce(click);
        DestroyAllOptions();
        // The label text doubles as the scene name, so an area whose areaName does not match a
        // scene in the build cannot be loaded here.
        SceneManager.LoadScene(area.areaName);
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
