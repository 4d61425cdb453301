using UnityEngine;

/// <summary>
/// A dialogue choice button; with no visibility flags set it is always drawn, and each flag that
/// passes draws it again.
/// </summary>
[CreateAssetMenu(fileName = "DialogueChoice", menuName = "Dialogue/DialogueChoice")]
public class Choice : ScriptableObject
{
    //the line we will load if we pick this choice
    public string ChoiceName;
    public DialogueLine nextLine;
    //bools
    public bool showIfHasItem;
    public bool showIfHoldingItem;
    public bool showIfHasKey;
    public bool hideIfHasItem;
    public bool hideIfHoldingItem;
    public bool hideIfHasKey;

    /// <summary>
    /// Shared by both the has-item and the holding-item checks.
    /// </summary>
    public Item requiredItem;
    public Key requiredKey;
}
