// Starts the game and reads commands from standard input until it ends or the game quits.
static class Program
{
    static void Main()
    {
        GameHost.Boot();
        GameHost.Run(System.Console.In);
    }
}
