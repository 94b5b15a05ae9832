/*
 * Plays the game through the console host's Command and Find. It then checks the objects on
 * screen, the active scene, the time scale, and the player's movement and interaction flags. The
 * scripts' question pools, the pause flag, the time scale, the quit flag and the build list are
 * all statics that outlive a test, so the constructor resets them before each test. The helpers
 * find the question on screen by matching its text against Questions.json, answer it right or
 * wrong by button index, and list the active buttons. Waits count frames at 60 a second, so a
 * timing such as the two-second gap between questions is checked to the frame.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job played as the example plays it: its scenes, typed commands, then what the screen holds.
/// </summary>
public class JobTests
{
    // Each test starts as a new run of the game: the scripts' statics as at launch.
    public JobTests()
    {
        // Null puts each script's private static pool back as at launch, and GetField returns null
        // if one of these types lacks that field.
        foreach (var type in new[] { typeof(GameManager), typeof(GameManagerAccounting), typeof(GameManagerEcon), typeof(FightActions) })
        {
            type.GetField("unansweredQuestions", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        PauseMenu.GameIsPaused = false;
        Time.timeScale = 1f;
        Application.quitRequested = false;
        // This reloads the questions and rebuilds the build list, so the indexes stay those of a
        // fresh start.
        Scenes.Register();
    }

    static void Open(string scene)
    {
        Program.Command("load " + scene);
    }

    static string Shown(string name)
    {
        return Program.Find(name)?.GetComponent<Text>().text;
    }

    static Question Asked(string scene)
    {
        // Single throws unless exactly one question's text is on screen, so this fails while
        // feedback or a completion message shows, and question texts must differ within a scene.
        return Scenes.questions[scene].Single(q => q.ask == Shown("QuestionText"));
    }

    static void Answer(string scene, bool right)
    {
        int correct = Asked(scene).correctAnswer;
        // (correct + 1) % 4 always picks another button: a correct answer of 3 clicks Answer0.
        Program.Command("click Answer" + (right ? correct : (correct + 1) % 4));
    }

    static string[] Active()
    {
        // Only objects with a Button count, and since the answer and close buttons are children of
        // QuizPanel, hiding the panel hides them too.
        return PlayerLoop.objects.Where(o => o.activeInHierarchy && o.GetComponent<Button>()).Select(o => o.name).ToArray();
    }

    static bool PlayerFree()
    {
        return AC.KickStarter.stateHandler.movementOn && AC.KickStarter.stateHandler.interactionOn;
    }

    [Theory]
    [InlineData("StartMenu")]
    [InlineData("WinScene")]
    public void MenusPlayOpensTheHallwayAndQuitEnds(string scene)
    {
        // Open runs one frame, so the scene is built and started before the click.
        Open(scene);
        Program.Command("click Play");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal("HallwayCutsceneScene", SceneManager.GetActiveScene().name);

        // Opening again builds a fresh menu, since Play's load replaced the first one.
        Open(scene);
        Program.Command("click Quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Open("HallwayCutsceneScene");
        Program.Command("key Escape");
        Assert.NotNull(Program.Find("PauseMenuUI"));
        Assert.Equal(0f, Time.timeScale);
        Program.Command("key Escape");
        Assert.Null(Program.Find("PauseMenuUI"));
        Assert.Equal(1f, Time.timeScale);

        Program.Command("key Escape");
        Program.Command("click Resume");
        Assert.Null(Program.Find("PauseMenuUI"));
        Assert.Equal(1f, Time.timeScale);

        Program.Command("key Escape");
        // Quit only sets the flag, so the pause menu stays on screen for the MainMenu click that
        // follows.
        Program.Command("click Quit");
        Assert.True(Application.quitRequested);
        Program.Command("click MainMenu");
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseHoldsAPendingQuestion()
    {
        Open("ClassroomScene");
        Answer("ClassroomScene", true);
        Program.Command("key Escape");
        // At timeScale 0 the scaled clock does not advance, so three seconds of frames never reach
        // the two-second gap and the feedback stays.
        Program.Command("wait 3");
        Assert.Equal("Very good!  That's correct.", Shown("QuestionText"));
        Program.Command("key Escape");
        Program.Command("wait 2");
        Assert.NotNull(Asked("ClassroomScene"));
    }

    [Fact]
    public void SetInvisibleHidesARendererAndLogsEitherCase()
    {
        var output = new StringWriter();
        TextWriter console = Console.Out;
        // Output is captured only around the load, where SetInvisible's Start logs once for each
        // object.
        Console.SetOut(output);
        Open("HallwayCutsceneScene");
        Console.SetOut(console);

        // Line endings are made uniform, and the lines come in object order, with DoorTrigger
        // before SpawnPoint.
        Assert.Contains("THERE's A RENDERER\nTHERE IS NO RENDERER\n", output.ToString().Replace("\r", ""));
        Assert.False(Program.Find("DoorTrigger").GetComponent<Renderer>().enabled);
    }

    [Theory]
    [InlineData("ClassroomScene")]
    [InlineData("AccountingScene")]
    [InlineData("EconScene")]
    public void QuizAsksChecksAndWaitsForTheNextQuestion(string scene)
    {
        Open(scene);
        Assert.NotNull(Program.Find("QuizPanel"));
        Assert.False(PlayerFree());
        Assert.Equal(new[] { "Answer0", "Answer1", "Answer2", "Answer3", "Close" }, Active());

        Question question = Asked(scene);
        Answer(scene, true);
        Assert.Equal("Very good!  That's correct.", Shown("QuestionText"));
        Assert.Empty(Active());
        // A click here finds no active button, since the answers are hidden while the feedback
        // shows, so the text does not change.
        Program.Command("click Answer" + (question.correctAnswer + 1) % 4);
        Assert.Equal("Very good!  That's correct.", Shown("QuestionText"));
        // 1.9 seconds is 114 frames, still short of the 120 that two seconds need; the following
        // 0.1 seconds adds the last 6.
        Program.Command("wait 1.9");
        Assert.Empty(Active());
        Program.Command("wait 0.1");

        question = Asked(scene);
        Answer(scene, false);
        Assert.Equal("I'm sorry, but the correct answer is... '" + question.answers[question.correctAnswer] + "'.", Shown("QuestionText"));
    }

    [Fact]
    public void CloseSlidesThePanelDownAndFreesThePlayer()
    {
        Open("ClassroomScene");
        Program.Command("click Close");
        Program.Command("wait 0.6");
        // At about 0.6 seconds the panel is still sliding, and the player stays held until it is
        // done.
        Assert.InRange(Program.Find("QuizPanel").transform.position.y, -5f, -4.5f);
        Assert.False(PlayerFree());
        Program.Command("wait 1");
        Assert.InRange(Program.Find("QuizPanel").transform.position.y, -6.2f, -6f);
        Assert.True(PlayerFree());
    }

    [Fact]
    public void ARoundAsksEachQuestionOnceThenCompletesAndRefills()
    {
        Open("ClassroomScene");
        // This assumes three questions in the classroom pool: one right answer, then two wrong,
        // and all three must count toward emptying it.
        var asked = Enumerable.Range(0, 3).Select(i =>
        {
            Question question = Asked("ClassroomScene");
            Answer("ClassroomScene", i == 0);
            Program.Command("wait 2");
            return question;
        }).ToArray();
        Assert.Equal(Scenes.questions["ClassroomScene"].OrderBy(q => q.ask), asked.OrderBy(q => q.ask));
        Assert.StartsWith("I have asked you all of the questions", Shown("QuestionText"));
        Assert.Equal(new[] { "Close2" }, Active());

        Program.Command("click Close2");
        Program.Command("wait 2");
        Assert.NotNull(Asked("ClassroomScene"));
        Assert.True(PlayerFree());
        // After Close2 refills the pool, three more answers empty it again and bring back the same
        // end state.
        for (int i = 0; i < 3; i++)
        {
            Answer("ClassroomScene", true);
            Program.Command("wait 2");
        }
        Assert.Equal(new[] { "Close2" }, Active());
    }

    [Fact]
    public void EachQuizKeepsItsOwnPoolAcrossScenes()
    {
        // One classroom question is asked before leaving, so two remain in its pool. Accounting
        // then empties only its own three, and the classroom finishes after two more.
        Open("ClassroomScene");
        Answer("ClassroomScene", true);
        Open("AccountingScene");
        for (int i = 0; i < 3; i++)
        {
            Answer("AccountingScene", true);
            Program.Command("wait 2");
        }
        Assert.StartsWith("I have asked you all of the questions", Shown("QuestionText"));

        Open("ClassroomScene");
        for (int i = 0; i < 2; i++)
        {
            Answer("ClassroomScene", true);
            Program.Command("wait 2");
        }
        Assert.StartsWith("I have asked you all of the questions", Shown("QuestionText"));
    }

    [Fact]
    public void FightAnswersMoveThePlayersAndRunThePoolOut()
    {
        Open("FightScene");
        GameObject players = Program.Find("Players");
        Answer("FightScene", true);
        Assert.Equal("Ah!  That's correct.", Shown("QuestionText"));
        Assert.Equal("Correct", players.GetComponent<Animator>().lastTrigger);
        Program.Command("wait 2");
        // The script moves in steps of 0.05 a frame, which may pass the target by one step.
        Assert.InRange(players.transform.position.x, 0.19f, 0.26f);

        Answer("FightScene", false);
        Assert.Equal("Wrong!", Shown("QuestionText"));
        Assert.Equal("Incorrect", players.GetComponent<Animator>().lastTrigger);
        Program.Command("wait 2");
        // The wrong answer moves the players back past their start, to the left of the origin.
        Assert.InRange(players.transform.position.x, -0.36f, -0.29f);

        Answer("FightScene", true);
        Program.Command("wait 2");
        Answer("FightScene", false);
        Program.Command("wait 2");
        // Four answers exhaust the fight's pool, which gives its own run-out message and leaves
        // only Close2.
        Assert.Equal("We've somehow run out of questions!", Shown("QuestionText"));
        Assert.Equal(new[] { "Close2" }, Active());
        Program.Command("click Close2");
        Program.Command("wait 2");
        Assert.NotNull(Asked("FightScene"));
        Assert.Equal("FightScene", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(true, "WinScene", 8)]
    [InlineData(false, "LoseScene", 5)]
    public void TheThirdRightOrWrongAnswerEndsTheFight(bool right, string scene, int buildIndex)
    {
        Open("FightScene");
        // Two like answers keep the fight going. The third, with no wait, loads the end scene in
        // the frame that its click runs.
        for (int i = 0; i < 2; i++)
        {
            Answer("FightScene", right);
            Program.Command("wait 2");
        }
        Assert.Equal("FightScene", SceneManager.GetActiveScene().name);
        Answer("FightScene", right);
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
        // Indexes 8 and 5 follow from the order in Scenes.Register.
        Assert.Equal(buildIndex, SceneManager.GetActiveScene().buildIndex);
    }
}
