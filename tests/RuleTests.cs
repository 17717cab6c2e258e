/*
 * Checks the rules the jobs rest on by calling Question and ScoreManager directly inside a started
 * round: answer generation, InputMath edge cases, the score-driven number range and best-score
 * storage.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : PlayTest
{
    [Fact]
    public void FourAnswersHoldOneRightValueAndThreeDistinctWrongOnes()
    {
        Click("QuickMathematic", "Train");
        for (int i = 0; i < 200; i++)
        {
            // Regenerating 200 times in one round samples many questions. che picks which of a, b
            // and c is hidden, and the right button's text parses to that value.
            Question.share.CreateQuickMath();
            Question q = Question.share;
            int hidden = q.che == 0 ? q.a : q.che == 1 ? q.b : q.c;
            var answers = Game.allAnsFour.Select(b => (b.GetComponent<Answer>().status, value: int.Parse(b.transform.GetChild(1).GetComponent<TMP_Text>().text))).ToList();
            Assert.Equal(hidden, answers.Single(x => x.status == RESULT.TRUE).value);
            int[] wrong = answers.Where(x => x.status == RESULT.FALSE).Select(x => x.value).ToArray();
            // There must be three wrong values, all distinct, not negative and not equal to the
            // hidden one.
            Assert.Equal(3, wrong.Distinct().Count(v => v != hidden && v >= 0));
        }
    }

    [Fact]
    public void InputMathSubmitWithAnEmptySlotIsWrongAndDeleteStopsAtTheFirstSlot()
    {
        Click("InputMath", "Easy");
        string question = Question.share.strQuestion;
        // Delete with nothing typed keeps the string and leaves curPos at posStart, and Submit
        // with an empty slot counts as wrong.
        Click("Delete");
        Assert.Equal((question, Question.share.posStart), (Question.share.strQuestion, Question.share.curPos));
        Click("Submit");
        Assert.Equal(STATEGAME.ASKWATCHADS, Game.curState);
        Assert.Equal("SCORE:0", Text("txtScore"));
    }

    [Fact]
    public void NumberRangeWidensWithTheScore()
    {
        Click("Balance", "Train");
        Assert.Equal((1, 5), (Question.share.minLeft, Question.share.maxRight));
        // A curScore of 45 before the answer moves the range from 1..5 to 3..9 for the next
        // question.
        Game.curScore = 45;
        AnswerRight();
        Assert.Equal((3, 9), (Question.share.minLeft, Question.share.maxRight));
        Assert.InRange(Question.share.a, 3, 9);
    }

    [Fact]
    public void BestScoreIsStoredOnlyWhenHigher()
    {
        Click("TrueFalse", "Hard");
        // The stored 5 stays when the round's 1 is lower, and 6 replaces it.
        ScoreManager.share.SetScore(StringManager.TrueFalseHard, 5);
        AnswerRight();
        Assert.Equal(5, PlayerPrefs.GetInt(StringManager.TrueFalseHard, 0));
        ScoreManager.share.SetScore(StringManager.TrueFalseHard, 6);
        Assert.Equal(6, PlayerPrefs.GetInt(StringManager.TrueFalseHard, 0));
    }
}
