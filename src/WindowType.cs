/// <summary>
/// Window object names; WindowsManager.OpenWindow finds a Canvas child by ToString.
/// </summary>
public enum WindowType
{
    Login_Window,
    MainMenu_Window,
    Game_Window,
    Job_PopUp,
    Settings_PopUp,
    Reward_Window
}
