/*
 * Runs each scene through the same path as the host: build with Scenes.Open, advance with
 * Engine.Run or Scenes.Buttons, then check components, static game state and printed lines. The
 * constructor points Console at a fresh StringWriter so Printed counts only this test's output,
 * and it queues removal of a menu music object kept from an earlier test, which happens in the
 * next frame before the queued scene is built. Engine objects, LearningManager.RolledNumbers and
 * ScoreController.Score are static and shared across tests, so tests run one at a time and set the
 * state they assert on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTests
{
    private readonly StringWriter output = new StringWriter();

    public SceneTests()
    {
        Console.SetOut(output);
        Scenes.Register();
        var music = GameObject.Find("Audio");
        if (music != null)
        {
            UnityEngine.Object.Destroy(music);
        }
    }

    private static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// The argument is a regular expression anchored to a whole line, so "play .*" counts every
    /// play line.
    /// </summary>
    private int Printed(string line) => Regex.Matches(output.ToString(), "^" + line + "$", RegexOptions.Multiline).Count;

    private static void Near(Vector3 expected, Vector3 actual)
    {
        // Positions and scales only match to 3 decimal places because tweens step in 0.02 s
        // frames.
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }

    [Fact]
    public void Main_ClearsWordsFadesMusicInAnimatesTheMenuAndLoadsAfterTheFade()
    {
        // Seeds a rolled index so the assertion after 0.1 s shows that opening Main clears the
        // list.
        LearningManager.RolledNumbers.Add(3);
        Scenes.Open("Main");
        // Records each animated object as built; after 0.1 s every one has been moved or scaled
        // away, and after 2 more seconds each is back at the recorded values.
        var placed = new[] { "Title", "Subtitle", "Logo", "learn" }.Select(n => GameObject.Find(n).transform).ToDictionary(t => t, t => (t.position, t.localScale));
        Engine.Run(0.1f);
        Assert.Empty(LearningManager.RolledNumbers);
        Assert.All(placed, p => Assert.NotEqual(p.Value, (p.Key.position, p.Key.localScale)));
        Engine.Run(2);
        foreach (var p in placed)
        {
            Near(p.Value.position, p.Key.position);
            Near(p.Value.localScale, p.Key.localScale);
        }
        Assert.Equal(1, Find<CanvasGroup>("learn").alpha, 3);
        Assert.Equal(1, Find<Image>("Background").color.a, 3);
        Assert.Equal(0, Find<Image>("Fade").color.a, 3);
        Assert.Equal(1, Find<AudioSource>("Audio").volume, 3);

        // After 1.1 s the scene is still Main under an opaque fade; the load lands within 0.2 s
        // more, and the kept music has faded to volume 0.
        Scenes.Buttons["learn"]();
        Engine.Run(1.1f);
        Assert.Equal("Main", Engine.scene);
        Assert.Equal(1, Find<Image>("Fade").color.a, 3);
        Engine.Run(0.2f);
        Assert.Equal("Learning", Engine.scene);
        Assert.Equal(0, Find<AudioSource>("Audio").volume, 3);
    }

    [Fact]
    public void Learning_ShowsFiveDifferentWordsOneByOneThenLoadsTutorial()
    {
        Scenes.Open("Learning");
        var manager = Find<LearningManager>("LearningManager");
        // The final total of five play lines shows this press, before any word is shown, prints
        // nothing.
        Scenes.Buttons["audio"]();
        Engine.Run(1.1f);
        for (int i = 0; i < 5; i++)
        {
            // The word on screen is the last index rolled.
            var word = manager.data.WordList[LearningManager.RolledNumbers.Last()];
            Assert.Equal(word.korean, manager.korean.text);
            Assert.Equal("(" + word.roman + ")", manager.roman.text);
            Assert.Equal(char.ToUpper(word.ptbr[0]) + word.ptbr.Substring(1), manager.ptbr.text);
            Assert.Equal(word.ptbr + "(Clone)", manager.CurrentImage.name);
            Scenes.Buttons["audio"]();
            Assert.Equal(1, Printed("play " + word.roman));
            // Next is pressed twice per word, yet exactly five indices are rolled in all, so the
            // second press does not roll an extra word.
            Scenes.Buttons["next"]();
            Scenes.Buttons["next"]();
            Engine.Run(1.6f);
        }
        Assert.Equal(5, LearningManager.RolledNumbers.Distinct().Count());
        Assert.Equal(5, LearningManager.RolledNumbers.Count);
        Assert.Equal(5, Printed("play .*"));
        Assert.Equal("Tutorial", Engine.scene);
    }

    [Fact]
    public void Learning_FallsBackToTheFirstWordOnceAllAreUsed()
    {
        Scenes.Open("Learning");
        var manager = Find<LearningManager>("LearningManager");
        // Marking every index as used makes GetUniqueNumber fall back to 0 and print its message
        // once.
        LearningManager.RolledNumbers = Enumerable.Range(0, manager.data.WordList.Count).ToList();
        Assert.Equal(0, manager.GetUniqueNumber());
        Assert.Equal(1, Printed("You should not be here"));
    }

    [Fact]
    public void Tutorial_PlayLoadsQuizOnce()
    {
        Scenes.Open("Tutorial");
        Engine.Run(1.2f);
        // Two presses must load Quiz only once.
        Scenes.Buttons["play"]();
        Scenes.Buttons["play"]();
        Engine.Run(1.2f);
        Assert.Equal("Quiz", Engine.scene);
        Assert.Equal(1, Printed("scene Quiz"));
    }

    [Fact]
    public void Quiz_AsksEachLearntWordOnceAndChargesWrongPicks()
    {
        // Learnt indices 0, 5 and 7 are the only ones the quiz may ask, and the score starts at 0.
        LearningManager.RolledNumbers = new List<int> { 0, 5, 7 };
        ScoreController.Score = 0;
        Scenes.Open("Quiz");
        Engine.Run(Engine.dt);
        var quiz = Quiz.Instance;
        var asked = new List<int>();
        for (int round = 1; round <= 3; round++)
        {
            var pictures = quiz.positionList.Select(p => p.GetChild(0)).ToList();
            Assert.Equal(4, pictures.Select(p => p.gameObject.name).Distinct().Count());
            Assert.Equal(quiz.data.WordList[quiz.CorrectOne].korean, quiz.rightText.text);
            Assert.Equal(quiz.data.WordList[quiz.CorrectOne].ptbr + "(Clone)", pictures[quiz.CorrectPos].gameObject.name);
            asked.Add(quiz.CorrectOne);

            // Picks the slot after the correct one, wrapping: a correct slot of 3 gives 0, pressed
            // as command "1".
            int wrong = (quiz.CorrectPos + 1) % 4;
            Scenes.Buttons[(wrong + 1).ToString()]();
            // Pressing the same wrong picture twice costs 100 once per round (-100, -200, -300),
            // plays one wrong sound, and leaves the picture in its slot.
            Scenes.Buttons[(wrong + 1).ToString()]();
            Assert.Equal(-100 * round, ScoreController.Score);
            Assert.Equal(round, Printed("play wrong"));
            Assert.Equal(1, pictures[wrong].childCount);
            Scenes.Buttons[(quiz.CorrectPos + 1).ToString()]();
            Assert.Equal(round, Printed("play right"));
            // 2.5 s lets the next round be laid out; after the third round the Score scene loads.
            Engine.Run(2.5f);
        }
        Assert.Equal(new[] { 0, 5, 7 }, asked.OrderBy(i => i));
        Assert.Equal("Score", Engine.scene);
    }

    [Fact]
    public void Quiz_WithNoWordsLearntAsksTheFallbackWords()
    {
        // With nothing learnt the quiz asks the five fallback indices 1, 2, 3, 4 and 6, counting
        // the word-ID list plus the correct one.
        LearningManager.RolledNumbers = new List<int>();
        Scenes.Open("Quiz");
        Engine.Run(Engine.dt);
        var asked = Quiz.Instance.wordIDs.Append(Quiz.Instance.CorrectOne);
        Assert.Equal(new[] { 1, 2, 3, 4, 6 }, asked.OrderBy(i => i));
    }

    /// <summary>
    /// With MaxScore 2000, -800 fills to 1200 / 2000 = 0.6 and succeeds, while -900 fills to 0.55
    /// and fails, so the pass mark lies between these shares.
    /// </summary>
    [Theory]
    [InlineData(-800, "60%", "success")]
    [InlineData(-900, "55%", "fail")]
    public void Score_FillsToTheReachedShareAndReportsIt(float score, string percent, string sound)
    {
        ScoreController.Score = score;
        Scenes.Open("Score");
        Engine.Run(6);
        var controller = Find<ScoreController>("Score");
        bool success = sound == "success";
        Assert.Equal((2000 + score) / 2000, controller.Fill.fillAmount, 3);
        Assert.Equal(percent, controller.PercentText.text);
        Assert.Equal(success ? 1 : 0, controller.SuccessText.color.a, 3);
        Assert.Equal(success ? 0 : 1, controller.FailText.color.a, 3);
        Assert.Equal(success, Math.Abs(controller.Fill.color.g - controller.GreenColor.g) < 1e-3);
        Assert.Equal(1, Printed("play " + sound));
        Assert.Equal(1, Printed("GameAnalytics progression Complete Conjunto 1 " + (2000 + score)));
        Assert.Equal(1, Printed("analytics Score Score=" + (2000 + score) + " Success=" + success));

        Scenes.Buttons["leave"]();
        Engine.Run(1.2f);
        Assert.Equal("Main", Engine.scene);
    }

    [Fact]
    public void Credits_DestroysTheMusicAndGoesBackOnce()
    {
        // The menu music is kept across the load into Credits and is gone 1.2 s later.
        Scenes.Open("Main");
        Engine.Run(0.1f);
        Scenes.Open("Credits");
        Assert.NotNull(GameObject.Find("Audio"));
        Engine.Run(1.2f);
        Assert.Null(GameObject.Find("Audio"));
        // Two presses add only one load, so Main is printed twice in all, once for the first Open.
        Scenes.Buttons["back"]();
        Scenes.Buttons["back"]();
        Engine.Run(1.2f);
        Assert.Equal("Main", Engine.scene);
        Assert.Equal(2, Printed("scene Main"));
    }
}
