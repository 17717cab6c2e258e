/*
 * Plays each of the game's jobs end to end from the start scene, one test per job, through the
 * PlayTest helpers. Each test clicks objects by name, moves game time on with Engine.Run, and
 * reads back shown text, sprite names, GameManager state and stored PlayerPrefs. Every test starts
 * from a fresh scene load with its own prefs file, so a test can seed PlayerPrefs before its first
 * click. Answers are picked through Choice by their Answer status, not by slot, so a test passes
 * wherever the right answer lands.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game, from the start of play's scene.</summary>
public class JobTests : PlayTest
{
    [Fact]
    public void StartShowsSixCategoriesInTwoColumns()
    {
        // The loop puts even i at x -1.4 and odd i at x 1.4, and integer division i / 2 picks the
        // row. For i = 5 that gives y = 2.4 - 2 * 2 = -1.6.
        for (int i = 0; i < 6; i++)
        {
            Vector3 pos = Game.allTheLoai[i].transform.position;
            Assert.True(Shown(Game.allTheLoai[i].name));
            Assert.Equal(i % 2 == 0 ? -1.4f : 1.4f, pos.x, 3);
            Assert.Equal(2.4f - i / 2 * 2f, pos.y, 3);
        }
        Assert.True(Shown("Sound") && Shown("MoreGames"));
        Assert.False(Shown("Back"));
    }

    [Fact]
    public void CategoryShowsItsDifficultiesAndBestScores()
    {
        // The best is seeded before the click, so the labels read PlayerPrefs when the difficulty
        // screen opens. The 7 sits in the middle of the expected array, which is the Hard slot.
        PlayerPrefs.SetInt(StringManager.BangCuuChuongHard, 7);
        Click("MultiplicationTable");
        Assert.Equal("Multiplication Table", Text("txtNameTabDoKho"));
        Assert.Equal(new[] { "BEST: 0", "BEST: 7", "BEST: 0" }, new[] { Text("EasyBestText"), Text("HardBestText"), Text("TrainBestText") });
        Assert.True(Shown("ViewTable"));
        // Back then Balance switches category, and ViewTable is only shown for the multiplication
        // table.
        Click("Back", "Balance");
        Assert.Equal("Balance", Text("txtNameTabDoKho"));
        Assert.False(Shown("ViewTable"));
    }

    [Fact]
    public void BackAndSpaceGoBack()
    {
        // After one right answer in Train, Back must drop to the difficulty screen with the score
        // reset to 0.
        Click("QuickMathematic", "Back");
        Assert.True(Shown("QuickMathematic"));
        Click("QuickMathematic", "Train");
        AnswerRight();
        Click("Back");
        Assert.Equal(STATEGAME.SELECTDOKHO, Game.curState);
        Assert.Equal("SCORE:0", Text("txtScore"));
        Click("Easy");
        // During a round Space goes straight to the category screen, past the difficulty screen.
        Scene.Space();
        Assert.Equal(STATEGAME.SELECTLOAIGAME, Game.curState);
        Assert.True(Shown("QuickMathematic") && !Shown("Question"));
    }

    [Fact]
    public void QuickMathematicTypesTheQuestionAndScores()
    {
        Click("QuickMathematic", "Easy");
        GameObject right = Choice(RESULT.TRUE);
        // Tap adds no game time, so the second tap comes while the first is still being handled. A
        // score of 1 shows that the answer counts once.
        Tap(right.name);
        Tap(right.name);
        Assert.Equal("imageGreen", SpriteOf(right));
        Assert.Equal("SCORE:1", Text("txtScore"));
        Assert.Equal(1, PlayerPrefs.GetInt(StringManager.QuickMathEasy, 0));
        // At 0.55 s the next question has come up and is still being typed out through
        // maxVisibleCharacters; one more second shows it whole.
        Engine.Run(0.55f);
        TMP_Text question = Scene.Find("txtQuestion").GetComponent<TMP_Text>();
        Assert.InRange(question.maxVisibleCharacters, 0, question.text.Length - 1);
        Engine.Run(1f);
        Assert.Equal(question.text.Length, question.maxVisibleCharacters);
        Assert.Equal(4, Game.allAnsFour.Count(b => SpriteOf(b) == "imageDefault" && b.activeInHierarchy));

        // A wrong pick shows green on the right button and red on the chosen one, opens the
        // continue prompt and keeps the score.
        right = Choice(RESULT.TRUE);
        GameObject wrong = Choice(RESULT.FALSE);
        Click(wrong.name);
        Assert.Equal(("imageGreen", "imageRed"), (SpriteOf(right), SpriteOf(wrong)));
        Assert.True(Shown("AskWatchAds"));
        Assert.Equal("SCORE:1", Text("txtScore"));
    }

    [Fact]
    public void TrueFalseRightWhenTheSumHolds()
    {
        Click("TrueFalse", "Train");
        // Division is checked as a == b * c, so no integer division truncates. The True button is
        // the right one exactly when the equation holds.
        Match m = Regex.Match(Text("txtQuestion"), @"^(\d+)([-+x÷])(\d+)=(\d+)$");
        Assert.True(m.Success);
        int a = int.Parse(m.Groups[1].Value), b = int.Parse(m.Groups[3].Value), c = int.Parse(m.Groups[4].Value);
        bool holds = m.Groups[2].Value switch { "+" => a + b == c, "-" => a - b == c, "x" => a * b == c, _ => a == b * c };
        Assert.Equal(holds ? "True" : "False", Choice(RESULT.TRUE).name);
        AnswerRight();
        Assert.Equal("SCORE:1", Text("txtScore"));
    }

    [Fact]
    public void MultiplicationTableQuizKeepsOperandsInOneToTen()
    {
        Click("MultiplicationTable", "Easy");
        // Over twenty questions the hidden slot, shown as ?, may sit at any of the three places,
        // while both factors stay in 1..10.
        for (int i = 0; i < 20; i++)
        {
            Assert.Matches(@"^(\d+|\?)x(\d+|\?)=(\d+|\?)$", Text("txtQuestion"));
            Assert.InRange(Question.share.a, 1, 10);
            Assert.InRange(Question.share.b, 1, 10);
            Assert.True(Shown("Ans0"));
            AnswerRight();
        }
        Assert.Equal("SCORE:20", Text("txtScore"));
    }

    [Fact]
    public void BalanceComparesTheTwoNumbers()
    {
        Click("Balance", "Hard");
        // Balance shows a?b, and the right button names how a relates to b.
        Match m = Regex.Match(Text("txtQuestion"), @"^(\d+)\?(\d+)$");
        int a = int.Parse(m.Groups[1].Value), b = int.Parse(m.Groups[2].Value);
        Assert.Equal(a > b ? "Greater" : a == b ? "Equal" : "Less", Choice(RESULT.TRUE).name);
        AnswerRight();
        Assert.Equal("SCORE:1", Text("txtScore"));
    }

    [Fact]
    public void InputMathFillsTheSlotsFromTheKeypad()
    {
        Click("InputMath", "Train");
        string question = Question.share.strQuestion;
        // The hidden part is sl question marks starting at posStart. Typing fills it from there,
        // and Clear restores the first string.
        Assert.Equal(new string('?', Question.share.sl), question.Substring(Question.share.posStart, Question.share.sl));
        Click("Key7");
        Assert.Equal('7', Question.share.strQuestion[Question.share.posStart]);
        Click("Clear");
        Assert.Equal(question, Question.share.strQuestion);
        // Key names come from the digits of res, so res 42 taps Key4 then Key2.
        Click(Question.share.res.ToString().Select(d => "Key" + d).ToArray());
        // Two submits in one frame, then half a second, still score 1, and a new question with a ?
        // is up.
        Tap("Submit");
        Tap("Submit");
        Engine.Run(0.5f);
        Assert.Equal("SCORE:1", Text("txtScore"));
        Assert.Contains('?', Question.share.strQuestion);
    }

    [Fact]
    public void AllCategoriesDrawsEachQuestionFromThePlayModes()
    {
        Click("AllCategories", "Train");
        for (int i = 0; i < 12; i++)
        {
            // The check assumes the play modes sit between QUICKMATH and INPUTMATH in the enum.
            Assert.InRange((int)Game.curState, (int)STATEGAME.QUICKMATH, (int)STATEGAME.INPUTMATH);
            AnswerRight();
        }
        Assert.Equal("SCORE:12", Text("txtScore"));
        Assert.Equal(12, PlayerPrefs.GetInt(StringManager.AllTheLoaiTrain, 0));

        // Back during the half second before the next question stays on the difficulty screen.
        while (Game.curState == STATEGAME.INPUTMATH)
        {
            // InputMath questions are answered past, so the next question has a choice button to
            // tap.
            AnswerRight();
        }
        Tap(Choice(RESULT.TRUE).name);
        Tap("Back");
        Engine.Run(1f);
        Assert.Equal(STATEGAME.SELECTDOKHO, Game.curState);
    }

    [Fact]
    public void ViewTableStepsThroughTheTables()
    {
        Click("MultiplicationTable", "ViewTable");
        // MoveLeft on the first table stays there, and two MoveRight steps reach table 3, whose
        // last line is 3 x 10 = 30.
        Assert.Equal("1 x 1 = 1", Text("txtBangCuuChuong").Split('\n')[0]);
        Click("MoveLeft");
        Assert.StartsWith("1 x 1 = 1", Text("txtBangCuuChuong"));
        Click("MoveRight", "MoveRight");
        Assert.EndsWith("3 x 10 = 30", Text("txtBangCuuChuong"));
    }

    [Fact]
    public void ClockAndDogRunOutIntoTheContinuePrompt()
    {
        // On Hard, after 2 s the dog has moved right and the seconds shown are below 5. By 4.5 s
        // the prompt is up and the dog stands at x -2.4.
        Click("QuickMathematic", "Hard");
        Assert.True(Shown("txtShowTime"));
        float dogX = Scene.Find("Dog").transform.position.x;
        Engine.Run(2f);
        Assert.True(Scene.Find("Dog").transform.position.x > dogX);
        Assert.True(int.Parse(Text("txtShowTime")) < 5);
        Engine.Run(2.5f);
        Assert.True(Shown("AskWatchAds"));
        Assert.Equal(-2.4f, Scene.Find("Dog").transform.position.x, 3);

        // Easy allows more time: still playing after 11 s, prompt up by 14.5 s.
        Click("Back", "Easy");
        Engine.Run(11f);
        Assert.True(Shown("Question"));
        Engine.Run(3.5f);
        Assert.True(Shown("AskWatchAds"));

        // InputMath Hard sets maxTime to 15.
        Click("Back", "Back", "InputMath", "Hard");
        Assert.Equal(15, Game.maxTime);
    }

    [Fact]
    public void InputMathTrainRunsNoCountdown()
    {
        Click("InputMath", "Train");
        // Train shows no time, and 30 s later the same question is still up.
        Assert.Equal(string.Empty, Text("txtShowTime"));
        string question = Question.share.strQuestion;
        Engine.Run(30f);
        Assert.True(Shown("Question"));
        Assert.Equal(question, Question.share.strQuestion);
    }

    [Fact]
    public void GameOverShowsTheScoreAndRetryStartsAgain()
    {
        Click("Balance", "Easy");
        AnswerRight();
        AnswerRight();
        // NoThanks ends the round. GameOver shows 2, and Retry restarts the same mode and
        // difficulty from 0.
        Click(Choice(RESULT.FALSE).name, "NoThanks");
        Assert.True(Shown("GameOver"));
        Assert.Equal("2", Text("txtDislayScore"));
        Click("Retry");
        Assert.Equal((STATEGAME.BALANCE, DOKHOGAME.EASY, "SCORE:0"), (Game.curState, Game.doKho, Text("txtScore")));
        Assert.True(Shown("Greater"));
    }

    [Fact]
    public void WatchingAnAdContinuesWithTheScoreKept()
    {
        Click("TrueFalse", "Easy");
        AnswerRight();
        // Watch goes on in the same mode with the score kept.
        Click(Choice(RESULT.FALSE).name, "Watch");
        Assert.Equal((STATEGAME.TRUEFALSE, "SCORE:1"), (Game.curState, Text("txtScore")));
        Assert.True(Shown("True"));
        // The ad is used up: the next wrong answer ends the round.
        Click(Choice(RESULT.FALSE).name);
        Assert.True(Shown("GameOver"));
    }

    [Fact]
    public void BestScoresPersistToTheNextRun()
    {
        Click("InputMath", "Easy");
        AnswerRight();
        // Scene.Load reads the same prefsPath again, so the best of 1 comes back from the file,
        // where the key and value are joined by =.
        Scene.Load();
        Click("InputMath");
        Assert.Equal("BEST: 1", Text("EasyBestText"));
        Assert.Contains("NhapSoEasy=1", File.ReadAllText(prefsPath));
    }

    [Fact]
    public void SoundButtonTurnsTheSoundsOffAndOn()
    {
        // Sounds are reported as console lines, so the output is captured, and finally restores
        // Console.Out even when a click fails.
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Click("Sound");
            Assert.Equal("imageTatSound", Scene.Find("Sound").GetComponent<UnityEngine.UI.Image>().sprite.name);
            // Of these five clicks, only two play a sound, as the two captured lines show.
            Click("Balance", "Back", "Sound", "TrueFalse");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Equal("imageBatSound", Scene.Find("Sound").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal(new[] { "sound: click", "sound: click" }, output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void MoreGamesOpensTheStorePage()
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        // Opening a link is reported on the console as an open: line.
        Click("MoreGames");
        Console.SetOut(console);
        Assert.Contains("open: https://play.google.com/store/apps/developer?id=Example+Studio", output.ToString());
    }

    [Fact]
    public void CameraFollowsTheAspectAndTheBackgroundFillsIt()
    {
        // The size is 5 scaled by 1.78 over 1.67, about 5.329. The background takes the view
        // height 2 * size and that height times 1080/1920 as its width.
        float size = Camera.main.orthographicSize;
        Assert.Equal(1.78f * 5f / 1.67f, size, 4);
        Vector3 scale = Scene.Find("Background").transform.localScale;
        Assert.Equal(size * 2f * 1080f / 1920f, scale.x, 4);
        Assert.Equal(size * 2f, scale.y, 4);
    }
}
