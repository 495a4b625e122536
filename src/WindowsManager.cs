using UnityEngine;

public class WindowsManager
{
    public static WindowsManager Instance
    {
        get
        {
            return instance;
        }
    }
    private static WindowsManager instance = new WindowsManager();

    // the window of that type is the scene's Canvas child of that name
    public void OpenWindow(WindowType type)
    {
        GameObject.Find("Canvas").transform.Find(type.ToString()).gameObject.SetActive(true);
    }
}
