// The start: `dotnet run --project example` plays the game, `-- adtest` opens the SDK's test
// screen. Each line read from standard input is run, followed by 4 s of game time, then the screen
// is printed; at the end of input the application quits.
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] _args)
        {
            Host host = _args.Length > 0 && _args[0] == "adtest" ? Host.AdTest() : Host.Game();
            Engine.Run(4f);
            Console.WriteLine(host.Screen());
            string line;
            while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                host.Execute(line);
                Console.WriteLine(host.Screen());
            }
            if (!Engine.HasQuit) Application.Quit();
        }
    }
}
