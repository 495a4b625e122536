/*
 * Forwards the login view's Login and Register events to the shared dispatcher as CommandEvents.
 * The listeners are added on register and removed on remove.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;

public class LoginMediator : EventMediator{
    [Inject]
    public LoginView loginView{get;set;}

    public override void OnRegister(){
        loginView.dispatcher.AddListener(ViewEvent.Login,CallLoginCommand);
        loginView.dispatcher.AddListener(ViewEvent.Register,CallRegisterCommand);
    }

    public override void OnRemove()
    {
        loginView.dispatcher.RemoveListener(ViewEvent.Login,CallLoginCommand);
        loginView.dispatcher.RemoveListener(ViewEvent.Register,CallRegisterCommand);
    }

    /// <summary>
    /// The whole IEvent is forwarded as the payload, so the command finds the "id psw" string in
    /// its data.
    /// </summary>
    private void CallLoginCommand(IEvent evt)
    {
        // global loginCommand
        dispatcher.Dispatch(CommandEvent.Login,evt);
    }
    private void CallRegisterCommand(IEvent evt)
    {
        dispatcher.Dispatch(CommandEvent.Register,evt);
    }
}
