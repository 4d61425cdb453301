using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mirrors the held item's sprite onto this Image every frame, so a change to itemHold from any
/// script shows up on the next frame.
/// </summary>
public class ItemImage : MonoBehaviour
{

    private Image image;
    private VariablesAndItems variableManager;
    // Start is called before the first frame update
    void Start()
    {
        GameObject variableObject = GameObject.Find("VariableManager");
        image = gameObject.GetComponent<Image>();
        variableManager = variableObject.gameObject.GetComponent<VariablesAndItems>();
    }

    // Update is called once per frame
    void Update()
    {
        if (variableManager.itemHold != null)
        {
            image.sprite = variableManager.itemHold.itemSprite;
        }
        else
        {
            // With nothing held the sprite is cleared rather than left showing the last item.
            image.sprite = null;
        }
    }
}
