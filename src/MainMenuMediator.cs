/*
 * Passes the main menu's matching request on as CommandEvent.Matching and opens the pop-up windows
 * the menu asks for.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
public class MainMenuMediator : EventMediator
{
    [Inject]
    public MainMenuView mainView { get; set; }
    public override void OnRegister()
    {
        mainView.dispatcher.AddListener(ViewEvent.Matching, CallMatchingCommand);
        mainView.dispatcher.AddListener(ViewEvent.PopUp, PopUpWindow);
    }

    public override void OnRemove()
    {
        mainView.dispatcher.RemoveListener(ViewEvent.Matching, CallMatchingCommand);
        mainView.dispatcher.RemoveListener(ViewEvent.PopUp, PopUpWindow);
    }


    /// <summary>
    /// The IEvent itself is the payload; its data holds the "userName level" string.
    /// </summary>
    private void CallMatchingCommand(IEvent evt)
    {
        //  dispatcher for MatchingCommand
        dispatcher.Dispatch(CommandEvent.Matching, evt);
    }

    void PopUpWindow(IEvent evt)
    {
        // evt.data must be a WindowType, as MainMenuView sends.
        WindowsManager.Instance.OpenWindow((WindowType)evt.data);
    }

}
