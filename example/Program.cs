// The start: loads the Menu scene (or the one named on the command line) and runs the player's commands,
// one a line, from standard input until it ends.
using System;

Game.Start(args.Length > 0 ? args[0] : "Menu");
string line;
while ((line = Console.ReadLine()) != null)
{
    try
    {
        string output = Game.Do(line);
        if (output.Length > 0)
        {
            Console.WriteLine(output);
        }
    }
    catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine("bad command: " + line);
    }
}
