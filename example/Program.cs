using System.IO;

// The start: what the Unity player does, run from a command line.
// Usage: Example [--prefs <file>] [--seed <n>] [--fight SimpleFight|AddBites] [command file]   (commands from stdin without a file)
public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = null, file = null;
        int seed = -1;
        var fight = BitesManager.gameMode.SimpleFight;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs") prefs = args[++i];
            else if (args[i] == "--seed") seed = int.Parse(args[++i]);
            else if (args[i] == "--fight") fight = System.Enum.Parse<BitesManager.gameMode>(args[++i]);
            else file = args[i];
        }
        Host.Start(prefs, seed, fight);
        TextReader input = file != null ? new StreamReader(file) : System.Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            Host.Run(line);
        }
    }
}
