// The menus' part of the scenes and inspector (see Scenes.cs): the panels loaded by path, the engagement and shop tables,
// and the menu panels' slots.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The menus' prefabs loaded by path.</summary>
    static void MenuPrefabs()
    {
    }

    /// <summary>The menus' inspector tables on GameData's managers.</summary>
    static void MenuTables(GameObject gameData)
    {
    }

    /// <summary>The menu panels' slots and tables, as their prefabs hold them.</summary>
    static void MenuPanels(Transform canvas)
    {
    }
}
