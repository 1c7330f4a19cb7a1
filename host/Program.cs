// Starts the game as Unity's player would and reads the player's input, one command a line, from
// standard input; the game's Quit or the end of input ends it.
using System;

public static class Program
{
    public static void Main()
    {
        var host = new GameHost();
        string line;
        while (!host.Done && (line = Console.ReadLine()) != null)
            host.Execute(line);
    }
}
