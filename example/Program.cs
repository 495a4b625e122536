// The host's part: the three scenes with just the objects the game looks up, the root object, and typed lines.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Runs until input ends or a line reads quit, printing the screen again after each line.
    /// Host.Quit then gives components OnApplicationQuit and a last half second of frames.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine(Execute(line));
            Console.WriteLine(Screen());
        }
        Host.Quit();
    }

    /// <summary>
    /// The scene builders are only registered here, and Host runs one when a LoadScene is handled
    /// at a frame. The root object is made before the first load, and GameRoot's Awake keeps it
    /// with DontDestroyOnLoad, so it outlives every scene change.
    /// </summary>
    public static void Start()
    {
        Host.RegisterScene("Login_Scene", delegate
        {
            Transform window = Window("Login_Window").transform;
            // The controls are parented under the window, so a view's GetComponentsInChildren on
            // it reaches them.
            window.gameObject.AddComponent<LoginView>();
            Add<InputField>(window, "IDField", "PswField");
            Add<Button>(window, "LoginButton", "RegisterButton");
        });
        Host.RegisterScene("Main_Scene", delegate
        {
            // Only MainMenu_Window starts active; the popups wait, inactive, under the same Canvas
            // for WindowsManager.OpenWindow.
            GameObject window = Window("MainMenu_Window", "Job_PopUp", "Settings_PopUp", "Reward_Window");
            window.AddComponent<MainMenuView>();
            Add<Text>(window.transform, "UserName");
            Add<Button>(window.transform, "Level1Play", "Level2Play", "Level3Play", "JobButton", "SettingsButton", "RewardButton");
        });
        Host.RegisterScene("Game_Scene", delegate
        {
            GameObject window = Window("Game_Window");
            window.AddComponent<GameView>();
            Add<Button>(window.transform, "ReadyButton", "QiangButton", "BuQiangButton", "ChuButton", "BuChuButton");
            Add<Text>(window.transform, "CurPlayerName", "LeftPlayerName", "RightPlayerName", "ScoreText", "MultipleText");
            Add<Image>(window.transform, "CurPlayerCards");
            // CardsBeginPos sits under CurPlayerCards, where PlayCardsCommand looks it up by name.
            new GameObject("CardsBeginPos").transform.SetParent(window.transform.Find("CurPlayerCards"));
        });
        GameObject root = new GameObject("GameRoot");
        root.AddComponent<UserInfo>();
        root.AddComponent<CoroutineHelper>();
        root.AddComponent<GameRoot>();
        SceneManager.LoadScene("Login_Scene");
        // LoadScene only records the name; these frames build the login scene, wake its components
        // and run their Start.
        Host.Run(0.5);
    }

    // runs one typed line, then frames for a moment
    public static string Execute(string line)
    {
        // The split stops at three parts, so typed text keeps its spaces: 'type IDField a b' gives
        // type, IDField and 'a b'.
        string[] words = line.Trim().Split(' ', 3);
        // GameObject.Find sees active objects only, so a control in a closed popup can't be typed
        // into or clicked.
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        string answer = "";
        if (words[0] == "wait" && words.Length > 1)
            Host.Run(double.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words[0] == "type" && target != null && target.GetComponent<InputField>() != null)
            target.GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
        else if (words[0] == "click" && target != null && target.GetComponent<Button>() != null)
            target.GetComponent<Button>().onClick.Invoke();
        else
            answer = "Lines: type FIELD TEXT, click BUTTON, wait SECONDS, quit";
        // Every line, even a wrong one, runs half a second of frames, so scene loads and request
        // callbacks started by a click land before the screen is printed.
        Host.Run(0.5);
        return answer;
    }

    // the active windows, texts, input fields and buttons, and the cards with their position and selection
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("----\n");
        foreach (GameObject item in Host.objects)
        {
            if (!item.activeInHierarchy) continue;
            string parent = item.transform.parent == null ? "-" : item.transform.parent.gameObject.name;
            CardUI card = item.GetComponent<CardUI>();
            if (parent == "Canvas") screen.AppendLine("window " + item.name);
            if (item.GetComponent<Text>() != null) screen.AppendLine("  " + item.name + ": " + item.GetComponent<Text>().text);
            if (item.GetComponent<InputField>() != null) screen.AppendLine("  " + item.name + " [" + item.GetComponent<InputField>().text + "]");
            // A card also has a Button, so the else keeps it from being listed twice.
            if (card != null) screen.AppendLine("  card " + item.name + " in " + parent + " at " + card.transform.localPosition.x + (card.IsSelected ? " selected" : ""));
            else if (item.GetComponent<Button>() != null) screen.AppendLine("  button " + item.name);
        }
        return screen.ToString();
    }

    /// <summary>
    /// Each scene gets a fresh Canvas. The names must differ, since the first one is both the only
    /// active window and the one returned.
    /// </summary>
    private static GameObject Window(params string[] names)
    {
        Transform canvas = new GameObject("Canvas").transform;
        foreach (string name in names)
        {
            GameObject window = new GameObject(name);
            window.transform.SetParent(canvas);
            window.SetActive(name == names[0]);
        }
        return canvas.Find(names[0]).gameObject;
    }

    private static void Add<T>(Transform parent, params string[] names) where T : Component, new()
    {
        foreach (string name in names)
            new GameObject(name).AddComponent<T>().transform.SetParent(parent);
    }
}
