// Plays one stage from standard input: each line "[N] token..." holds those inputs for N frames (default 1),
// then one line shows what a player sees and hears. Tokens: w a s d r u o p escape shift mouse0 mouse1 mousex=F.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 0 || !Stages.names.Contains(args[0]))
        {
            Console.Error.WriteLine("usage: dotnet run --project examples/Arena -- arena|stage-one|stage-two [SEED]");
            return 2;
        }
        Stages.Load(args[0], args.Length > 1 ? int.Parse(args[1]) : 1);
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null)
        {
            var tokens = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            int frames = 1;
            if (tokens.Count > 0 && int.TryParse(tokens[0], out int count))
            {
                frames = count;
                tokens.RemoveAt(0);
            }
            string axis = tokens.FirstOrDefault(t => t.StartsWith("mousex="));
            float mouseX = axis == null ? 0 : float.Parse(axis.Substring(7), CultureInfo.InvariantCulture);
            var keys = tokens.Where(t => t != axis).Select(t => t == "shift" ? "left shift" : t.StartsWith("mouse") ? "mouse " + t.Substring(5) : t).ToArray();
            for (int i = 0; i < frames && !Host.quit; i++)
            {
                Input.Hold(keys, mouseX);
                Host.Frame();
            }
            Console.WriteLine(Stages.Status());
        }
        return 0;
    }
}
