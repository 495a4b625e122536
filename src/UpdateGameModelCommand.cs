/*
 * Asks for the current room by its roomID, stores the returned model through UserInfo and
 * dispatches InitGameView with it. It needs gameModel already set by matching.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;

public class UpdateGameModelCommand : EventCommand
{
    public override void Execute()
    {
        IEventDispatcher updateDispatcher = new EventDispatcher();
        updateDispatcher.AddListener(ServiceEvent.CallBack, OnUpdated);
        CoroutineHelper.Instance.TryStartCoroutine("UpdateGameModelRequest", new object[] { updateDispatcher, UserInfo.Instance.gameModel.roomID });
    }

    private void OnUpdated(IEvent updateEvent)
    {
        UserInfo.Instance.SetGameModel((GameModel)updateEvent.data);
        dispatcher.Dispatch(MediatorEvent.InitGameView, updateEvent.data);
    }
}
