/*
 * Sends a matching request with the event's inner payload. When the callback brings a GameModel,
 * it stores the model through UserInfo.SetGameModel before loading the game scene, so the model is
 * in place when that scene starts.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using UnityEngine.SceneManagement;

public class MatchingCommand : EventCommand
{
    public override void Execute()
    {
        IEventDispatcher matchingDispatcher = new EventDispatcher();
        matchingDispatcher.AddListener(ServiceEvent.CallBack, OnMatched);
        // "name level"
        CoroutineHelper.Instance.TryStartCoroutine("MatchingRequest", new object[] { matchingDispatcher, ((IEvent)evt.data).data });
    }

    private void OnMatched(IEvent matchingEvent)
    {
        UserInfo.Instance.SetGameModel((GameModel)matchingEvent.data);
        SceneManager.LoadScene(SceneType.Game_Scene.ToString());
    }
}
