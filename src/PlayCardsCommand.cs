/*
 * Removes the objects of the played cards under CardsBeginPos, matched by BaseCard reference, then
 * starts ArrangeCards on the hand list kept in UserInfo.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using UnityEngine;

public class PlayCardsCommand : EventCommand
{
    // data: the played cards, already out of the hand
    public override void Execute()
    {
        List<BaseCard> playedCards = (List<BaseCard>)evt.data;
        // CardsBeginPos must be active, because GameObject.Find skips inactive objects.
        RectTransform cardsBeginPos = GameObject.Find("CardsBeginPos").GetComponent<RectTransform>();
        foreach (CardUI cardUI in cardsBeginPos.GetComponentsInChildren<CardUI>(true))
            if (playedCards.Contains(cardUI.card)) GameObject.Destroy(cardUI.gameObject);
        CoroutineHelper.Instance.TryStartCoroutine("ArrangeCards", new object[] { UserInfo.Instance.handCards, cardsBeginPos });
    }
}
