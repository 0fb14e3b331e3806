// The levels' part of the scenes and inspector (see Scenes.cs): the chapter table, the level prefabs, the level panels'
// slots, and each chapter scene and "EndLessMode", filled when it loads.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>The level prefabs.</summary>
    static void LevelPrefabs()
    {
    }

    /// <summary>The chapter table and the level's inspector values on GameData's managers.</summary>
    static void ChapterTables(GameObject gameData)
    {
    }

    /// <summary>The level panels' slots, as their prefabs hold them.</summary>
    static void LevelPanels(Transform canvas)
    {
    }

    /// <summary>A level scene's own objects, made when it loads.</summary>
    static void BuildLevelScene(string name)
    {
    }
}
