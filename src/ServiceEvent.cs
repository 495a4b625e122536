/// <summary>
/// Events the request coroutines raise on a command's own dispatcher.
/// </summary>
public enum ServiceEvent
{
    CallBack,
    PlayersReady
}
