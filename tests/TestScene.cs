/*
 * Starts a session on the example's scene with its own PlayerPrefs file, as a fresh start of the game.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public class TestScene
{
    public readonly StringWriter Output = new StringWriter();
    public readonly StringWriter Log = new StringWriter();
    public readonly Session Session;

    public TestScene(params string[] prefs)
    {
        string file = Path.Combine(AppContext.BaseDirectory, "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
        File.WriteAllLines(file, prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
        while (AVAndroidInterface.Dialogs.IsShowingDialog())
        {
            AVAndroidInterface.Dialogs.Answer(false);
        }
        GameData.ResetRun();
        GameData.GameState = GameState.MainMenu;
        Console.SetError(Log);
        Session = new Session(Output);
    }

    public TestScene Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Session.Run(line);
        }
        return this;
    }

    public string Show(string path)
    {
        Output.GetStringBuilder().Clear();
        Session.Show(path);
        return Output.ToString();
    }

    public string[] Lines(string start)
    {
        return Log.ToString().Split('\n').Where(line => line.StartsWith(start)).ToArray();
    }

    public static T Find<T>(string path) where T : Component
    {
        return Session.Find(path).GetComponent<T>();
    }
}
