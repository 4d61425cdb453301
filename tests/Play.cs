using Xunit;

// The stand-in engine's scene is one for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The moves of the story's opening, as a player makes them.
/// </summary>
static class Play
{
    public static void Next(Game game)
    {
        game.Wait();
        game.Click();
    }

    /// <summary>
    /// Reads the opening lines and clicks the fully typed line with choices.
    /// </summary>
    public static Game ToChoices()
    {
        Game game = new Game(Story.welcome);
        for (int line = 0; line < 4; line++)
        {
            Next(game);
        }
        game.Wait();
        return game;
    }

    /// <summary>
    /// Picks "Of course." and reads the farewell, which has no next line.
    /// </summary>
    public static Game ToMenu()
    {
        Game game = ToChoices();
        game.Press(1);
        Next(game);
        game.Wait();
        return game;
    }
}
