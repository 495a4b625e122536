using strange.extensions.context.impl;
using UnityEngine;

// the start: on the root object, kept across scenes
public class GameRoot : ContextView
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        context = new GameContext();
    }

    private void OnApplicationQuit()
    {
        if (UserInfo.Instance.userModel != null)
            CoroutineHelper.Instance.TryStartCoroutine("SignOutRequest", new object[] { UserInfo.Instance.userModel.userName });
    }
}
