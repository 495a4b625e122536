/// <summary>
/// Scene names; ToString gives the name passed to SceneManager.LoadScene.
/// </summary>
public enum SceneType
{
    Login_Scene,
    Main_Scene,
    Game_Scene
}
