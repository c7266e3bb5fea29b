using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Plays the example's scene as a player does: a fresh save folder, typed commands, waits, the screen's texts.</summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string saveDir = Directory.CreateTempSubdirectory("castle-").FullName;

    protected SceneTest()
    {
        // Seeding before Build makes the scene's start-up draws the same on every run.
        UnityEngine.Random.InitState(7);
        SceneBuilder.Build(saveDir);
    }

    /// <summary>Quits and starts the game again on the same save folder.</summary>
    protected void Restart()
    {
        // Reusing saveDir is what carries the saved files into the new session.
        SceneBuilder.Build(saveDir);
    }

    /// <summary>Runs typed commands; returns what they printed (refusals, texts).</summary>
    protected string Run(params string[] lines)
    {
        var output = new StringWriter();
        foreach (string line in lines)
            Commands.Run(line, output);
        return output.ToString();
    }

    /// <summary>What the active text on that object says.</summary>
    protected static string Text(string objectName)
    {
        // Only active objects are found. First throws if no Text has that name.
        return UnityEngine.Object.FindObjectsOfType<Text>().First(t => t.name == objectName).text;
    }

    /// <summary>Starts a battle with a drawn hero.</summary>
    protected void StartBattle()
    {
        // GameStart is refused without a hero, so the draw must come before it.
        Run("MenuController.PressStart", "CreateSoldierManager.CreateSoldierBtn", "MenuController.GameStart");
    }

    public void Dispose()
    {
        Directory.Delete(saveDir, true);
    }
}
