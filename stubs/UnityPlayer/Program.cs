// The start: plays Unity's part for the game from the first scene to an open main menu, printing the log.
using System;

static class Program
{
    static int Main()
    {
        bool open = Scenes.RunToMainMenu(Console.WriteLine);
        if (!open) Console.WriteLine("[start] the main menu did not open");
        return open ? 0 : 1;
    }
}
