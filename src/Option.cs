/*
 * Asset for a menu button drawn by DrawOptions, whose visibility flags are checked like those of
 * Choice and Location.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Option", menuName = "Scenes/Option")]
public class Option : ScriptableObject
{
    public string optionName;
    public DialogueLine nextLine;
    /// <summary>
    /// With none of these six flags true, the option is always drawn.
    /// </summary>
    public bool showIfHasItem;
    public bool showIfHoldingItem;
    public bool showIfHasKey;
    public bool hideIfHasItem;
    public bool hideIfHoldingItem;
    public bool hideIfHasKey;

    public Item requiredItem;
    public Key requiredKey;

    //options for the varitous menues
    public bool itemMenu;
    public bool locationManu;
    public bool areaMenu;
    public Location[] locations;
}
