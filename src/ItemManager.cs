/*
 * Inventory entry button that toggles which item the player holds and previews the item's sprite
 * while hovered. A click writes to itemHold on the persistent VariablesAndItems object, which
 * ItemImage reads every frame to show the held sprite. Hovering spawns a sprite prefab under the
 * object named ItemSpawnLocation, and leaving destroys it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemManager : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    private bool mouse_over;
    
    public Item item;
    public Button itemButton;
    private VariablesAndItems variableManager;
    [SerializeField] TextMeshProUGUI itemName;

    private Transform itemImageLoc;
    [SerializeField] GameObject spritePrefab;
    private GameObject spriteSpawn;
    [SerializeField] private AudioClip hover;
    [SerializeField] private AudioClip click;
    // Start is called before the first frame update
    void Start()
    {
        itemName.text = item.itemName;
        itemButton.GetComponent<Button>().onClick.AddListener(TaskOnClick);
        // Both lookups go by object name, so clicks and hover previews depend on these objects
        // existing when Start runs.
        GameObject variableObject = GameObject.Find("VariableManager");
        GameObject itemImageObject = GameObject.Find("ItemSpawnLocation");
        variableManager = variableObject.gameObject.GetComponent<VariablesAndItems>();
        itemImageLoc = itemImageObject.transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (mouse_over)
        {
            Debug.Log("Mouse Over");
        }
    }

    private void TaskOnClick()
    {
        StopAllCoroutines();
        GameObject.Find("Effects Manager").gameObject.GetComponent<AudioManager>().PlayClipOnce(click);
        // Clicking the item already held clears the hand, and clicking any other item replaces the
        // held one.
        if (variableManager.itemHold == item)
        {
            variableManager.itemHold = null;
        }
        else
        {
            variableManager.itemHold = item;
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        GameObject.Find("Effects Manager").gameObject.GetComponent<AudioManager>().PlayClipOnce(hover);
        mouse_over = true;
        spriteSpawn = Instantiate(spritePrefab);
        spriteSpawn.transform.position = itemImageLoc.transform.position;
        // Parenting to the spawn location keeps the preview inside that UI hierarchy at the
        // location's position.
        spriteSpawn.transform.parent = itemImageLoc.transform;
        spriteSpawn.GetComponent<Image>().sprite = item.itemSprite;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        mouse_over = false;
        Destroy(spriteSpawn);
    }
}
