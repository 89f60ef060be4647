using System;

namespace Host
{
    // The start: loads scene 0 and reads commands from standard input, one a line, running the
    // game between them, until the input ends or the game quits.
    public static class Program
    {
        public static int Main(string[] args)
        {
            Game game = new Game(Console.WriteLine);
            string line;
            while (!game.Quit && (line = Console.ReadLine()) != null)
                game.Command(line);
            return 0;
        }
    }
}
