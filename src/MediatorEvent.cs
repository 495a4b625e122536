/// <summary>
/// Actions GamePlayCommand reads as data[0] and dispatches back.
/// </summary>
public enum MediatorEvent
{
    InitGameView,
    BeginPlay,
    ReadyToPlay
}
