/*
 * Handles game-view requests carried as an object array whose first item picks the action.
 * InitGameView dispatches the game model stored in UserInfo. ReadyToPlay starts the ready request
 * on a dispatcher of its own. When that request reports PlayersReady, BeginPlay builds one CardUI
 * object per card of the current player's hand, stores them in UserInfo and dispatches BeginPlay.
 */
using System.Collections.Generic;
using System.Linq;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayCommand : EventCommand
{
    // data: a MediatorEvent, then its parameters
    public override void Execute()
    {
        object[] data = (object[])evt.data;
        switch ((MediatorEvent)data[0])
        {
            case MediatorEvent.InitGameView:
                dispatcher.Dispatch(MediatorEvent.InitGameView, UserInfo.Instance.gameModel);
                break;
            case MediatorEvent.ReadyToPlay:
                IEventDispatcher readyDispatcher = new EventDispatcher();
                readyDispatcher.AddListener(ServiceEvent.PlayersReady, BeginPlay);
                CoroutineHelper.Instance.TryStartCoroutine("ReadyRequest", new object[] { readyDispatcher, data[1] });
                break;
            default:
                break;
        }
    }

    // all players are ready: the hand, by weight, one card object each
    private void BeginPlay()
    {
        List<CardUI> handCards = new List<CardUI>();
        // OrderBy is stable, so equal weights keep their dealt order; weights 15, 3, 3 come out as
        // 3, 3, 15.
        foreach (BaseCard card in UserInfo.Instance.curPlayerModel.cards.OrderBy(c => c.weight))
        {
            GameObject cardObject = new GameObject("Card" + card.weight + "_" + card.suit);
            // The Button goes first, because CardUI's Awake runs inside AddComponent and
            // subscribes to it.
            cardObject.AddComponent<Button>();
            CardUI cardUI = cardObject.AddComponent<CardUI>();
            cardUI.card = card;
            handCards.Add(cardUI);
        }
        UserInfo.Instance.handCards = handCards;
        dispatcher.Dispatch(MediatorEvent.BeginPlay);
    }
}
