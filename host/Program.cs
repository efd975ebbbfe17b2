using System;

/// <summary>
/// The start: loads the game's scene and reads one command a line from standard input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Game game = new Game();
        Console.Write(game.Screen());
        string line;
        while (!Game.Quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "") continue;
            Console.WriteLine("> " + line);
            Console.Write(game.Run(line));
        }
    }
}
