/*
 * Base for a window driven by a strange View. Register collects the view's buttons and input
 * fields, inactive ones included, into dictionaries keyed by object name, then calls the
 * AddListener hook and shows the window. Subclasses override AddListener, OnShow and OnClose. Show
 * and Close switch the view's object on and off around those hooks. Txt and Img search the view's
 * children by name on every call.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

public class BaseWindow
{
    public SceneType sceneType;
    public WindowType windowType;
    public bool isResident;
    public Dictionary<string, Button> btnDic = new Dictionary<string, Button>();
    public Dictionary<string, InputField> inputDic = new Dictionary<string, InputField>();
    protected View view;

    public BaseWindow(View view)
    {
        this.view = view;
    }

    // gathers the view's buttons and input fields by object name, listens to them and shows the window
    public virtual void Register()
    {
        foreach (Button btn in view.GetComponentsInChildren<Button>(true))
            btnDic[btn.gameObject.name] = btn;
        foreach (InputField input in view.GetComponentsInChildren<InputField>(true))
            inputDic[input.gameObject.name] = input;
        AddListener(view);
        Show();
    }

    public virtual void AddListener(View view)
    {
    }

    /// <summary>
    /// Only button listeners are dropped; input fields and both dictionaries stay as they are.
    /// </summary>
    public virtual void RemoveListener()
    {
        foreach (Button btn in btnDic.Values)
            btn.onClick.RemoveAllListeners();
    }

    public virtual void Show()
    {
        view.gameObject.SetActive(true);
        OnShow();
    }

    public virtual void Close()
    {
        // OnClose runs while the view is still active.
        OnClose();
        view.gameObject.SetActive(false);
    }

    protected virtual void OnShow()
    {
    }

    protected virtual void OnClose()
    {
    }

    public Text Txt(string name)
    {
        return Child<Text>(name);
    }

    public Image Img(string name)
    {
        return Child<Image>(name);
    }

    private T Child<T>(string name) where T : Component
    {
        foreach (T child in view.GetComponentsInChildren<T>(true))
            if (child.gameObject.name == name) return child;
        return null;
    }
}
