/*
 * Wires the strange MVCS context: each view type gets its mediator, and each CommandEvent runs the
 * command of the same name when dispatched. GameRoot creates this context on the root object.
 */
using strange.extensions.context.impl;

public class GameContext : MVCSContext
{
    protected override void mapBindings()
    {
        BindMediator<LoginView, LoginMediator>();
        BindMediator<MainMenuView, MainMenuMediator>();
        BindMediator<GameView, GameMediator>();

        BindCommand<LoginCommand>(CommandEvent.Login);
        BindCommand<RegisterCommand>(CommandEvent.Register);
        BindCommand<MatchingCommand>(CommandEvent.Matching);
        BindCommand<GamePlayCommand>(CommandEvent.GamePlay);
        BindCommand<UpdateGameModelCommand>(CommandEvent.UpdateGameModel);
        BindCommand<PlayCardsCommand>(CommandEvent.PlayCards);
    }
}
