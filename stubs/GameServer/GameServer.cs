// Stand-in for the game's server (not to be had here): all in memory, form posts in, plain-text answers out,
// a console line for each request.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using LitJson;

public class GameServer
{
    public Dictionary<string, string> accounts = new Dictionary<string, string>();
    public HashSet<string> online = new HashSet<string>();
    private List<GameModel> rooms = new List<GameModel>();
    private HashSet<int> ready = new HashSet<int>();
    private HttpListener listener = new HttpListener();

    public static void Main()
    {
        new GameServer().Start();
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start()
    {
        listener.Prefixes.Add("http://127.0.0.1:8080/");
        listener.Start();
        Console.WriteLine("Game server on http://127.0.0.1:8080/");
        Task.Run(Serve);
    }

    public void Stop() => listener.Close();

    private void Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            string request = context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath;
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            Console.WriteLine(request + " " + body);
            byte[] answer = Encoding.UTF8.GetBytes(Answer(request, HttpUtility.ParseQueryString(body)));
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }
    }

    private string Answer(string request, NameValueCollection form)
    {
        string id = form["id"];
        switch (request)
        {
            case "POST /userRegister.do":
                if (string.IsNullOrEmpty(id) || accounts.ContainsKey(id)) return "Taken";
                accounts[id] = form["psw"];
                return "OK";
            case "POST /userLogin.do":
                if (!Matches(id, form["psw"])) return "Wrong";
                online.Add(id);
                return "OK";
            case "POST /hello":
                return online.Contains(id) && Matches(id, form["psw"]) ? "OK" : "Offline";
            case "GET /hello":
                return rooms.Count > 0 && rooms[rooms.Count - 1].players.TrueForAll(p => ready.Contains(p.gamePlayID)) ? "OK" : "Waiting";
            case "POST /userLogout":
                online.Remove(id);
                return "OK";
            case "POST /gameRoom.do":
                return JsonMapper.ToJson(NewRoom(id, int.Parse(form["level"])));
            case "POST /gameRoomPlayer.do":
                return JsonMapper.ToJson(rooms.Find(r => r.roomID == int.Parse(form["RoomID"])));
            case "POST /gameInit.do":
                int playerID = int.Parse(form["playerID"]);
                if (!rooms.Exists(r => r.players.Exists(p => p.gamePlayID == playerID))) return "NoSeat";
                ready.Add(playerID);
                return "OK";
            default:
                return "Unknown";
        }
    }

    private bool Matches(string id, string psw) => id != null && accounts.TryGetValue(id, out string stored) && stored == psw;

    // the user and two computer players, who are ready from the start; 17 cards each from a shuffled deck
    private GameModel NewRoom(string id, int level)
    {
        List<BaseCard> deck = new List<BaseCard> { new BaseCard { weight = 16 }, new BaseCard { weight = 17 } };
        for (int weight = 3; weight <= 15; weight++)
            for (int suit = 0; suit < 4; suit++)
                deck.Add(new BaseCard { weight = weight, suit = suit });
        deck = deck.OrderBy(card => Random.Shared.Next()).ToList();
        GameModel room = new GameModel { roomID = rooms.Count + 1, baseScore = 10 * level, multiple = 1, players = new List<PlayerModel>() };
        string[] names = { id, "Computer1", "Computer2" };
        for (int i = 0; i < 3; i++)
        {
            room.players.Add(new PlayerModel { gamePlayID = rooms.Count * 3 + i + 1, name = names[i], cards = deck.GetRange(i * 17, 17) });
            if (i > 0) ready.Add(rooms.Count * 3 + i + 1);
        }
        rooms.Add(room);
        return room;
    }
}
