// The start: plays Unity's part for the game from the first scene to an open main menu and its first daily pop-up, printing the log.
using System;
using UnityEngine;

static class Program
{
    static int Main()
    {
        bool open = Scenes.RunToMainMenu(Console.WriteLine);
        if (!open) Console.WriteLine("[start] the main menu did not open");
        else
        {
            Engine.Steps(100);
            Console.WriteLine("[start] frame " + Time.frameCount + ": the online reward panel is open over the main menu: "
                + (PanelOnlineReward.self != null && PanelOnlineReward.self.gameObject.activeInHierarchy && PanelMainMenu.bePanelActive()));
        }
        return open ? 0 : 1;
    }
}
