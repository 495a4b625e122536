/*
 * Drives the whole game from typed lines: each test starts a fresh GameServer and Program, feeds
 * lines such as type, click and wait to Program.Execute, and checks Program.Screen, the captured
 * Console output and the server's accounts and online list. Parallel runs are turned off because
 * Console.Out, Application.persistentDataPath and the Program state are shared by the whole
 * process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// the jobs, run through the example's scenes and typed lines against the server's stand-in
public class GameTests : IDisposable
{
    private readonly GameServer server = new GameServer();
    private readonly StringWriter console = new StringWriter();
    private readonly TextWriter standardOut = Console.Out;

    public GameTests()
    {
        // A new temporary folder for every test, so a UserModel file saved by one test can never
        // log in the next.
        Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        Console.SetOut(console);
        server.Start();
        Program.Start();
    }

    public void Dispose()
    {
        // Quit comes before the server stops so its sign-out still reaches it; QuitSignsOut
        // expects alice to leave the online list.
        Host.Quit();
        server.Stop();
        Console.SetOut(standardOut);
    }

    private static string Run(params string[] lines)
    {
        foreach (string line in lines) Program.Execute(line);
        return Program.Screen();
    }

    private static string LogIn(string psw)
    {
        // Always registers alice with secret first, so only psw decides whether the login
        // succeeds.
        return Run("type IDField alice", "type PswField secret", "click RegisterButton", "type PswField " + psw, "click LoginButton");
    }

    private static List<CardUI> Deal()
    {
        LogIn("secret");
        // Level1Play, then Ready, then one and a half seconds of game time for the deal; the
        // returned list is the live hand, so later plays shrink it.
        Run("click Level1Play", "click ReadyButton", "wait 1.5");
        return UserInfo.Instance.handCards;
    }

    /// <summary>
    /// Every card must hang under CardsBeginPos, 25 units per place, so in a full hand of 17 the
    /// last sits at x = 400.
    /// </summary>
    private static void AssertLaidOut(List<CardUI> hand, int count)
    {
        Assert.Equal(count, hand.Count);
        for (int i = 0; i < count; i++)
        {
            Assert.Equal("CardsBeginPos", hand[i].transform.parent.gameObject.name);
            Assert.Equal(i * 25, hand[i].transform.localPosition.x);
        }
    }

    [Fact]
    public void RegisterMakesTheAccountAndRefusesATakenId()
    {
        Run("type IDField alice", "type PswField secret", "click RegisterButton");
        Assert.Equal("secret", server.accounts["alice"]);
        Run("type PswField other", "click RegisterButton");
        Assert.Equal("secret", server.accounts["alice"]);
        Assert.Contains("Register succeeded", console.ToString());
        Assert.Contains("Register failed", console.ToString());
    }

    [Fact]
    public void LogInOpensTheMainMenuAndWritesTheUserFile()
    {
        Assert.Contains("UserName: alice", LogIn("secret"));
        Assert.Contains("\"alice\"", File.ReadAllText(Application.persistentDataPath + "/UserModel"));
        Assert.Equal(UnixFileMode.UserRead | UnixFileMode.UserWrite, File.GetUnixFileMode(Application.persistentDataPath + "/UserModel"));
    }

    [Fact]
    public void WrongPasswordStaysOnLogin()
    {
        Assert.Contains("window Login_Window", LogIn("wrong"));
        Assert.Contains("Login failed", console.ToString());
        Assert.False(File.Exists(Application.persistentDataPath + "/UserModel"));
    }

    [Fact]
    public void SavedUserFileLogsInAtStart()
    {
        LogIn("secret");
        // Quit and restart without typing anything; half a second later the saved file alone must
        // have logged alice in.
        Host.Quit();
        Program.Start();
        Assert.Contains("UserName: alice", Run("wait 0.5"));
    }

    [Fact]
    public void HeartBeatReachesTheServer()
    {
        LogIn("secret");
        Run("wait 1");
        Assert.Contains("POST /hello id=alice&psw=secret", console.ToString());
    }

    [Fact]
    public void QuitSignsOut()
    {
        LogIn("secret");
        Assert.Contains("alice", server.online);
        Host.Quit();
        Assert.DoesNotContain("alice", server.online);
    }

    [Fact]
    public void MatchingOpensTheTableWithTheRoom()
    {
        LogIn("secret");
        string screen = Run("click Level2Play");
        // The player sits in the middle with Computer2 on the left and Computer1 on the right,
        // starting at score 20 and multiple 1.
        foreach (string text in new[] { "CurPlayerName: alice", "LeftPlayerName: Computer2", "RightPlayerName: Computer1", "ScoreText: 20", "MultipleText: 1" })
            Assert.Contains(text, screen);
    }

    [Fact]
    public void MatchingWithNoServerStaysOnTheMenu()
    {
        LogIn("secret");
        server.Stop();
        Assert.Contains("window MainMenu_Window", Run("click Level3Play"));
        Assert.Contains("Error", console.ToString());
    }

    [Fact]
    public void PopUpOpens()
    {
        LogIn("secret");
        Assert.Contains("window Job_PopUp", Run("click JobButton"));
    }

    [Fact]
    public void ReadyDealsTheHandAndShowsChu()
    {
        AssertLaidOut(Deal(), 17);
        Assert.Contains("button ChuButton", Program.Screen());
        Assert.Contains("POST /gameRoomPlayer.do RoomID=1", console.ToString());
    }

    [Fact]
    public void PlayedCardLeavesTheHandAndTheRestIsLaidOut()
    {
        List<CardUI> hand = Deal();
        string played = hand[0].gameObject.name;
        Run("click " + played, "click ChuButton");
        Assert.Null(GameObject.Find(played));
        AssertLaidOut(hand, 16);
    }

    [Fact]
    public void InvalidPickStaysInTheHand()
    {
        List<CardUI> hand = Deal();
        // Picks the first and last cards of the dealt hand, a pair the test expects not to make a
        // combination, so Chu must leave all 17 in place.
        Run("click " + hand[0].gameObject.name, "click " + hand[16].gameObject.name, "click ChuButton");
        AssertLaidOut(hand, 17);
    }
}
