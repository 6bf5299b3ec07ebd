/*
 * Starts a session on the example's scene with its own PlayerPrefs file, as a fresh start of the game.
 */
using System;
using System.IO;
using System.Linq;
using AVAndroidInterface;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TestScene
{
    /// <summary>
    /// Collects all text written to standard error once the constructor redirects it, so Lines can
    /// read it back.
    /// </summary>
    private readonly StringWriter m_Log = new StringWriter();
    private readonly Session m_Session;

    public TestScene(params string[] prefs)
    {
        // Each instance writes its prefs to its own GUID-named file, so tests never share a
        // PlayerPrefs file.
        string file = Path.Combine(AppContext.BaseDirectory, "prefs-" + Guid.NewGuid().ToString("N") + ".txt");
        File.WriteAllLines(file, prefs);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
        // Answers false to each open dialog until none is showing, before the static game state
        // below is reset.
        while (Dialogs.IsShowingDialog())
        {
            Dialogs.Answer(false);
        }
        GameData.ResetRun();
        GameData.GameState = GameState.MainMenu;
        GameData.IsInTutorial = false;
        GameConstants.hasCompletedMeters = false;
        // Replaces the process-wide error writer, so anything written to Console.Error afterwards
        // lands in m_Log.
        Console.SetError(m_Log);
        m_Session = new Session(TextWriter.Null);
    }

    /// <summary>
    /// Runs the lines in order and returns this, so calls can be chained.
    /// </summary>
    public TestScene Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            m_Session.Run(line);
        }
        return this;
    }

    public string[] Lines(string start)
    {
        // Splits on '\n' only, so "\r\n" output keeps a trailing '\r'; an empty start matches
        // every line, including a trailing empty one.
        return m_Log.ToString().Split('\n').Where(line => line.StartsWith(start)).ToArray();
    }

    public static T Find<T>(string path) where T : Component
    {
        return Session.Find(path).GetComponent<T>();
    }

    public static string Text(string path)
    {
        return Find<UILabel>(path).text;
    }

    /// <summary>
    /// False when the object or any of its parents is inactive.
    /// </summary>
    public static bool Showing(string path)
    {
        return Session.Find(path).activeInHierarchy;
    }
}
