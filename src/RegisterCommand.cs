/*
 * Sends the registration request with the event's inner payload on a dispatcher of its own. The
 * boolean answer is only logged, and the scene stays as it is.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using UnityEngine;

public class RegisterCommand : EventCommand
{
    public override void Execute()
    {
        IEventDispatcher registerDispatcher = new EventDispatcher();
        registerDispatcher.AddListener(ServiceEvent.CallBack, OnRegister);
        CoroutineHelper.Instance.TryStartCoroutine("RegisterRequest", new object[] { registerDispatcher, ((IEvent)evt.data).data });
    }

    private void OnRegister(IEvent registerEvent)
    {
        Debug.Log((bool)registerEvent.data ? "Register succeeded" : "Register failed");
    }
}
