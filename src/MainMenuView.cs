/*
 * Main menu view. It shows the logged-in user's name and dispatches matching and pop-up requests
 * for the mediator.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;


public class MainMenuView : View
{
    [Inject]
    public IEventDispatcher dispatcher { get; set; }


    protected override void Awake()
    {
        base.Awake();
        window = new MainMenuWindow(this);
        window.Register();
    }

    protected override void Start()
    {
        base.Start();
        Text userNameText = window.Txt("UserName");
        // The name is set only if the window has a UserName text. UserInfo.Instance.userModel must
        // already have been set by login.
        if (userNameText != null)
            userNameText.text = UserInfo.Instance.userModel.userName;
    }


    public void PlayButtonOnClick(int level)
    {
        // Builds "userName level"; for example, "abc" at level 3 gives "abc 3", which
        // MatchingRequest splits into id and level.
        string str = UserInfo.Instance.userModel.userName + " " + level;
        dispatcher.Dispatch(ViewEvent.Matching, str);
    }

    public void JobButtonOnClick()
    {
        dispatcher.Dispatch(ViewEvent.PopUp, WindowType.Job_PopUp);
    }

    public void SettingsButtonOnClick()
    {
        dispatcher.Dispatch(ViewEvent.PopUp, WindowType.Settings_PopUp);

    }

    public void RewardButtonOnClick()
    {
        dispatcher.Dispatch(ViewEvent.PopUp, WindowType.Reward_Window);

    }

}
