/// <summary>
/// User actions, from logging in and registering to playing a card.
/// </summary>
public enum ViewEvent
{
    Login,
    Register,
    Matching,
    PopUp,
    Ready,
    UpdateGameModel,
    PlayCard
}
