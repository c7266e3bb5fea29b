// The start: builds the game's scene (Unity's part) and plays it from the commands typed on standard input.
using System;

public static class Program
{
    public static void Main()
    {
        SceneBuilder.Build(null);
        string line;
        while ((line = Console.ReadLine()) != null)
            Commands.Run(line, Console.Out);
    }
}
