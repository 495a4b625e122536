/*
 * Login screen view. It turns typed or saved credentials into a space-joined "id psw" string and
 * dispatches it as a Login or Register event.
 */
using System.IO;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;
public class LoginView : View {
    [Inject]
    public IEventDispatcher dispatcher{get;set;}
    protected override void Awake(){
        base.Awake();
        window = new LoginWindow(this);
        window.Register();
    }
    
    protected override void Start(){
        base.Start();
        var filePath = Application.persistentDataPath + @"//UserModel";
        // With no saved UserModel file the player logs in by hand. Otherwise the file's userName
        // and psw values are used to log in again at start.
        if (!File.Exists(filePath)) return;
        // if login successfully', write in local file
        StreamReader sr = new StreamReader(filePath);
        LitJson.JsonData jsonData = LitJson.JsonMapper.ToObject(sr);
        LoginButtonOnClick(jsonData["userName"].ToString(), jsonData["psw"].ToString());
        sr.Close();sr.Dispose();
    }
    public void LoginButtonOnClick(string id,string psw){
        // The single space is the separator CoroutineHelper splits on; for example, "u1" and "p1"
        // become "u1 p1".
        string param = id+ " " + psw;
        dispatcher.Dispatch(ViewEvent.Login,param);
    }
    public void RegisterButtonOnClick(string id, string psw)
    {
        string param = id + " " + psw;
        dispatcher.Dispatch(ViewEvent.Register, param);
    }
}
