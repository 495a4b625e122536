/*
 * Binds the main menu's buttons to MainMenuView: three play buttons with fixed levels and three
 * buttons that raise pop-ups. The remaining overrides only call the base window.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuWindow : BaseWindow
{
    public MainMenuWindow(View view) : base(view)
    {
        sceneType = SceneType.Main_Scene;
        windowType = WindowType.MainMenu_Window;
        isResident = true;
    }

    public override void AddListener(View view)
    {
        MainMenuView mainView = view as MainMenuView;
        // 遍历按钮，并添加响应事件
        foreach (var btn in btnDic)
        {
            // Unlike the other windows, keys are matched as they are, with no "OnClick" suffix.
            // Unknown keys get no listener.
            switch (btn.Key)
            {
                // The level is fixed per button, from Level1Play sending 1 up to Level3Play
                // sending 3. It ends up as the level field of the matching form.
                case "Level1Play":
                    btn.Value.onClick.AddListener(delegate
                    {
                        mainView.PlayButtonOnClick(1);
                    });
                    break;
                case "Level2Play":
                    btn.Value.onClick.AddListener(delegate
                    {
                        mainView.PlayButtonOnClick(2);
                    });
                    break;
                case "Level3Play":
                    btn.Value.onClick.AddListener(delegate
                    {
                        mainView.PlayButtonOnClick(3);
                    });
                    break;
                // Each pop-up button passes its own WindowType through the view to
                // MainMenuMediator, which opens that window.
                case "JobButton":
                    btn.Value.onClick.AddListener(delegate
                    {
                        mainView.JobButtonOnClick();
                    });
                    break;
                case "SettingsButton":
                    btn.Value.onClick.AddListener(delegate
                    {
                        mainView.SettingsButtonOnClick();
                    });
                    break;
                case "RewardButton":
                    btn.Value.onClick.AddListener(delegate
                    {
                        mainView.RewardButtonOnClick();
                    });
                    break;
                default:
                    break;
            }
        }
    }

    public override void Register() { base.Register(); }
    public override void RemoveListener() { base.RemoveListener(); }
    protected override void OnClose() { base.OnClose(); }
    protected override void OnShow() { base.OnShow(); }
    public override void Show() { base.Show(); }
    public override void Close() { base.Close(); }
}
