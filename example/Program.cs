using System;

// The start: the harbour scene, opened on its conversation, played from commands on standard input.
Console.WriteLine(Game.Usage);
Game game = new Game(Story.welcome);
Console.WriteLine(game.Screen());
for (string command = Console.ReadLine(); command != null && command.Trim() != "quit"; command = Console.ReadLine())
{
    Console.WriteLine(game.Run(command));
}
