/*
 * Plays the story's opening as a player would, through the Game harness and the Play moves, and
 * checks what the dialogue screen shows after each step: speaker, typed text, buttons, portrait,
 * background, music and held item. Each test builds a new Game, then alternates frames
 * (Host.RunFrame, or Game.Wait to let typing finish) with clicks and button presses. Press and
 * Hover take 1-based positions in the drawn button list, so Press(game.Buttons.Count) is the last
 * button.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class JobTests
{
    /// <summary>
    /// The harbour menu is its one scene option followed by Inventory, Travel and Areas, the
    /// generic options that every scene menu ends with.
    /// </summary>
    static readonly string[] HarbourMenu = { "Read the letter", "Inventory", "Travel", "Areas" };

    [Fact]
    public void OpensOnTheStartingLineElseOnTheSceneMenu()
    {
        // The coroutine types up to its first yield inside the constructor, so the first letter is
        // already shown before any frame runs, and no buttons appear while the line is unfinished.
        Game game = new Game(Story.welcome);
        Assert.Equal("Keeper", game.Speaker);
        Assert.Equal("W", game.Text);
        Assert.Empty(game.Buttons);

        // With no starting line the scene menu is drawn instead of a conversation.
        game = new Game(null);
        game.Wait();
        Assert.Equal("Menu", game.Speaker);
        Assert.Equal(new[] { "Ask for a key", "Inventory", "Travel", "Areas" }, game.Labels);
    }

    [Fact]
    public void TypesALetterEveryTextSpeedUnderTheSpeakerThenClickGoesToTheNextLine()
    {
        // The portrait starts fully transparent and reaches alpha 1 once the line is fully typed.
        Game game = new Game(Story.welcome);
        Assert.Equal(Story.keeper, game.Character.sprite);
        Assert.Equal(0f, game.Character.color.a);
        // With frames of Game.Frame seconds, two frames still show only "W" and the third adds
        // "e".
        Host.RunFrame(Game.Frame);
        Host.RunFrame(Game.Frame);
        Assert.Equal("W", game.Text);
        Host.RunFrame(Game.Frame);
        Assert.Equal("We", game.Text);

        game.Wait();
        Assert.Equal(Story.welcome.line, game.Text);
        Assert.Equal(1f, game.Character.color.a, 3);
        game.Click();
        Assert.Equal("Keeper", game.Speaker);
        Assert.Equal("A", game.Text);
    }

    [Fact]
    public void TypedLinesAddTheirItemsKeyAndArea()
    {
        Game game = Play.ToMenu();
        // Lines typed again, as an option or a location starts them, add nothing twice.
        DialogueManager dialogue = Game.Find<DialogueManager>("Dialogue");
        foreach (DialogueLine line in new[] { Story.takeLetter, Story.offYouGo })
        {
            dialogue.startingLine = line;
            dialogue.StartDialogue();
            game.Wait();
        }
        // Assert.Equal compares in order, so the lantern must come before the letter, and each
        // entry must appear only once.
        Assert.Equal(new[] { Story.lantern, Story.letter }, game.Variables.items);
        Assert.Equal(new[] { Story.brassKey }, game.Variables.keys);
        Assert.Equal(new[] { Story.island }, game.Variables.areas);
    }

    [Fact]
    public void TheSceneMusicPlaysAndLinesChangePauseAndResumeIt()
    {
        // The theme plays from the start. The second line switches to the storm, and the third
        // pauses it. The first choice, reached after the same steps as ToChoices, resumes the
        // storm rather than the theme.
        Game game = new Game(Story.welcome);
        Assert.Equal(Story.theme, game.Music.clip);
        Assert.True(game.Music.isPlaying);
        Play.Next(game);
        Assert.Equal(Story.storm, game.Music.clip);
        Assert.True(game.Music.isPlaying);
        Play.Next(game);
        Assert.False(game.Music.isPlaying);
        Play.Next(game);
        Play.Next(game);
        game.Wait();
        game.Press(1);
        Assert.True(game.Music.isPlaying);
        Assert.Equal(Story.storm, game.Music.clip);
    }

    [Fact]
    public void AFinishedLineWithChoicesDrawsThoseItsFlagsAllowAndAChoiceGoesOn()
    {
        // Only the choices whose flags allow them, given what the player has at this point, are
        // drawn.
        Game game = Play.ToChoices();
        Assert.Equal(new[] { "Of course.", "I have the key, after all." }, game.Labels);
        game.Press(2);
        Assert.Empty(game.Buttons);
        Assert.Equal("You", game.Speaker);
        Assert.Equal("I", game.Text);
    }

    [Fact]
    public void TheSceneMenuStartsAnOptionsConversationAndBackRedrawsIt()
    {
        // The menu line keeps the keeper portrait from the conversation before it.
        Game game = Play.ToMenu();
        Assert.Equal("Menu", game.Speaker);
        Assert.Equal(Story.harbourOptions.sceneLine, game.Text);
        Assert.Equal(Story.keeper, game.Character.sprite);
        Assert.Equal(HarbourMenu, game.Labels);

        // The letter option starts its conversation, and when that line ends the menu is drawn
        // again.
        game.Press(1);
        game.Wait();
        Assert.Empty(game.Buttons);
        Assert.Equal("Letter", game.Speaker);
        Assert.Equal(Story.readLetterLine.line, game.Text);
        Play.Next(game);
        game.Wait();
        Assert.Equal("Menu", game.Speaker);
        Assert.Equal(HarbourMenu, game.Labels);

        // Inventory lists Lantern, Letter and Back, so Press(3) is Back, and a single frame is
        // enough to bring the menu buttons back.
        game.Press(2);
        game.Wait();
        game.Press(3);
        Host.RunFrame(Game.Frame);
        Assert.Equal(HarbourMenu, game.Labels);
        // An option pressed while the menu line is still typed starts its own line alone.
        game.Press(1);
        game.Wait();
        Assert.Equal(Story.readLetterLine.line, game.Text);
    }

    [Fact]
    public void AnItemIsHeldDroppedAndPreviewedWhilePointedAt()
    {
        // The inventory lists each item in order, followed by Back.
        Game game = Play.ToMenu();
        game.Press(2);
        game.Wait();
        Assert.Equal(new[] { "Lantern", "Letter", "Back" }, game.Labels);

        game.Hover(2);
        Assert.Equal(new[] { Story.letter.itemSprite }, game.Previews);
        game.Leave();
        Assert.Empty(game.Previews);

        // Pressing an item holds it, and pressing another swaps it. Pressing the held item again
        // empties the hand and clears the held-item image.
        game.Press(2);
        Assert.Equal(Story.letter, game.Variables.itemHold);
        Assert.Equal(Story.letter.itemSprite, game.HeldItem);
        game.Press(1);
        Assert.Equal(Story.lantern, game.Variables.itemHold);
        game.Press(1);
        Assert.Null(game.Variables.itemHold);
        Assert.Null(game.HeldItem);
    }

    [Fact]
    public void TravelSwapsTheBackgroundMenuLineAndMusic()
    {
        Game game = Play.ToMenu();
        // After the market is picked, the background is swapped and faded in fully, but the storm
        // music keeps playing.
        game.Press(3);
        game.Wait();
        Assert.Equal(new[] { "Market", "Back" }, game.Labels);
        game.Press(1);
        game.Wait();
        Assert.Equal(Story.market, game.Background.sprite);
        Assert.Equal(1f, game.Background.color.a, 3);
        Assert.Equal("Menu", game.Speaker);
        Assert.Equal(Story.marketOptions.sceneLine, game.Text);
        Assert.Equal(Story.storm, game.Music.clip);

        game.Press(1);
        game.Wait();
        game.Press(1);
        game.Press(3);
        game.Wait();
        game.Press(2);
        game.Wait();
        Assert.Equal(new[] { "Lighthouse", "Back" }, game.Labels);
        // Ten frames into the trip to the lighthouse, the market background is still shown and
        // partly faded.
        game.Press(1);
        for (int frame = 0; frame < 10; frame++)
        {
            Host.RunFrame(Game.Frame);
        }
        Assert.Equal(Story.market, game.Background.sprite);
        Assert.True(game.Background.color.a < .9f);
        // A click mid-line stops the fade, and the new background still comes in whole.
        game.Click();
        game.Wait();
        // The arrival line plays before the lighthouse menu, and that menu draws the same labels
        // as the harbour's.
        Assert.Equal(Story.lighthouse, game.Background.sprite);
        Assert.Equal(1f, game.Background.color.a, 3);
        Assert.Equal(Story.waves, game.Music.clip);
        Assert.Equal("Mara", game.Speaker);
        Assert.Equal(Story.arrival.line, game.Text);
        game.Click();
        game.Wait();
        Assert.Equal(Story.lighthouseOptions.sceneLine, game.Text);
        Assert.Equal(HarbourMenu, game.Labels);
    }

    [Fact]
    public void AnAreaLoadsItsSceneAndTheInventoryCarriesOver()
    {
        Game game = Play.ToMenu();
        VariablesAndItems variables = game.Variables;
        // Inventory, then Lantern to hold it, then Back, then Areas, so the lantern is in hand
        // when the island scene loads.
        game.Press(2);
        game.Wait();
        game.Press(1);
        game.Press(3);
        game.Wait();
        game.Press(4);
        game.Wait();
        Assert.Equal(new[] { "Island", "Back" }, game.Labels);

        game.Press(1);
        game.Wait();
        Assert.Equal(Story.islandShore, game.Background.sprite);
        Assert.Equal(Story.islandTheme, game.Music.clip);
        Assert.Equal(Story.islandOptions.sceneLine, game.Text);
        Assert.Equal(new[] { "Look around", "Inventory", "Travel", "Areas" }, game.Labels);
        // After the scene load, the same VariablesAndItems instance is still in use, with its
        // lists and held item unchanged.
        Assert.Same(variables, game.Variables);
        Assert.Equal(new[] { Story.lantern, Story.letter }, variables.items);
        Assert.Equal(new[] { Story.brassKey }, variables.keys);
        Assert.Equal(new[] { Story.island }, variables.areas);
        Assert.Equal(Story.lantern.itemSprite, game.HeldItem);
    }

    [Fact]
    public void EveryButtonPlaysItsHoverAndClickClipsAtHalfVolumeOverTheMusic()
    {
        Game game = Play.ToChoices();
        // Console output is captured so that the effects' log lines can be counted, and the
        // finally block restores it even if a step throws.
        TextWriter console = Console.Out;
        StringWriter heard = new StringWriter();
        Console.SetOut(heard);
        try
        {
            // Play.Next clicks the screen, not a button, so it plays no button sound.
            game.Hover(1);
            game.Press(1);
            Play.Next(game);
            game.Wait();
            // Inventory, Travel and Areas, then in each an item, a location or an area, then Back.
            for (int option = 2; option <= 4; option++)
            {
                game.Hover(option);
                game.Press(option);
                game.Wait();
                game.Hover(1);
                game.Hover(game.Buttons.Count);
                game.Press(game.Buttons.Count);
                game.Wait();
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        // Split count minus one gives the number of occurrences. Hovers are 1 before the loop plus
        // 3 in each of 3 passes, which is 10. Clicks are 1 before the loop plus 2 in each pass,
        // which is 7.
        Assert.Equal(10, heard.ToString().Split("Effects Manager plays hover once at 0.5").Length - 1);
        Assert.Equal(7, heard.ToString().Split("Effects Manager plays click once at 0.5").Length - 1);
        // The effects play over the music without stopping it.
        Assert.True(game.Music.isPlaying);
    }

    [Fact]
    public void ClickIsPressedWhileFireIsHeld()
    {
        // Host.PressFire raises Fire's started event and ReleaseFire raises its canceled event.
        Game game = new Game(Story.welcome);
        Host.PressFire();
        Assert.True(game.FireHeld);
        Host.ReleaseFire();
        Assert.False(game.FireHeld);
    }
}
