/*
 * Connects the game table view to the shared dispatcher. The view's button events become
 * CommandEvents, and MediatorEvents from the commands drive table setup and card dealing.
 * OnRegister adds all five listeners before it asks for the GamePlay command, and OnRemove takes
 * the same five off.
 */
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;


public class GameMediator : EventMediator
{
    [Inject]
    public GameView gameView { get; set; }

    public override void OnRegister()
    {
        gameView.dispatcher.AddListener(ViewEvent.Ready, BeReady);
        gameView.dispatcher.AddListener(ViewEvent.UpdateGameModel, CallUpdateGameModelCommand);

        gameView.dispatcher.AddListener(ViewEvent.PlayCard, CallPlayCardsCommand);

        dispatcher.AddListener(MediatorEvent.InitGameView, InitGameView);
        dispatcher.AddListener(MediatorEvent.BeginPlay, SetTableUI);

        // The listeners are added first so that an InitGameView reply dispatched straight back is
        // not missed. InitGameView expects a GameModel as its data.
        dispatcher.Dispatch(CommandEvent.GamePlay, new object[] { MediatorEvent.InitGameView });
    }

    public override void OnRemove()
    {
        gameView.dispatcher.RemoveListener(ViewEvent.Ready, BeReady);
        gameView.dispatcher.RemoveListener(ViewEvent.UpdateGameModel, CallUpdateGameModelCommand);

        gameView.dispatcher.RemoveListener(ViewEvent.PlayCard, CallPlayCardsCommand);
        dispatcher.RemoveListener(MediatorEvent.InitGameView, InitGameView);
        dispatcher.RemoveListener(MediatorEvent.BeginPlay, SetTableUI);
    }

    void BeReady()
    {
        // Needs UserInfo's seats already filled, since it sends this player's gamePlayID with
        // ReadyToPlay.
        dispatcher.Dispatch(CommandEvent.GamePlay, new object[] { MediatorEvent.ReadyToPlay, UserInfo.Instance.curPlayerModel.gamePlayID });
    }

    void InitGameView(IEvent evt)
    {
        gameView.InitGameTable((GameModel)evt.data);
    }

    void SetTableUI()
    {
        gameView.DealCardsUI();
    }

    void CallUpdateGameModelCommand()
    {
        dispatcher.Dispatch(CommandEvent.UpdateGameModel);
    }

    void CallPlayCardsCommand(IEvent evt)
    {
        dispatcher.Dispatch(CommandEvent.PlayCards, evt.data);
    }
}
