/*
 * Wires the login screen's buttons to LoginView and reads the ID and password fields when a button
 * is clicked.
 */
using System;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LoginWindow : BaseWindow {

    public LoginWindow(View view):base(view){
        sceneType = SceneType.Login_Scene;
        windowType = WindowType.Login_Window;
        isResident = true;
    }
    public override void AddListener(View view)
    {
        LoginView loginView = view as LoginView;
        foreach (var btn in btnDic)
        {
            // Each button key plus "OnClick" is matched to a LoginView method name; other buttons
            // get no listener.
            switch(btn.Key+"OnClick")
            {
                case "LoginButtonOnClick":
                    btn.Value.onClick.AddListener(delegate {
                        // The fields are read inside the delegate, so the text sent is whatever is
                        // typed at the moment of the click, not at registration.
                        loginView.LoginButtonOnClick(inputDic["IDField"].text,inputDic["PswField"].text);
                    });
                    break;
                case "RegisterButtonOnClick":
                    btn.Value.onClick.AddListener(delegate
                    {
                        loginView.RegisterButtonOnClick(inputDic["IDField"].text, inputDic["PswField"].text);
                    });
                    break;
            }
        }
    }

    public override void Register()
    {
        base.Register();
    }
    protected override void OnClose()
    {

    }

    protected override void OnShow()
    {

    }
    public override void Show()
    {
        base.Show();
    }
    public override void Close()
    {
        base.Close();
    }
}
