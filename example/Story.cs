/*
 * Creates the story's sprites, clips and assets as static readonly fields, which C# initializes in
 * the order written before the static constructor body runs, so the constructor can link any of
 * them to any other. The constructor fills lines, choices, options, locations and scene menus and
 * chains them through nextLine fields: the harbour conversation runs from welcome to willYouGo,
 * whose three choices all reach offYouGo. Line, Choice and Menu set the fields each kind of asset
 * needs. Game and Stage read these fields when they build each scene.
 */
using UnityEngine;

/// <summary>
/// A small story, made in code as the editor would make its assets: a conversation at the harbour,
/// its scene menu, two locations to travel to, and the island, an area that is a scene of its own.
/// </summary>
public static class Story
{
    public static readonly Sprite harbour = Art<Sprite>("harbour");
    public static readonly Sprite lighthouse = Art<Sprite>("lighthouse");
    public static readonly Sprite market = Art<Sprite>("market");
    /// <summary>
    /// islandShore is both the island area's background and the background Game passes to
    /// Stage.Build for the island scene.
    /// </summary>
    public static readonly Sprite islandShore = Art<Sprite>("island");
    public static readonly Sprite keeper = Art<Sprite>("keeper");
    public static readonly Sprite mara = Art<Sprite>("mara");

    public static readonly AudioClip theme = Art<AudioClip>("harbour theme");
    public static readonly AudioClip storm = Art<AudioClip>("storm");
    public static readonly AudioClip waves = Art<AudioClip>("waves");
    public static readonly AudioClip islandTheme = Art<AudioClip>("island theme");
    public static readonly AudioClip hover = Art<AudioClip>("hover");
    public static readonly AudioClip click = Art<AudioClip>("click");

    public static readonly Item lantern = Asset<Item>("Lantern");
    public static readonly Item letter = Asset<Item>("Letter");
    public static readonly Key brassKey = Asset<Key>("Brass key");
    public static readonly Area island = Asset<Area>("Island");

    public static readonly DialogueLine welcome = Asset<DialogueLine>("welcome");
    public static readonly DialogueLine takeLantern = Asset<DialogueLine>("takeLantern");
    public static readonly DialogueLine takeLetter = Asset<DialogueLine>("takeLetter");
    public static readonly DialogueLine willYouGo = Asset<DialogueLine>("willYouGo");
    public static readonly DialogueLine haveKey = Asset<DialogueLine>("haveKey");
    public static readonly DialogueLine haveLantern = Asset<DialogueLine>("haveLantern");
    public static readonly DialogueLine offYouGo = Asset<DialogueLine>("offYouGo");
    public static readonly DialogueLine readLetterLine = Asset<DialogueLine>("readLetterLine");
    public static readonly DialogueLine noKeyLine = Asset<DialogueLine>("noKeyLine");
    public static readonly DialogueLine arrival = Asset<DialogueLine>("arrival");
    public static readonly DialogueLine sand = Asset<DialogueLine>("sand");

    public static readonly Option readLetter = Asset<Option>("readLetter");
    public static readonly Option askKey = Asset<Option>("askKey");
    public static readonly Option lookAround = Asset<Option>("lookAround");
    public static readonly Option inventory = Asset<Option>("inventory");
    public static readonly Option travel = Asset<Option>("travel");
    public static readonly Option areas = Asset<Option>("areas");

    public static readonly Location lighthouseLocation = Asset<Location>("lighthouseLocation");
    public static readonly Location marketLocation = Asset<Location>("marketLocation");

    public static readonly SceneOptions harbourOptions = Asset<SceneOptions>("harbourOptions");
    public static readonly SceneOptions lighthouseOptions = Asset<SceneOptions>("lighthouseOptions");
    public static readonly SceneOptions marketOptions = Asset<SceneOptions>("marketOptions");
    public static readonly SceneOptions islandOptions = Asset<SceneOptions>("islandOptions");

    static Story()
    {
        lantern.itemName = "Lantern";
        lantern.itemSprite = Art<Sprite>("lantern");
        letter.itemName = "Letter";
        letter.itemSprite = Art<Sprite>("letter");
        brassKey.keyName = "Brass key";
        // Game registers the island's scene under this areaName, so it is the name Host.LoadScene
        // must be given to build the island.
        island.areaName = "Island";
        island.background = islandShore;

        // The conversation the harbour opens on: the keeper fades in, hands over two items, a key
        // and the island, and changes, pauses and resumes the music on the way.
        Line(welcome, "Keeper", "Welcome to the harbour, stranger.", keeper, takeLantern);
        welcome.fadeInSprite = true;
        Line(takeLantern, "Keeper", "A storm is coming. Take this lantern.", keeper, takeLetter);
        takeLantern.item = lantern;
        takeLantern.music = storm;
        takeLantern.changeMusic = true;
        Line(takeLetter, "Keeper", "And this letter, with the key it speaks of.", keeper, willYouGo);
        takeLetter.item = letter;
        takeLetter.key = brassKey;
        // This pause is matched by unpauseMusic on offYouGo, which every answer to willYouGo leads
        // to.
        takeLetter.pauseMusic = true;
        Line(willYouGo, "Keeper", "Will you take them to the island?", keeper, null);
        // willYouGo has no nextLine; its choices take that place, each naming its own next line.
        willYouGo.hasChoices = true;
        willYouGo.choices = new[]
        {
            Choice("Of course.", offYouGo),
            Choice("I have the key, after all.", haveKey),
            Choice("Not without a lantern.", haveLantern)
        };
        // By their order in the array, choices[1] is the key answer and choices[2] the lantern
        // answer; choices[0] has no condition.
        willYouGo.choices[1].showIfHasKey = true;
        willYouGo.choices[1].requiredKey = brassKey;
        willYouGo.choices[2].hideIfHasItem = true;
        willYouGo.choices[2].requiredItem = lantern;
        // haveKey has a null charSprite, so no character sprite is given for the player's own
        // line.
        Line(haveKey, "You", "I have the key, so I will go.", null, offYouGo);
        Line(haveLantern, "Keeper", "You have one already.", keeper, offYouGo);
        Line(offYouGo, "Keeper", "Then the island is yours. Farewell.", keeper, null);
        offYouGo.fadeOutSprite = true;
        offYouGo.area = island;
        offYouGo.unpauseMusic = true;

        // These four lines end with no nextLine or choices and are reached from outside the
        // opening chain: readLetterLine from readLetter, noKeyLine from askKey, arrival from
        // lighthouseLocation and sand from lookAround.
        Line(readLetterLine, "Letter", "Meet me at the lighthouse. - M.", null, null);
        Line(noKeyLine, "Keeper", "Come back when the storm has passed.", keeper, null);
        Line(arrival, "Mara", "You came through the storm!", mara, null);
        arrival.fadeInSprite = true;
        Line(sand, "You", "Nothing but sand and gulls.", null, null);

        readLetter.optionName = "Read the letter";
        readLetter.nextLine = readLetterLine;
        // Each condition flag here is paired with the requiredItem or requiredKey set beside it:
        // the letter for readLetter, the brass key for askKey.
        readLetter.showIfHasItem = true;
        readLetter.requiredItem = letter;
        askKey.optionName = "Ask for a key";
        askKey.nextLine = noKeyLine;
        askKey.hideIfHasKey = true;
        askKey.requiredKey = brassKey;
        lookAround.optionName = "Look around";
        lookAround.nextLine = sand;
        inventory.optionName = "Inventory";
        // Inventory, travel and areas have no nextLine; they reach every scene through Stage's
        // genericOptions rather than through a Menu call.
        inventory.itemMenu = true;
        travel.optionName = "Travel";
        travel.locationManu = true;
        // Travel lists both locations in this order; which of them is offered depends on the
        // held-item conditions set below.
        travel.locations = new[] { lighthouseLocation, marketLocation };
        areas.optionName = "Areas";
        areas.areaMenu = true;

        // The lighthouse needs the lantern in hand and has its own line and music; the market has
        // neither and is only shown with empty hands.
        lighthouseLocation.locationName = "Lighthouse";
        lighthouseLocation.locationSprite = lighthouse;
        lighthouseLocation.options = lighthouseOptions;
        lighthouseLocation.nextLine = arrival;
        lighthouseLocation.music = waves;
        lighthouseLocation.changeMusic = true;
        lighthouseLocation.showIfHoldingItem = true;
        lighthouseLocation.requiredItem = lantern;
        marketLocation.locationName = "Market";
        marketLocation.locationSprite = market;
        marketLocation.options = marketOptions;
        marketLocation.hideIfHoldingItem = true;
        marketLocation.requiredItem = lantern;

        // Each Menu call fixes the order of a scene's own options, such as readLetter then askKey
        // at the harbour; the market and island menus pass no character sprite.
        Menu(harbourOptions, "The harbour is quiet.", keeper, readLetter, askKey);
        Menu(lighthouseOptions, "The lamp turns slowly.", mara, readLetter);
        Menu(marketOptions, "Stalls close for the storm.", null, askKey);
        Menu(islandOptions, "Waves break on the island.", null, lookAround);
    }

    /// <summary>
    /// Art makes sprites and clips with new and sets only their name; Asset goes through
    /// ScriptableObject.CreateInstance, so only ScriptableObject types fit it.
    /// </summary>
    static T Art<T>(string name) where T : Object, new()
    {
        return new T { name = name };
    }

    static T Asset<T>(string name) where T : ScriptableObject, new()
    {
        T asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    static void Line(DialogueLine line, string speaker, string text, Sprite sprite, DialogueLine next)
    {
        line.characterName = speaker;
        line.line = text;
        line.charSprite = sprite;
        // Every line made here gets the same textSpeed of .05; scene menus get .02 in Menu.
        line.textSpeed = .05f;
        line.nextLine = next;
    }

    static Choice Choice(string name, DialogueLine next)
    {
        // The choice asset is named after its label, and ChoiceName holds the same text.
        Choice choice = Asset<Choice>(name);
        choice.ChoiceName = name;
        choice.nextLine = next;
        return choice;
    }

    static void Menu(SceneOptions menu, string line, Sprite sprite, params Option[] options)
    {
        menu.sceneLine = line;
        menu.textSpeed = .02f;
        menu.initialCharSprite = sprite;
        menu.options = options;
    }
}
