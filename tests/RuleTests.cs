/*
 * Checks the show and hide flags that gate choices, scene options and locations. Flagged builds
 * one asset per flag name, and Give puts the player in the state where just the show-flag assets,
 * or just the hide-flag assets, should be drawn. Each theory compares the drawn labels with the
 * list Give returns, and the unflagged asset is expected in both cases.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// "no flag" matches no field, so its asset gets no flag set and should always be drawn.
    /// </summary>
    static readonly string[] Flags =
    {
        "showIfHasItem", "hideIfHasItem", "showIfHasKey", "hideIfHasKey", "showIfHoldingItem", "hideIfHoldingItem", "no flag"
    };

    /// <summary>
    /// One asset per flag, named after it; each needs the lantern or the brass key.
    /// </summary>
    static T[] Flagged<T>(string nameField) where T : ScriptableObject, new()
    {
        return Flags.Select(flag =>
        {
            T asset = ScriptableObject.CreateInstance<T>();
            typeof(T).GetField(nameField).SetValue(asset, flag);
            // GetField returns null for "no flag", so the null-conditional call skips it.
            typeof(T).GetField(flag)?.SetValue(asset, true);
            typeof(T).GetField("requiredItem").SetValue(asset, Story.lantern);
            typeof(T).GetField("requiredKey").SetValue(asset, Story.brassKey);
            return asset;
        }).ToArray();
    }

    /// <summary>
    /// The player has the lantern in the inventory and in hand, and the key; or has nothing.
    /// </summary>
    static string[] Give(Game game, bool everything)
    {
        // With everything given, each show flag's condition holds and each hide flag's fails. For
        // example, showIfHoldingItem passes because itemHold is the lantern. With nothing given,
        // the reverse holds.
        if (everything)
        {
            game.Variables.items.Add(Story.lantern);
            game.Variables.keys.Add(Story.brassKey);
            game.Variables.itemHold = Story.lantern;
            return new[] { "showIfHasItem", "showIfHasKey", "showIfHoldingItem", "no flag" };
        }
        return new[] { "hideIfHasItem", "hideIfHasKey", "hideIfHoldingItem", "no flag" };
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void FlagsGateChoices(bool everything)
    {
        DialogueLine line = ScriptableObject.CreateInstance<DialogueLine>();
        line.line = "Pick one.";
        line.hasChoices = true;
        line.choices = Flagged<Choice>("ChoiceName");
        Game game = new Game(line);
        string[] shown = Give(game, everything);
        // The player's state is set before the click, so the choices drawn once the line finishes
        // see it.
        game.Click();
        game.Wait();
        Assert.Equal(shown, game.Labels);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void FlagsGateSceneOptionsAndEveryGenericOptionFollows(bool everything)
    {
        Game game = new Game(null);
        string[] shown = Give(game, everything);
        SceneOptions options = ScriptableObject.CreateInstance<SceneOptions>();
        options.sceneLine = "";
        options.options = Flagged<Option>("optionName");
        // The scene options are swapped in on the menu, then DrawOptions redraws it from them.
        Game.Find<ScreenMenu>("ScreenManager").sceneOptions = options;
        Game.Find<DialogueManager>("Dialogue").DrawOptions();
        game.Wait();
        Assert.Equal(shown.Concat(new[] { "Inventory", "Travel", "Areas" }), game.Labels);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void FlagsGateLocations(bool everything)
    {
        Game game = new Game(null);
        string[] shown = Give(game, everything);
        // Locations are drawn directly, and the list must end with Back.
        Game.Find<DialogueManager>("Dialogue").DrawLocationOptions(Flagged<Location>("locationName"));
        game.Wait();
        Assert.Equal(shown.Append("Back"), game.Labels);
    }

    [Fact]
    public void AClickMidLineShowsItWholeAndAClickOnAFinishedLineGoesOn()
    {
        Game game = new Game(Story.welcome);
        // The first click finishes the line and the portrait fade at once, and only a second click
        // moves on to the next line.
        game.Click();
        Assert.Equal(Story.welcome.line, game.Text);
        Assert.Equal(1f, game.Character.color.a);
        game.Click();
        Assert.Equal("A", game.Text);
    }
}
