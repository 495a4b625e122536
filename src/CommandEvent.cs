/// <summary>
/// Events that GameContext binds, each to the command of the same name.
/// </summary>
public enum CommandEvent
{
    Login,
    Register,
    Matching,
    GamePlay,
    UpdateGameModel,
    PlayCards
}
