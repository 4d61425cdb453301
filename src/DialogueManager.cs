using UnityEngine;
using System.Collections;
using TMPro;

/// <summary>
/// Drives one dialogue screen: types lines out, draws choice and menu buttons into choicePanel, and
/// swaps backgrounds when the location changes.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI textComponent;
    [SerializeField] private TextMeshProUGUI speaker;
    public DialogueLine startingLine;

    private DialogueLine currentLine;

    [SerializeField] private GameObject choicePanel;

    [SerializeField] private GameObject buttonPrefab;
    // variable to check if the choices are on the screen
    private bool choicesDrawn = false;

    [SerializeField] private GameObject CharSprite;
    //to switch out the backround if necesssary
    [SerializeField] private GameObject background;
    //the location travelled to last, whose background a skip puts in place
    private Location currentLocation;

    //to control which dialogue goes on
    public bool clickIspressed = false;
    //varibale to work with items
    private VariablesAndItems variableManager;

    //using screenMenu
    private ScreenMenu screenMenu;
    //delcare a variable to instantiate
    [SerializeField] private GameObject itemPrefab;
    private bool itemDrawn;
    [SerializeField] private GameObject optionPrefab;

    [SerializeField] private GameObject locationPrefab;
    [SerializeField] private GameObject areaPrefab;
    [SerializeField] private GameObject backToMenu;
    //counts the lines started typing, so only the latest one types
    private int typingCount;

    void Start()
    {
        // Both objects are looked up by exact name, so renaming either in the scene makes the
        // GetComponent calls below throw.
        GameObject variableManagerObj = GameObject.Find("VariableManager");
        GameObject screenObj = GameObject.Find("ScreenManager");
        variableManager = variableManagerObj.gameObject.GetComponent<VariablesAndItems>();
        screenMenu = screenObj.gameObject.GetComponent<ScreenMenu>();
        textComponent.text = string.Empty;

        // With no starting line the screen opens straight on the scene menu instead of a
        // conversation.
        if (startingLine != null)
        {
            StartDialogue();
        }
        else
        {
            DrawOptions();
        }
    }

    private void Update()
    {
        // While any buttons are drawn, clicks are ignored here so the player has to pick a button.
        if (Input.GetButtonDown("Fire1") && !choicesDrawn)
        {
            clickIspressed = true;
            // The typed text equals the full line only once typing has finished, so this tells a
            // finished line from one still being typed.
            if (textComponent.text == currentLine.line)
            {
                if (currentLine.hasChoices && !choicesDrawn)
                {
                    // A line with choices stops here, whether or not it has a nextLine, so the
                    // choices stay up until one is picked.
                    DrawChoices();
                }
                else if (currentLine.nextLine != null)
                {
                    NextLine();
                }
                else
                {
                    // A line with no nextLine ends the conversation and returns to the scene menu.
                    DrawOptions();
                }
            }
            else
            {
                // This stops every coroutine on this component, including any sprite or background
                // fade, so the sprite alpha and the background are set by hand below.
                StopAllCoroutines();
                if (currentLine.fadeInSprite)
                {
                    // Without this the sprite would stay at whatever alpha the stopped fade last
                    // reached.
                    CharSprite.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                }
                if (currentLine.fadeOutSprite)
                {
                    CharSprite.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
                }
                if (currentLocation != null)
                {
                    // Without this a stopped location fade would leave the old background, or the
                    // new one partly see-through.
                    background.GetComponent<SpriteRenderer>().sprite = currentLocation.locationSprite;
                    background.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
                }
                // Skips the typing effect and shows the whole line at once; the next click then
                // counts as finished.
                textComponent.text = currentLine.line;
                if (currentLine.hasChoices && !choicesDrawn)
                {
                    DrawChoices();
                }
            }
        }
    }

    public void StartDialogue()
    {
        //starts the conversation
        textComponent.text = string.Empty;
        // A new conversation always starts with no buttons marked as drawn.
        choicesDrawn = false;
        itemDrawn = false;
        currentLine = startingLine;
        StartCoroutine(TypeLine());
    }

    /// <summary>
    /// Applies the line's side effects once, then adds one letter every textSpeed seconds; a speed
    /// of 0 still waits one frame per letter.
    /// </summary>
    IEnumerator TypeLine()
    {
        //handles what rpritns each line per letter
        //music
        GameObject musicObject = GameObject.Find("Music Manager");

        if (currentLine.changeMusic)
        {
            // Looked up by the name "Music Manager" on every line; if it is missing, these calls
            // throw.
            musicObject.gameObject.GetComponent<AudioManager>().PlayClip(currentLine.music);
        }
        if (currentLine.pauseMusic)
        {
            musicObject.gameObject.GetComponent<AudioSource>().Pause();
        }
        if (currentLine.unpauseMusic)
        {
            musicObject.gameObject.GetComponent<AudioSource>().Play();
        }
        //if we get an item, lets pick it up
        if (currentLine.item != null && !variableManager.items.Contains(currentLine.item))
        {
            // A line reached twice adds its item only once, so no option is drawn twice for it.
            variableManager.items.Add(currentLine.item);
        }
        //if we got a key, lets pick it up
        if (currentLine.key != null && !variableManager.keys.Contains(currentLine.key))
        {
            variableManager.keys.Add(currentLine.key);
        }
        //if we get an area, then add it
        if (currentLine.area != null && !variableManager.areas.Contains(currentLine.area))
        {
            variableManager.areas.Add(currentLine.area);
        }


        CharSprite.GetComponent<SpriteRenderer>().sprite = currentLine.charSprite;
        if (currentLine.fadeInSprite==true)
        {
            // If both fade flags are set, both coroutines run at once and fight over the alpha.
            StartCoroutine(FadeIn(CharSprite));
        }

        if (currentLine.fadeOutSprite == true)
        {
            StartCoroutine(FadeOut(CharSprite));
        }


        // Cleared so clicks work while the line types, even if the previous line had set it.
        choicesDrawn = false;
        speaker.text = currentLine.characterName;
        int thisTyping = ++typingCount;
        foreach (char letter in currentLine.line.ToCharArray())
        {
            // A line or menu started since then types instead, so this one stops.
            if (thisTyping != typingCount)
            {
                yield break;
            }
            textComponent.text += letter;
            // Example: 20 letters at a textSpeed of 0.05 take about one second to type.
            yield return new WaitForSeconds(currentLine.textSpeed);
        }
    }

    /// <summary>
    /// Advances only when the current line is fully typed, has a nextLine and has no choices;
    /// otherwise a line without choices restarts from startingLine.
    /// </summary>
    void NextLine()
    {
        //if the dialogue is done parsing we can load the next line
        if (textComponent.text == currentLine.line && currentLine.nextLine != null)
        {
            if (!currentLine.hasChoices)
            {
                currentLine = currentLine.nextLine;
                textComponent.text = string.Empty;
                StartCoroutine(TypeLine());
                return;
            }
        }
        //otherwise restart the conversation
        else if (!currentLine.hasChoices)
        {
            textComponent.text = string.Empty;
            StartDialogue();
        }
    }

    /// <summary>
    /// Each visibility flag is checked on its own, so a choice with two flags set can be drawn
    /// twice; a choice with no flags is always drawn.
    /// </summary>
    void DrawChoices()
    {
        //draw the choicves
        choicesDrawn = true;
        //go through each choice and determine if it should be shown

        for (int i = 0; i < currentLine.choices.Length; i++)
        {
            //if the choice is having an item, check to make sure the player has it
            if (currentLine.choices[i].showIfHasItem)
            {
                //go through each item to check if the key variable is true
                foreach (Item item in variableManager.items)
                {
                    //if the player has the item, display the choice
                    if (item == currentLine.choices[i].requiredItem)
                    {
                        // One button per matching entry, so duplicate items in the inventory mean
                        // duplicate buttons.
                        DrawChoice(currentLine.choices[i]);
                    }
                }
            }
            // With requiredItem null no inventory entry can match, so a hide choice is always
            // shown.
            if (currentLine.choices[i].hideIfHasItem)
            {
                //check to see if the player has the item
                bool hasItem = true;
                //go through each item to check if the key variable is true
                foreach (Item item in variableManager.items)
                {
                    //if we have the item, then don't show it
                    if (item == currentLine.choices[i].requiredItem)
                    {
                        hasItem = false;
                    }
                }
                //if we don't have the item or the item is null, show this option
                if (hasItem)
                {
                    DrawChoice(currentLine.choices[i]);
                }
            }
            //if the choice is having an key, check to make sure the player has it
            if (currentLine.choices[i].showIfHasKey)
            {
                //go through each item to check if the key variable is true
                foreach (Key key in variableManager.keys)
                {
                    //if the player has the item, display the choice
                    if (key == currentLine.choices[i].requiredKey)
                    {
                        DrawChoice(currentLine.choices[i]);
                    }
                }
            }
            if (currentLine.choices[i].hideIfHasKey)
            {
                //check to see if the player has the item
                bool hasKey = true;
                //go through each item to check if the key variable is true
                foreach (Key key in variableManager.keys)
                {
                    //if we have the item, then don't show it
                    if (key == currentLine.choices[i].requiredKey)
                    {
                        hasKey = false;
                    }
                }
                //if we don't have the item or the item is null, show this option
                if (hasKey)
                {
                    DrawChoice(currentLine.choices[i]);
                }
            }

            if (currentLine.choices[i].showIfHoldingItem == true)
            {
                // With requiredItem null this shows the choice only while nothing is held.
                if (variableManager.itemHold == currentLine.choices[i].requiredItem)
                {
                    DrawChoice(currentLine.choices[i]);
                }
            }
            if (currentLine.choices[i].hideIfHoldingItem == true)
            {
                if (variableManager.itemHold != currentLine.choices[i].requiredItem)
                {
                    DrawChoice(currentLine.choices[i]);
                }
            }

            //if it's an unrestricted choice draw it
            if (!currentLine.choices[i].showIfHasItem && !currentLine.choices[i].hideIfHasItem && !currentLine.choices[i].showIfHoldingItem && !currentLine.choices[i].hideIfHoldingItem && !currentLine.choices[i].showIfHasKey && !currentLine.choices[i].hideIfHasKey)
            {
                DrawChoice(currentLine.choices[i]);
            }
        }
    }

    /// <summary>
    /// The button gets its choice and this manager so its own script can continue the dialogue.
    /// </summary>
    void DrawChoice(Choice choice)
    {
        //draw the choices
        GameObject choiceButton = Instantiate(buttonPrefab);
        // Passing false keeps the prefab's local layout rather than its world position.
        choiceButton.transform.SetParent(choicePanel.transform, false);
        choiceButton.GetComponent<ChoiceManager>().choice = choice;
        choiceButton.GetComponent<ChoiceManager>().dialogueManager = this;

    }

    //get the items for the items button
    public void DrawItems()
    {
        //set it to true
        choicesDrawn = true;
        //go through each item and draw a button for it
        foreach (Item item in variableManager.items)
        {
            // Item buttons get no reference to this manager, unlike choice and option buttons.
            GameObject itemButton = Instantiate(itemPrefab);
            itemButton.transform.SetParent(choicePanel.transform, false);
            itemButton.GetComponent<ItemManager>().item = item;
        }

        // The back button is what lets the player leave the inventory list.
        DrawBackToMenu();
    }

    //function to draw options
    public void DrawOptions()
    {
        // Only objects tagged "Option" are removed, so button prefabs without that tag pile up in
        // the panel.
        DestroyAllOptions();

        textComponent.text = string.Empty;
        StartCoroutine(TypeMenuLine());
        // Set after the coroutine starts because TypeMenuLine clears the flag on its first run,
        // before its first wait.
        choicesDrawn = true;

        //grab the particular scene
        SceneOptions tempSceneOptions = screenMenu.sceneOptions;
        //go through each options and decide if it should be drawn
        for (int i = 0; i < tempSceneOptions.options.Length; i++)
        {
            //if the choice is having an item, check to make sure the player has it
            if (tempSceneOptions.options[i].showIfHasItem)
            {
                //go through each item to check if the key variable is true
                foreach (Item item in variableManager.items)
                {
                    //if the player has the item, display the choice
                    if (item == tempSceneOptions.options[i].requiredItem)
                    {
                        DrawOption(tempSceneOptions.options[i]);
                    }
                }
            }
            if (tempSceneOptions.options[i].hideIfHasItem)
            {
                //check to see if the player has the item
                bool hasItem = true;
                //go through each item to check if the key variable is true
                foreach (Item item in variableManager.items)
                {
                    //if we have the item, then don't show it
                    if (item == tempSceneOptions.options[i].requiredItem)
                    {
                        hasItem = false;
                    }
                }
                //if we don't have the item or the item is null, show this option
                if (hasItem)
                {
                    DrawOption(tempSceneOptions.options[i]);
                }
            }
            //if the choice is having an key, check to make sure the player has it
            if (tempSceneOptions.options[i].showIfHasKey)
            {
                //go through each item to check if the key variable is true
                foreach (Key key in variableManager.keys)
                {
                    //if the player has the item, display the choice
                    if (key == tempSceneOptions.options[i].requiredKey)
                    {
                        DrawOption(tempSceneOptions.options[i]);
                    }
                }
            }
            if (tempSceneOptions.options[i].hideIfHasKey)
            {
                //check to see if the player has the item
                bool hasKey = true;
                //go through each item to check if the key variable is true
                foreach (Key key in variableManager.keys)
                {
                    //if we have the item, then don't show it
                    if (key == screenMenu.sceneOptions.options[i].requiredKey)
                    {
                        hasKey = false;
                    }
                }
                //if we don't have the item or the item is null, show this option
                if (hasKey)
                {
                    DrawOption(tempSceneOptions.options[i]);
                }
            }

            if (tempSceneOptions.options[i].showIfHoldingItem == true)
            {
                if (variableManager.itemHold == tempSceneOptions.options[i].requiredItem)
                {
                    DrawOption(tempSceneOptions.options[i]);
                }
            }
            if (tempSceneOptions.options[i].hideIfHoldingItem == true)
            {
                if (variableManager.itemHold != tempSceneOptions.options[i].requiredItem)
                {
                    DrawOption(tempSceneOptions.options[i]);
                }
            }

            //if it's an unrestricted choice draw it
            if (!tempSceneOptions.options[i].showIfHasItem && !tempSceneOptions.options[i].hideIfHasItem && !tempSceneOptions.options[i].showIfHoldingItem && !tempSceneOptions.options[i].hideIfHoldingItem && !tempSceneOptions.options[i].showIfHasKey && !tempSceneOptions.options[i].hideIfHasKey)
            {
                DrawOption(tempSceneOptions.options[i]);
            }
        }
        //go through each of the generic options
        for (int i = 0; i < variableManager.genericOptions.Length; i++)
        {
            DrawOption(variableManager.genericOptions[i]);
        }//this is to draw menu options that would be always display, such as Check Inventory, Check Location, etc
    }

    //function to draw the option
    public void DrawOption(Option option)
    {
        GameObject optionButton = Instantiate(optionPrefab);
        optionButton.transform.SetParent(choicePanel.transform, false);
        optionButton.GetComponent<OptionManager>().option = option;
        optionButton.GetComponent<OptionManager>().dialogueManager = this;
    }//this draws the option, or the buttons associated with a particular response


    //function to draw the back to menu button
    public void DrawBackToMenu()
    {
        GameObject backButton = Instantiate(backToMenu);
        backButton.transform.SetParent(choicePanel.transform, false);
        backButton.GetComponent<BackToMenu>().dialogueManager = this;
    }

    /// <summary>
    /// Types the scene's menu line under the speaker name "Menu" at the scene's textSpeed.
    /// </summary>
    IEnumerator TypeMenuLine()
    {
        //handles what rpritns each line per letter
        SceneOptions tempSceneOptions = screenMenu.sceneOptions;
        CharSprite.GetComponent<SpriteRenderer>().sprite = tempSceneOptions.initialCharSprite;
        // This clears the flag the caller is about to set; since the caller sets it after
        // StartCoroutine returns, the flag ends up true.
        choicesDrawn = false;
        speaker.text = "Menu";
        int thisTyping = ++typingCount;
        foreach (char letter in tempSceneOptions.sceneLine.ToCharArray())
        {
            if (thisTyping != typingCount)
            {
                yield break;
            }
            textComponent.text += letter;
            yield return new WaitForSeconds(tempSceneOptions.textSpeed);
        }
    }

    IEnumerator FadeIn(GameObject sprite)
    {
        // The bound of 1.05 lets the loop reach an alpha of about 1 despite float drift.
        // There are about 21 steps of 0.05 s, roughly one second.
        for (float i = 0f; i < 1.05f; i+=.05f)
        {
            sprite.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, i);
            yield return new WaitForSeconds(.05f);
        }
    }

    IEnumerator FadeOut(GameObject sprite)
    {
        // The bound of -.05 lets the loop reach an alpha of about 0 despite float drift; a
        // slightly negative alpha looks the same as zero.
        for (float i = 1f; i > -.05f; i-=.05f)
        {
            sprite.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, i);
            yield return new WaitForSeconds(.05f);
        }
    }


    void DestroyAllOptions()
    {
        //method to destroy all the old options
        //find all the objects of a unique tag
        GameObject[] taggedObject = GameObject.FindGameObjectsWithTag("Option");
        //go through all the found tagged objects and destroy them
        foreach (GameObject option in taggedObject)
        {
            Destroy(option);
        }
    }

    //method to draw the area options

    public void DrawAreaOptions()
    {
        DestroyAllOptions();
        textComponent.text = string.Empty;
        StartCoroutine(TypeMenuLine());
        choicesDrawn = true;
        //go through each area and draw a button for them
        foreach (Area area in variableManager.areas)
        {
            GameObject areaButton = Instantiate(areaPrefab);
            //set it as a child of the choice panel
            areaButton.transform.SetParent(choicePanel.transform, false);
            areaButton.GetComponent<AreaManager>().area = area;
        }
        DrawBackToMenu();
    }

    /// <summary>
    /// The locations come from the caller, not from the scene, and the same visibility flags are
    /// applied to them as to choices.
    /// </summary>
    public void DrawLocationOptions(Location[] locations)
    {
        DestroyAllOptions();
        textComponent.text = string.Empty;
        StartCoroutine(TypeMenuLine());
        choicesDrawn = true;

        for (int i = 0; i < locations.Length; i++)
        {
            //if the choice is having an item, check to make sure the player has it
            if (locations[i].showIfHasItem)
            {
                //go through each item to check if the key variable is true
                foreach (Item item in variableManager.items)
                {
                    //if the player has the item, display the choice
                    if (item == locations[i].requiredItem)
                    {
                        DrawLocation(locations[i]);
                    }
                }
            }
            if (locations[i].hideIfHasItem)
            {
                //check to see if the player has the item
                bool hasItem = true;
                //go through each item to check if the key variable is true
                foreach (Item item in variableManager.items)
                {
                    //if we have the item, then don't show it
                    if (item == locations[i].requiredItem)
                    {
                        hasItem = false;
                    }
                }
                //if we don't have the item or the item is null, show this option
                if (hasItem)
                {
                    DrawLocation(locations[i]);
                }
            }
            //if the choice is having an key, check to make sure the player has it
            if (locations[i].showIfHasKey)
            {
                //go through each item to check if the key variable is true
                foreach (Key key in variableManager.keys)
                {
                    //if the player has the item, display the choice
                    if (key == locations[i].requiredKey)
                    {
                        DrawLocation(locations[i]);
                    }
                }
            }
            if (locations[i].hideIfHasKey)
            {
                //check to see if the player has the item
                bool hasKey = true;
                //go through each item to check if the key variable is true
                foreach (Key key in variableManager.keys)
                {
                    //if we have the item, then don't show it
                    if (key == locations[i].requiredKey)
                    {
                        hasKey = false;
                    }
                }
                //if we don't have the item or the item is null, show this option
                if (hasKey)
                {
                    DrawLocation(locations[i]);
                }
            }

            if (locations[i].showIfHoldingItem == true)
            {
                if (variableManager.itemHold == locations[i].requiredItem)
                {
                    DrawLocation(locations[i]);
                }
            }
            if (locations[i].hideIfHoldingItem == true)
            {
                if (variableManager.itemHold != locations[i].requiredItem)
                {
                    DrawLocation(locations[i]);
                }
            }

            //if it's an unrestricted choice draw it
            if (!locations[i].showIfHasItem && !locations[i].hideIfHasItem && !locations[i].showIfHoldingItem && !locations[i].hideIfHoldingItem && !locations[i].showIfHasKey && !locations[i].hideIfHasKey)
            {
                DrawLocation(locations[i]);
            }
        }
        DrawBackToMenu();
    }

    //method to draw a location
    public void DrawLocation(Location location)
    {
        //draw the choices
        GameObject locationButton = Instantiate(locationPrefab);
        locationButton.transform.SetParent(choicePanel.transform, false);
        locationButton.GetComponent<LocationManager>().location = location;
        locationButton.GetComponent<LocationManager>().dialogueManager = this;
    }

    //method to change the location (and begin a new dialogue)
    public void ChangeLocation(Location location)
    {
        //fade out the old location
        currentLocation = location;
        StartCoroutine(FadeOutLocation(background, location.locationSprite));
        // This must be set before DrawOptions so the new location's menu is drawn instead of the
        // old one.
        screenMenu.sceneOptions = location.options;

        if (location.nextLine != null)
        {
            // This overwrites startingLine, so later restarts from NextLine replay this location's
            // line.
            startingLine = location.nextLine;
            StartDialogue();
        }
        else
        {
            DrawOptions();
        }
    }

    /// <summary>
    /// The sprite is swapped only when alpha is near 0, so the change is hidden, then it fades back
    /// in. This takes about two seconds in all.
    /// </summary>
    IEnumerator FadeOutLocation(GameObject sprite, Sprite locationSprite)
    {
        for (float i = 1f; i >=0f; i -= .05f)
        {
            sprite.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, i);
            yield return new WaitForSeconds(.05f);
        }
        // This always uses the background field, not the sprite argument.
        background.GetComponent<SpriteRenderer>().sprite = locationSprite;
        StartCoroutine(FadeIn(background));
    }




}
