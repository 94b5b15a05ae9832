/*
 * Builds in code the scenes that the game's scripts expect. Register reads each scene's questions
 * from Questions.json beside the program. It then fills the build list with each scene's name and
 * a builder that the frame loop runs when that scene loads. The three classroom-style quizzes and
 * the fight share AddQuiz, which makes the panel, the question text, four answer buttons and the
 * close buttons, then sets the script's fields by name through reflection. Every button comes from
 * AddButton, which gives it a child Label. The order of the list fixes the indexes that scenes are
 * loaded by, such as 1 for the hallway, 5 for losing and 8 for winning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the editor's scene files and Inspector hold: the build list, each scene's objects with their
/// components and serialized values, and the buttons' wiring.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Questions are keyed by scene name, and AddQuiz looks up its own scene, so a missing key
    /// throws when that scene loads.
    /// </summary>
    public static Dictionary<string, Question[]> questions;

    public static void Register()
    {
        string json = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Questions.json"));
        // IncludeFields makes the serializer fill public fields as well as properties.
        questions = JsonSerializer.Deserialize<Dictionary<string, Question[]>>(json, new JsonSerializerOptions { IncludeFields = true });

        // The list is cleared first, so a second Register, as each test makes, neither appends a
        // copy nor shifts the indexes.
        SceneManager.buildList.Clear();
        SceneManager.buildList.Add(("StartMenu", () =>
        {
            var menu = new GameObject("Menu").AddComponent<MainMenu>();
            AddMenuButtons(menu.PlayGame, menu.QuitGame);
        }));
        SceneManager.buildList.Add(("HallwayCutsceneScene", () =>
        {
            AddPauseMenu();
            var door = new GameObject("DoorTrigger");
            // DoorTrigger has a Renderer and SpawnPoint has none, so SetInvisible meets both
            // cases.
            door.AddComponent<Renderer>();
            door.AddComponent<SetInvisible>();
            new GameObject("SpawnPoint").AddComponent<SetInvisible>();
        }));
        SceneManager.buildList.Add(("ClassroomScene", () => AddQuiz<GameManager>("ClassroomScene", true)));
        SceneManager.buildList.Add(("AccountingScene", () => AddQuiz<GameManagerAccounting>("AccountingScene", true)));
        SceneManager.buildList.Add(("EconScene", () => AddQuiz<GameManagerEcon>("EconScene", true)));
        // Empty scenes still take a build index, and loading one clears the previous scene's
        // objects.
        SceneManager.buildList.Add(("LoseScene", () => { }));
        SceneManager.buildList.Add(("FightScene", () =>
        {
            var fight = AddQuiz<FightActions>("FightScene", false);
            fight.players = new GameObject("Players");
            fight.players.AddComponent<Animator>();
        }));
        SceneManager.buildList.Add(("VictoryCutsceneScene", () => { }));
        SceneManager.buildList.Add(("WinScene", () =>
        {
            var menu = new GameObject("Menu").AddComponent<WinMenu>();
            AddMenuButtons(menu.PlayGame, menu.QuitGame);
        }));
    }

    static void AddMenuButtons(UnityAction play, UnityAction quit)
    {
        AddButton("Play", play, null);
        AddButton("Quit", quit, null);
    }

    // The quiz panel, its manager and the pause menu. The buttons are wired by method name, as the
    // Inspector's persistent listeners are.
    static T AddQuiz<T>(string scene, bool withClose) where T : MonoBehaviour, new()
    {
        var panel = new GameObject("QuizPanel");
        var quiz = new GameObject(typeof(T).Name).AddComponent<T>();
        // Set finds fields by exact name, public or private, so a field renamed in the script
        // makes GetField return null and the set throw.
        Set(quiz, "questions", questions[scene]);
        Set(quiz, "questionPanel", panel.AddComponent<Canvas>());
        panel.AddComponent<LaunchQuizPanel>();

        var questionText = new GameObject("QuestionText");
        questionText.transform.parent = panel.transform;
        Set(quiz, "curQuestionText", questionText.AddComponent<Text>());
        // Answer0 to Answer3 are bound to select0 to select3 and stored in curAnswerButton0 to
        // curAnswerButton3.
        for (int i = 0; i < 4; i++)
        {
            Set(quiz, "curAnswerButton" + i, AddButton("Answer" + i, Listener(quiz, "select" + i), panel));
        }
        if (withClose)
        {
            Set(quiz, "closePanelButton", AddButton("Close", Listener(quiz, "closeQuizPanel"), panel));
            Set(quiz, "closePanelButton2", AddButton("Close2", Listener(quiz, "closeCompletedQuizPanel"), panel));
        }
        else
        {
            // The fight still gets a Close2 button wired to closeCompletedQuizPanel, but no field
            // is set to hold it.
            AddButton("Close2", Listener(quiz, "closeCompletedQuizPanel"), panel);
        }
        Set(quiz, "timeBetweenQuestions", 2f);
        AddPauseMenu();
        return quiz;
    }

    static void AddPauseMenu()
    {
        var pause = new GameObject("PauseMenu").AddComponent<PauseMenu>();
        pause.pauseMenuUI = new GameObject("PauseMenuUI");
        AddButton("Resume", pause.Resume, pause.pauseMenuUI);
        AddButton("MainMenu", pause.LoadMenu, pause.pauseMenuUI);
        AddButton("Quit", pause.QuitGame, pause.pauseMenuUI);
        // It is hidden after its buttons are added, so it and its buttons stay out of Find and out
        // of the frame loop until the script shows it.
        pause.pauseMenuUI.SetActive(false);
    }

    // A button with its label, a Text on a child.
    static Button AddButton(string name, UnityAction onClick, GameObject parent)
    {
        var button = new GameObject(name).AddComponent<Button>();
        if (parent != null)
        {
            // A null parent leaves the button at the top level, as the start and win menus use.
            button.transform.parent = parent.transform;
        }
        button.onClick.AddListener(onClick);
        var label = new GameObject("Label");
        label.transform.parent = button.transform;
        label.AddComponent<Text>().text = name;
        return button;
    }

    static UnityAction Listener(object target, string method)
    {
        // This binds an instance method by name, and CreateDelegate throws if no parameterless
        // void method of that name exists.
        return (UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, method);
    }

    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
