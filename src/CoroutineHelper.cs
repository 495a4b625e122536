/*
 * Runs the game's server requests and card animations as coroutines on one scene object, which
 * other code reaches through a static instance set in Awake. Callers name a coroutine as a string
 * and pass an object array as its single argument. Each request coroutine polls its web request
 * once per frame against a frame budget. Most of them send the result back as
 * ServiceEvent.CallBack on the IEventDispatcher held at index 0 of that array. The heartbeat, room
 * update and game begin coroutines start a new copy of themselves after a real-time wait, so they
 * keep going until their awaited answer arrives (never, for the heartbeat) or StopCoroutines ends
 * them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.Networking;

public class CoroutineHelper : MonoBehaviour
{
    /// <summary>
    /// Returns whichever CoroutineHelper ran Awake last, and is null until one has woken.
    /// </summary>
    public static CoroutineHelper Instance
    {
        get
        {
            return instance;
        }
    }
    // heart beat wait time
    private WaitForSecondsRealtime heartBeatTimeWait = new WaitForSecondsRealtime(30);
    /// <summary>
    /// Each wait object is created once and yielded again on every pass. Because they count real
    /// time, they keep running when Time.timeScale is zero.
    /// </summary>
    private WaitForSecondsRealtime roomReadyTimeWait = new WaitForSecondsRealtime(3);
    private WaitForSecondsRealtime gameBeginTimeWait = new WaitForSecondsRealtime(1);
    private WaitForSecondsRealtime dealCardTimeWait = new WaitForSecondsRealtime(0.04f);
    private static CoroutineHelper instance;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// StartCoroutine with a string looks the method up by name on this component, private methods
    /// included, and passes the array as its one argument. That is why the coroutines started here
    /// take object[]. Any exception is logged with the name and then rethrown to the caller.
    /// </summary>
    public void TryStartCoroutine(string methodName, object[] parameters)
    {
        try
        {
            // Start Coroutine
            StartCoroutine(methodName, parameters);
        } catch (Exception)
        {
            Debug.LogError(methodName + "doesn't exist!");
            throw;
        }
    }

    /// <summary>
    /// This ends every coroutine on this component, the self-restarting loops included, because
    /// each restart is started on this same object.
    /// </summary>
    public void StopCoroutines()
    {
        StopAllCoroutines();
    }

    // 登陆请求
    private IEnumerator LoginRequest(object[] parameters)
    {
        // login operation is successful
        bool isSuccessful = false;
        var form = new WWWForm();
        // parameters[1] is the "id psw" string from LoginView, split on single spaces. With no
        // space, str has one element and str[1] throws. With extra spaces, every word after the
        // second is dropped.
        string[] str = parameters[1].ToString().Split(' ');
        form.AddField("id", str[0]);
        form.AddField("psw", str[1]);
        UnityWebRequest request = UnityWebRequest.Post("http://127.0.0.1:8080/userLogin.do", form);
        // The budget counts frames, not seconds: each pass yields one frame, so the real time
        // allowed depends on the frame rate.
        int waitTime = 9000;
        request.SendWebRequest();
        while (!request.isHttpError && !request.isDone && waitTime > 0)
        {
            waitTime--;
            yield return null;
        }
        if (request.isHttpError || !request.isDone || waitTime < 0)
        {
            Debug.Log("Http 登陆请求失败");
            yield return null;
        }
        string result = request.downloadHandler.text;
        // Success requires the body to be exactly "OK". Any other text, empty included, is
        // dispatched as false.
        if (result == "OK")
        {
            isSuccessful = true;

            // LoginView.Start reads this file back on a later start and logs in again from it.
            var filePath = Application.persistentDataPath + @"//UserModel";
            FileInfo file = new FileInfo(filePath);
            StreamWriter sw = file.CreateText();
            if (!OperatingSystem.IsWindows()) File.SetUnixFileMode(filePath, UnixFileMode.UserRead | UnixFileMode.UserWrite);
            UserModel userModel = new UserModel(str[0], str[1]);
            string json = LitJson.JsonMapper.ToJson(userModel);
            sw.WriteLine(json);
            sw.Close(); sw.Dispose();
            // Storing the model here lets MainMenuView show the name and lets
            // UserInfo.SetGameModel find this user's seat by userName.
            UserInfo.Instance.userModel = userModel;
        }
        else
        {
            isSuccessful = false;
        }
        IEventDispatcher dispatcher = (IEventDispatcher)parameters[0];
        dispatcher.Dispatch(ServiceEvent.CallBack, isSuccessful);
    }

    private IEnumerator HeartBeatRequest(object[] parameters)
    {
        var form = new WWWForm();
        bool isSuccessful = false;
        string[] str = parameters[1].ToString().Split(' ');
        form.AddField("id", str[0]);
        form.AddField("psw", str[1]);
        UnityWebRequest request = UnityWebRequest.Post("http://127.0.0.1:8080/hello", form);
        // The heartbeat allows 500 frames instead of the 9000 used by the other requests.
        int waitTime = 500;
        request.SendWebRequest();
        while (!request.isHttpError && !request.isDone && waitTime > 0)
        {
            waitTime--;
            yield return null;
        }
        if (request.isHttpError || !request.isDone || waitTime < 0)
        {
            Debug.Log("心跳包请求失败");
            yield return null;
        }
        string result = request.downloadHandler.text;
        if (result == "OK")
        {
            isSuccessful = true;
        }
        else
        {
            isSuccessful = false;
        }
        IEventDispatcher dispatcher = (IEventDispatcher)parameters[0];
        // After dispatching, the coroutine waits 30 real seconds, starts a fresh copy with the
        // same array, and then ends. Each call that starts HeartBeatRequest therefore begins its
        // own chain.
        dispatcher.Dispatch(ServiceEvent.CallBack, isSuccessful);
        // heart beat time
        yield return heartBeatTimeWait;
        // continue sending heart beat package
        StartCoroutine("HeartBeatRequest", parameters);
    }


    /// <summary>
    /// Here parameters[0] is the user id itself, not a dispatcher. The request is sent, and its
    /// result is never read or dispatched.
    /// </summary>
    private IEnumerator SignOutRequest(object[] parameters)
    {
        var form = new WWWForm();
        form.AddField("id", parameters[0].ToString());
        UnityWebRequest request = UnityWebRequest.Post("http://127.0.0.1:8080/userLogout", form);
        request.SendWebRequest();
        yield return null;
    }
    /// <summary>
    /// Posts the same id and psw fields as LoginRequest and reports only whether the body was "OK".
    /// Nothing is saved locally.
    /// </summary>
    private IEnumerator RegisterRequest(object[] parameters)
    {
        bool isSuccessful = false;
        var form = new WWWForm();
        string[] str = parameters[1].ToString().Split(' ');
        form.AddField("id", str[0]);
        form.AddField("psw", str[1]);
        UnityWebRequest request = UnityWebRequest.Post("http://127.0.0.1:8080/userRegister.do", form);
        int waitTime = 9000;
        request.SendWebRequest();
        while (!request.isHttpError && !request.isDone && waitTime > 0)
        {
            waitTime--;
            yield return null;
        }
        if (request.isHttpError || !request.isDone || waitTime < 0)
        {
            Debug.Log("Http 注册请求失败");
            yield return null;
        }
        string result = request.downloadHandler.text;
        if (result == "OK")
        {
            isSuccessful = true;
        }
        else
        {
            isSuccessful = false;
        }
        IEventDispatcher dispatcher = (IEventDispatcher)parameters[0];
        dispatcher.Dispatch(ServiceEvent.CallBack, isSuccessful);
    }
    // matching request and matching response
    private IEnumerator MatchingRequest(object[] parameters)
    {
        var form = new WWWForm();
        // parameters[1] is "userName level" from MainMenuView; for example, "abc 2" gives id "abc"
        // and level "2".
        string[] str = parameters[1].ToString().Split(' ');
        form.AddField("id", str[0]);
        form.AddField("level", str[1]);
        UnityWebRequest request = UnityWebRequest.Post("http://127.0.0.1:8080/gameRoom.do", form);
        int waitTime = 9000;
        request.SendWebRequest();
        while (!request.isHttpError && !request.isDone && waitTime > 0)
        {
            waitTime--;
            yield return null;
        }
        if (request.isHttpError || !request.isDone || waitTime < 0)
        {
            Debug.Log("Http 匹配请求失败");
            yield return null;
        }
        else
        {
            IEventDispatcher dispatcher = (IEventDispatcher)parameters[0];
            string result = request.downloadHandler.text;

            // Regex.Unescape turns escape sequences back into plain characters before the text
            // replaces any earlier file and is read back for parsing.
            var savePath = Application.persistentDataPath + @"//GameModelJson.json";
            if (File.Exists(savePath)) File.Delete(savePath);
            File.WriteAllText(savePath, Regex.Unescape(result));
            StreamReader sr = new StreamReader(savePath);
            GameModel jsonToGameModel;
            // If LitJson cannot map the body to GameModel, the failure is logged, the reader
            // closed and the exception rethrown, so the coroutine ends without a callback.
            try
            {
                jsonToGameModel = LitJson.JsonMapper.ToObject<GameModel>(sr.ReadToEnd());
            }
            catch (Exception)
            {
                Debug.LogWarning("GameModel Json格式不对");
                sr.Close();
                throw;
            }
            sr.Close();sr.Dispose();


            dispatcher.Dispatch(ServiceEvent.CallBack, jsonToGameModel);
        }
    }
    // 更新游戏房间信息的请求与响应
    private IEnumerator UpdateGameModelRequest(object[] parameters)
    {
        var form = new WWWForm();
        // parameters[1] must be a boxed int; the cast throws for any other type, such as a long or
        // a string.
        int roomID = (int)parameters[1];
        form.AddField("RoomID", roomID);
        UnityWebRequest request = UnityWebRequest.Post("http://127.0.0.1:8080/gameRoomPlayer.do", form);
        int waitTime = 9000;
        request.SendWebRequest();
        while (!request.isHttpError && !request.isDone && waitTime > 0)
        {
            waitTime--;
            yield return null;
        }
        if (request.isHttpError || !request.isDone || waitTime < 0)
        {
            Debug.Log("更新GameModel请求失败");
            yield return null;
        }
        else
        {
            IEventDispatcher dispatcher = (IEventDispatcher)parameters[0];
            string result = request.downloadHandler.text;

            var savePath = Application.persistentDataPath + @"//GameModelJson.json";
            if (File.Exists(savePath)) File.Delete(savePath);
            File.WriteAllText(savePath, Regex.Unescape(result));
            StreamReader sr = new StreamReader(savePath);
            GameModel jsonToGameModel;
            try
            {
                jsonToGameModel = LitJson.JsonMapper.ToObject<GameModel>(sr.ReadToEnd());
            }
            catch (Exception)
            {
                Debug.LogWarning("GameModel Json格式不对");
                sr.Close();
                throw;
            }
            sr.Close(); sr.Dispose();


            // The callback fires only when the room holds exactly three players, the three seats
            // UserInfo.SetGameModel fills. Otherwise a new copy fetches the room again after 3
            // real seconds.
            if (jsonToGameModel.players.Count == 3)
                dispatcher.Dispatch(ServiceEvent.CallBack, jsonToGameModel);
            else
            {
                yield return roomReadyTimeWait;
                StartCoroutine("UpdateGameModelRequest", parameters);
            }
        }
    }
    // 玩家准备
    private IEnumerator ReadyRequest(object[] parameters)
    {
        var form = new WWWForm();
        string str = parameters[1].ToString();
        form.AddField("playerID", str);
        UnityWebRequest request = UnityWebRequest.Post("http://127.0.0.1:8080/gameInit.do", form);
        int waitTime = 9000;
        request.SendWebRequest();
        while (!request.isHttpError && !request.isDone && waitTime > 0)
        {
            waitTime--;
            yield return null;
        }
        if (request.isHttpError || !request.isDone || waitTime < 0)
        {
            Debug.Log("Http 准备请求失败");
            yield return null;
        }
        string result = request.downloadHandler.text;
        // Only an "OK" body moves on to waiting for the other players. Any other body ends here
        // with nothing dispatched.
        if (result == "OK")
        {
            // The dispatcher alone is passed on, not the array, to match WaitGameBeginRequest's
            // parameter.
            IEventDispatcher dispatcher = (IEventDispatcher)parameters[0];
            // 本玩家准备完毕
            StartCoroutine("WaitGameBeginRequest", dispatcher);
        }
    }

    // 等待准备开始游戏请求
    private IEnumerator WaitGameBeginRequest(IEventDispatcher dispatcher)
    {
        // A GET with no form. An "OK" body dispatches PlayersReady; anything else retries after
        // one real second.
        UnityWebRequest request = UnityWebRequest.Get("http://127.0.0.1:8080/hello");
        int waitTime = 9000;
        request.SendWebRequest();
        while (!request.isHttpError && !request.isDone && waitTime > 0)
        {
            waitTime--;
            yield return null;
        }
        if (request.isHttpError || !request.isDone || waitTime < 0)
        {
            Debug.Log("等待开始游戏请求失败");
            yield return null;
        }
        string result = request.downloadHandler.text;
        if (result == "OK")
        {
            // 玩家全部准备完毕
            dispatcher.Dispatch(ServiceEvent.PlayersReady);
        }
        else
        {
            // 开始游戏时间
            yield return gameBeginTimeWait;
            StartCoroutine("WaitGameBeginRequest", dispatcher);
            Debug.LogWarning("有玩家未准备");
        }
    }

    // 参数：结束后操作，所有发的牌，发牌目标位置
    IEnumerator DealCardsMotion(object[] parameters)
    {
        // Expects the array as { Action, List<CardUI>, RectTransform } in that order; any other
        // order throws at these casts.
        Action actionAfterDealCards = (Action)parameters[0];
        List<CardUI> cards = (List<CardUI>)parameters[1];
        RectTransform parent = (RectTransform)parameters[2];
        for (int i = 0; i < cards.Count; i++)
        {
            CardUI cardUI = cards[i];
            cardUI.SetParent(parent);
            // Cards are placed in list order, 25 units apart along x under parent: card 0 at 0,
            // card 3 at 75.
            cardUI.SetPos(new Vector3(i * 25, 0));
            yield return dealCardTimeWait;
        }
        // Runs once after the last card's wait. With an empty list it runs at once, with no wait.
        actionAfterDealCards.Invoke();
    }

    /// <summary>
    /// Uses the same 25-unit row as DealCardsMotion but takes { List&lt;CardUI&gt;, RectTransform
    /// }. It moves one card per frame and calls nothing when done.
    /// </summary>
    IEnumerator ArrangeCards(object[] parameters)
    {
        List<CardUI> cards = (List<CardUI>)parameters[0];
        RectTransform parent = (RectTransform)parameters[1];
        for (int i = 0; i < cards.Count; i++)
        {
            CardUI cardUI = cards[i];
            cardUI.SetParent(parent);
            cardUI.SetPos(new Vector3(i * 25, 0));
            yield return 0;
        }
    }

}
