/*
 * Builds each game scene as a builder that creates its objects, fills in the components' fields
 * and registers under its name in Engine.Scenes. Loading a scene runs the builder after clearing
 * Buttons, so Buttons only ever holds the current scene's commands, each bound to a method of a
 * component just built. Open only queues the load and runs one frame so the scene exists when it
 * returns. The Learning and Quiz builders call Data, which reads the words file on every build and
 * sets the shared prefabs holder, so Register must run before Open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Builds each scene as Unity would load it from its scene file, with the fields the inspector sets, and names its buttons.
public static class Scenes
{
    /// <summary>
    /// Maps a command name to its action; Program and the tests call entries by name, and each
    /// scene load replaces the whole set.
    /// </summary>
    public static readonly Dictionary<string, Action> Buttons = new Dictionary<string, Action>();
    private static string wordsFile;
    private static Transform prefabs;

    public static void Register(string words = null)
    {
        // A null argument falls back to words.txt in the application's base directory; the path is
        // read again on every Data call, not here.
        wordsFile = words ?? Path.Combine(AppContext.BaseDirectory, "words.txt");
        var builders = new Dictionary<string, Action>
        {
            ["Main"] = BuildMain,
            ["Learning"] = BuildLearning,
            ["Tutorial"] = BuildTutorial,
            ["Quiz"] = BuildQuiz,
            ["Score"] = BuildScore,
            ["Credits"] = BuildCredits,
        };
        foreach (var (name, build) in builders)
        {
            // Engine.Load calls this after removing the old root objects, and Clear runs before
            // build, so no command of the previous scene survives the load.
            Engine.Scenes[name] = () =>
            {
                Buttons.Clear();
                build();
            };
        }
    }

    /// <summary>
    /// LoadScene only enqueues the name, and Engine applies queued loads at the end of a frame, so
    /// this one-frame run builds the scene; the new objects' Start runs on the following frame.
    /// </summary>
    public static void Open(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Run(Engine.dt);
    }

    private static void BuildMain()
    {
        Add<MainScreen>("MainScreen");
        var music = Sound("Audio", "menu music");
        music.volume = 0;
        music.Play();
        music.gameObject.AddComponent<DontDestroy>();
        music.gameObject.AddComponent<FadeMusic>().Duration = 2;

        var background = Add<Image>("Background");
        background.color = Black(0);
        background.gameObject.AddComponent<FadeUp>().Target = background;
        background.GetComponent<FadeUp>().Duration = 1;
        var title = Label("Title", "Coreano");
        title.transform.position = new Vector3(0, 3, 0);
        title.gameObject.AddComponent<ComeLeftRight>().Duration = 1;
        var subtitle = Label("Subtitle", "Palavras para o dia a dia");
        subtitle.transform.position = new Vector3(0, 2, 0);
        subtitle.gameObject.AddComponent<ComeRightLeft>().Duration = 1;
        subtitle.GetComponent<ComeRightLeft>().Delay = 0.2f;
        var logo = Add<SpriteRenderer>("Logo");
        logo.gameObject.AddComponent<ScaleUp>().Duration = 0.6f;
        logo.GetComponent<ScaleUp>().Delay = 0.4f;

        var fade = Add<Image>("Fade");
        fade.color = Black(1);
        fade.gameObject.AddComponent<FadeDown>().Target = fade;
        fade.GetComponent<FadeDown>().Duration = 1;
        // The two menu buttons differ only in data; their y is -1 - delay, so learn sits at -1.6
        // and credits at -1.8, and the same delay staggers their MoveUpAndFade.
        foreach (var (command, scene, label, delay) in new[] { ("learn", "Learning", "Aprender", 0.6f), ("credits", "Credits", "Créditos", 0.8f) })
        {
            var button = Label(command, label);
            button.transform.position = new Vector3(0, -1 - delay, 0);
            button.gameObject.AddComponent<CanvasGroup>();
            button.gameObject.AddComponent<MoveUpAndFade>().Delay = delay;
            // Every GoToScene shares the opaque Fade image and the menu music, and its GoTo
            // becomes the command.
            var go = button.gameObject.AddComponent<GoToScene>();
            go.SceneName = scene;
            go.Fade = fade;
            go.Source = music;
            Buttons[command] = go.GoTo;
        }
    }

    private static void BuildLearning()
    {
        var manager = Add<LearningManager>("LearningManager");
        manager.data = Data();
        manager.AmountToDisplay = 5;
        manager.korean = Label("Korean", "");
        manager.roman = Label("Romanization", "");
        manager.ptbr = Label("Portuguese", "");
        manager.fade = Add<Image>("Fade");
        manager.fade.color = Black(0);
        manager.positionParent = new GameObject("Picture").transform;
        // The same Transform serves as both positionParent and imagePosition.
        manager.imagePosition = manager.positionParent;
        manager.source = manager.gameObject.AddComponent<AudioSource>();
        manager.DefaultColor = new Color(1, 1, 1, 1);
        // The curve rises to 1.15 at 0.7 and settles at 1 by the end; the stub evaluates it
        // piecewise linearly.
        manager.customCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.7f, 1.15f), new Keyframe(1, 1));
        Buttons["next"] = manager.NextWord;
        Buttons["audio"] = manager.PlayAudio;
    }

    private static void BuildTutorial()
    {
        var tutorial = Add<TutorialScene>("Tutorial");
        Label("Help", "Toque na figura da palavra em coreano");
        tutorial.Fade = Overlay();
        Buttons["play"] = tutorial.GoToGame;
    }

    private static void BuildQuiz()
    {
        var quiz = Add<Quiz>("Quiz");
        quiz.data = Data();
        quiz.rightText = Label("Word", "");
        var board = new GameObject("Board").transform;
        var slots = new Transform[4];
        // Four slots named "1" to "4" at x = 2i - 3, that is -3, -1, 1 and 3.
        for (int i = 0; i < 4; i++)
        {
            var slot = slots[i] = new GameObject((i + 1).ToString()).transform;
            slot.SetParent(board);
            slot.position = new Vector3(2 * i - 3, 0, 0);
            // Each closure captures its own slot variable; an empty slot makes the command do
            // nothing, otherwise the press goes to the QuizButton of the slot's first child.
            Buttons[slot.gameObject.name] = () =>
            {
                if (slot.childCount > 0)
                {
                    slot.GetChild(0).GetComponent<QuizButton>().OnPointerDown(new PointerEventData());
                }
            };
        }
        (quiz.p1, quiz.p2, quiz.p3, quiz.p4) = (slots[0], slots[1], slots[2], slots[3]);
        // prefabs here is the holder that Data created two lines above, so X starts under an
        // inactive parent; moving this line before Data would attach it to the previous build's
        // holder.
        quiz.X = Add<SpriteRenderer>("X", prefabs).gameObject;
        quiz.Fade = Overlay();
        quiz.Music = Sound("Music", "quiz music");
        quiz.Music.volume = 0;
        quiz.Music.Play();
        quiz.SuccessSource = Sound("Success", "right");
        quiz.FailSource = Sound("Fail", "wrong");
    }

    private static void BuildScore()
    {
        var score = Add<ScoreController>("Score");
        score.MaxScore = 2000;
        score.Fill = Add<Image>("Bar");
        // The bar starts empty and red; GreenColor is only stored for the controller to use.
        score.Fill.fillAmount = 0;
        score.Fill.color = new Color(0.9f, 0.3f, 0.3f, 1);
        score.GreenColor = new Color(0.2f, 0.8f, 0.3f, 1);
        score.PercentText = Label("Percent", "0%");
        score.Logo = Add<SpriteRenderer>("Logo");
        score.Logo.color = new Color(1, 1, 1, 0);
        score.Fade = Add<Image>("Fade");
        score.Fade.color = Black(0);
        score.FillSource = Sound("FillSound", "fill");
        score.SuccessSource = Sound("SuccessSound", "success");
        score.FailSource = Sound("FailSound", "fail");
        // Both result texts start fully transparent (alpha 0).
        score.SuccessText = Label("Success", "Muito bem!", 0);
        score.FailText = Label("Fail", "Tente de novo!", 0);
        Buttons["leave"] = score.LeaveScene;
    }

    private static void BuildCredits()
    {
        var credits = Add<CreditsManager>("Credits");
        Label("Thanks", "Obrigado por jogar!");
        credits.Fade = Overlay();
        Buttons["back"] = credits.GoToGame;
    }

    /// <summary>
    /// Each call makes a fresh inactive holder, so the picture objects under it are neither found,
    /// started nor updated until copied out. Blank lines are skipped; each other line is split on
    /// commas into trimmed korean, romanization and Portuguese, and a line with fewer than three
    /// fields throws. Each word gets two objects named after its Portuguese field: a SpriteRenderer
    /// picture and a QuizButton picture with a SpriteRenderer added.
    /// </summary>
    private static WordsData Data()
    {
        var holder = new GameObject("Prefabs");
        holder.SetActive(false);
        prefabs = holder.transform;
        var data = Add<WordsData>("WordsData");
        foreach (var line in File.ReadLines(wordsFile).Where(l => l.Trim() != ""))
        {
            var field = line.Split(',').Select(f => f.Trim()).ToArray();
            // The clip is named after the romanization, so playing it prints "play " plus that
            // field.
            var word = new Words { korean = field[0], roman = field[1], ptbr = field[2], audio = new AudioClip { name = field[1] } };
            word.image = Add<SpriteRenderer>(field[2], prefabs).gameObject;
            word.imageQuiz = Add<QuizButton>(field[2], prefabs).gameObject;
            word.imageQuiz.AddComponent<SpriteRenderer>();
            data.WordList.Add(word);
        }
        return data;
    }

    /// <summary>
    /// A null parent leaves the object at the root, where the next scene load removes it unless it
    /// is kept.
    /// </summary>
    private static T Add<T>(string name, Transform parent = null) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Labels are white; alpha 0 hides a text until it is faded in.
    /// </summary>
    private static Text Label(string name, string text, float alpha = 1)
    {
        var label = Add<Text>(name);
        label.text = text;
        label.color = new Color(1, 1, 1, alpha);
        return label;
    }

    /// <summary>
    /// The clip carries only a name, which AudioSource.Play prints.
    /// </summary>
    private static AudioSource Sound(string name, string clip)
    {
        var source = Add<AudioSource>(name);
        source.clip = new AudioClip { name = clip };
        return source;
    }

    /// <summary>
    /// The overlay is a Renderer whose material is opaque black, returned as its GameObject.
    /// </summary>
    private static GameObject Overlay()
    {
        var fade = Add<Renderer>("Fade");
        fade.material.color = Black(1);
        return fade.gameObject;
    }

    private static Color Black(float alpha) => new Color(0, 0, 0, alpha);
}
