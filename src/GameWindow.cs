/*
 * Binds the game scene's buttons to GameView and hides the play-phase buttons whenever the window
 * is shown.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class GameWindow: BaseWindow
{
    public GameWindow (View view):base(view)
    {
        sceneType = SceneType.Game_Scene;
        windowType = WindowType.Game_Window;
        isResident = true;
    }
    
    public override void AddListener(View view)
    {
        base.AddListener(view);
        GameView gameView = view as GameView;
        foreach (var btn in btnDic)
        {
            // Each button's key plus "OnClick" is matched to the GameView method of that name.
            // Keys with no match get no listener.
            switch (btn.Key + "OnClick")
            {
                case "ReadyButtonOnClick":
                    btn.Value.onClick.AddListener(delegate
                    {
                        gameView.ReadyButtonOnClick();
                        // btn is a fresh variable on each foreach pass, so this hides the ready
                        // button itself and it cannot be clicked again.
                        btn.Value.gameObject.SetActive(false);
                    });
                    break;
                case "ChuButtonOnClick":
                    btn.Value.onClick.AddListener(delegate
                    {
                        gameView.ChuButtonOnClick();
                    });
                    break;
                default:
                    break;
            }
        }
    }

    public override void Close()
    {
        base.Close();
    }

    public override void Register()
    {
        base.Register();
    }

    public override void RemoveListener()
    {
        base.RemoveListener();
    }

    public override void Show()
    {
        base.Show();
    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    protected override void OnShow()
    {
        base.OnShow();
        // These four start hidden; GameView shows ChuButton again after dealing.
        btnDic["QiangButton"].gameObject.SetActive(false);
        btnDic["BuQiangButton"].gameObject.SetActive(false);
        btnDic["ChuButton"].gameObject.SetActive(false);
        btnDic["BuChuButton"].gameObject.SetActive(false);
    }
}
