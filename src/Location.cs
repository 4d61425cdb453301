/*
 * Asset for a travel destination: ChangeLocation fades in locationSprite, makes options the
 * current menu, then types nextLine or, if that is null, draws the menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Option", menuName = "Scenes/Location")]
public class Location : ScriptableObject
{
    public string locationName;
    public Sprite locationSprite;
    public string sceneName;
    public SceneOptions options;
    public DialogueLine nextLine;

    /// <summary>
    /// Each flag that is true and passes draws its own button; with no flag set the location always
    /// shows.
    /// </summary>
    public bool showIfHasItem;
    public bool showIfHoldingItem;
    public bool showIfHasKey;
    public bool hideIfHasItem;
    public bool hideIfHoldingItem;
    public bool hideIfHasKey;

    public Item requiredItem;
    public Key requiredKey;

    //declare music varitables to add
    public AudioClip music;

    //declare bools
    public bool changeMusic;
    public bool pauseMusic;
    public bool unpauseMusic;
}
