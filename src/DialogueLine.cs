using UnityEngine;

/// <summary>
/// One node in a linked dialogue chain; nextLine null ends the chain and returns to the menu.
/// </summary>
[CreateAssetMenu(fileName = "DialogueLine", menuName = "Dialogue/DialogueLines")]
public class DialogueLine : ScriptableObject
{
    //allows us to set a line
    public string line;
    //the line after the line is read
    public DialogueLine nextLine;
    public string characterName;
    /// <summary>
    /// Seconds waited between letters.
    /// </summary>
    public float textSpeed;
    public Sprite charSprite;
    public bool fadeInSprite;
    public bool fadeOutSprite;
    //a variable to chose if the line has another line or if it's sent to a choice
    public bool hasChoices;
    public Choice[] choices;
    //delcare an item to add to the inventory
    public Item item;

    //also declare possible keys
    public Key key;

    /// <summary>
    /// Added to the visited areas when this line is typed, unless it is there already.
    /// </summary>
    public Area area;

    //declare music varitables to add
    public AudioClip music;

    //declare bools
    public bool changeMusic;
    /// <summary>
    /// If both are set, the music is paused and then played again in the same frame.
    /// </summary>
    public bool pauseMusic;
    public bool unpauseMusic;

}
