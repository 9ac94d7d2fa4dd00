using System;

namespace Player
{
    public static class Program
    {
        /// <summary>
        /// dotnet run --project player [SAVE_FOLDER]; the save folder may also come from GAME_SAVE_DIR.
        /// GAME_DEBUG=1 also prints the game's Debug.Log lines (to standard error).
        /// Reads one command a line until the end of input or until the game quits.
        /// </summary>
        public static int Main(string[] args)
        {
            string save = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? "save";
            UnityEngine.Debug.logToConsole = Environment.GetEnvironmentVariable("GAME_DEBUG") == "1";
            var session = new Session(save, Console.Out);
            string line;
            while (!session.Quit && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                try
                {
                    session.Execute(line);
                }
                catch (ArgumentException e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
            return 0;
        }
    }
}
