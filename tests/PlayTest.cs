using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads play's scene with its own PlayerPrefs file and drives it as a player: taps through the
/// engine's input, game time through its loop.
/// </summary>
public abstract class PlayTest : IDisposable
{
    protected readonly string prefsPath = Path.Combine(Path.GetTempPath(), "mathgame-" + Guid.NewGuid() + ".txt");

    protected PlayTest()
    {
        PlayerPrefs.path = prefsPath;
        Scene.Load();
    }

    public void Dispose()
    {
        File.Delete(prefsPath);
    }

    protected static GameManager Game
    {
        get { return GameManager.share; }
    }

    protected static void Click(params string[] names)
    {
        foreach (string name in names)
        {
            Assert.Null(Scene.Click(name));
        }
    }

    /// <summary>One frame with a tap on the named object; no game time after it.</summary>
    protected static void Tap(string name)
    {
        Engine.Step(Camera.main.WorldToScreenPoint(Scene.Find(name).transform.position));
    }

    protected static string Text(string name)
    {
        return Scene.Find(name).GetComponent<TMP_Text>().text;
    }

    protected static bool Shown(string name)
    {
        return Scene.Find(name).activeInHierarchy;
    }

    protected static string SpriteOf(GameObject button)
    {
        return button.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name;
    }

    /// <summary>The shown answer button whose status is TRUE or FALSE.</summary>
    protected static GameObject Choice(RESULT status)
    {
        return Game.allAnsFour.Concat(Game.allAnsTrueFalse).Concat(Game.allAnsSoSanh)
            .First(b => b.activeInHierarchy && b.GetComponent<Answer>().status == status);
    }

    /// <summary>Taps the right answer of the shown question, in whichever mode it is, and waits
    /// until the next one has slid in.</summary>
    protected static void AnswerRight()
    {
        if (Game.curState == STATEGAME.INPUTMATH)
        {
            Click(Question.share.res.ToString().Select(d => "Key" + d).Append("Submit").ToArray());
        }
        else
        {
            Click(Choice(RESULT.TRUE).name);
        }
        Engine.Run(0.5f);
    }
}
