/*
 * Starts the login request with the "id psw" string from the event. On a true answer, it starts
 * the heart beat with the same string and loads the main scene; a false answer is only logged.
 */
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoginCommand : EventCommand
{
    // "id psw"
    private string param;

    public override void Execute()
    {
        // evt.data is itself an event, and that event's data holds the string.
        param = ((IEvent)evt.data).data.ToString();
        IEventDispatcher loginDispatcher = new EventDispatcher();
        loginDispatcher.AddListener(ServiceEvent.CallBack, OnLogin);
        CoroutineHelper.Instance.TryStartCoroutine("LoginRequest", new object[] { loginDispatcher, param });
    }

    private void OnLogin(IEvent loginEvent)
    {
        if ((bool)loginEvent.data)
        {
            // the heart beat answers on a dispatcher of its own
            CoroutineHelper.Instance.TryStartCoroutine("HeartBeatRequest", new object[] { new EventDispatcher(), param });
            SceneManager.LoadScene(SceneType.Main_Scene.ToString());
        }
        else
        {
            Debug.Log("Login failed");
        }
    }
}
