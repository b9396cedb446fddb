/*
 * Lets xUnit test classes drive the game through its text commands and inspect its objects. xUnit
 * creates a fresh instance for each test, so the constructor first resets money, bought items,
 * tutorial progress, input, time scale and saved preferences. Start and Do then return everything
 * the game printed while they ran.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes with its commands; the game's statics are set anew for each test.</summary>
public abstract class Play
{
    protected Play()
    {
        MoneyHandler.money = 1600;
        Coals_Controller.monies = 1600;
        Coals_Controller.boughtItems.Clear();
        TutorialsManager.TutorialsCompleted = 0;
        GameManager.inputEnabled = true;
        Time.timeScale = 1;
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("HasSound", 1);
    }

    protected static string Start(string scene = "Intro")
    {
        return Capture(() => Program.Start(scene));
    }

    protected static string Do(params string[] commands)
    {
        return Capture(() => Array.ForEach(commands, Program.Run));
    }

    private static string Capture(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            act();
        }
        finally
        {
            // Restored in finally, so a command that throws does not leave later output going into
            // a writer nobody reads.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static GameObject Find(string name)
    {
        return Engine.objects.Find(o => o.name == name);
    }

    protected static T Get<T>(string name)
    {
        return Find(name).GetComponent<T>();
    }

    protected static string Take(string tool)
    {
        return Do("go " + tool, "key E", "wait 1");
    }

    /// <summary>Breaks seams Coal1..Coal{count} with the pickaxe; returns the screens.</summary>
    protected static string Break(int count)
    {
        string screens = Take("Pickaxe");
        for (int i = 1; i <= count; i++)
        {
            // Seams are visited in order by name, so the scene must contain Coal1 through
            // Coal{count}; a count of zero only takes the tool.
            screens += Do("go Coal" + i, "mouse 1");
        }
        return screens;
    }

    /// <summary>Takes the shovel and the barrow, then digs seams Coal1..Coal{count}; returns the screens.</summary>
    protected static string Dig(int count)
    {
        string screens = Take("Shovel") + Do("go WheelBarrow", "key E");
        for (int i = 1; i <= count; i++)
        {
            screens += Do("go Coal" + i, "mouse 1");
        }
        return screens;
    }
}
