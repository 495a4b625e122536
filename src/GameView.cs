/*
 * Game table view. It raises ready and play events for the mediator, fills in names and scores,
 * and starts the dealing animation on CoroutineHelper. When dealing ends, it asks for a room
 * update and shows the play button.
 */
using System;
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;


public class GameView : View
{
    [Inject]
    public IEventDispatcher dispatcher { get; set; }


    /// <summary>
    /// The window is built and registered in Awake so it exists before Start or any mediator call
    /// uses it.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        window = new GameWindow(this);
        window.Register();
    }

    protected override void Start()
    {
        base.Start();
    }

    public void ReadyButtonOnClick()
    {
        dispatcher.Dispatch(ViewEvent.Ready);
    }

    public void ChuButtonOnClick()
    {
        List<CardUI> handUICards = UserInfo.Instance.handCards;
        List<CardUI> selectedCards = new List<CardUI>();
        // The hand is scanned from its end backwards, so selected cards are collected in reverse
        // hand order.
        for (int i = handUICards.Count - 1; i >= 0; i--)
        {
            if (handUICards[i].IsSelected)
            {
                selectedCards.Add(handUICards[i]);
            }
        }
        List<BaseCard> selectedCardsList = new List<BaseCard>();
        foreach (CardUI c in selectedCards)
        {
            selectedCardsList.Add(c.card);
        }
        // If CardTool rejects the set, the method returns with the hand untouched. Only a playable
        // set is removed from UserInfo.handCards and dispatched.
        if (!CardTool.CardsCanPlay(selectedCardsList)) return;
        foreach (CardUI cardUI in selectedCards)
        {
            handUICards.Remove(cardUI);
        }

        int playerID = UserInfo.Instance.curPlayerModel.gamePlayID;
        int playerIdWhoPlayCardsLast = UserInfo.Instance.rightPlayerModel.gamePlayID;
        ComboType comboType = CardTool.CardsComboType(selectedCardsList);
        int cardCount = CardTool.CardsCount(selectedCardsList);
        int cardWeight = CardTool.CardsWeight(selectedCardsList);
        object[] data = new object[] { playerID, playerIdWhoPlayCardsLast, comboType, cardCount, cardWeight };
        dispatcher.Dispatch(ViewEvent.PlayCard, selectedCardsList);

    }

    /// <summary>
    /// The names come from UserInfo's seats, so SetGameModel must have run first. Score and
    /// multiple come from the passed model.
    /// </summary>
    public void InitGameTable(GameModel gameModel)
    {
        window.Txt("CurPlayerName").text = UserInfo.Instance.curPlayerModel.name;
        window.Txt("LeftPlayerName").text = UserInfo.Instance.leftPlayerModel.name;
        window.Txt("RightPlayerName").text = UserInfo.Instance.rightPlayerModel.name;
        window.Txt("ScoreText").text = gameModel.baseScore.ToString();
        window.Txt("MultipleText").text = gameModel.multiple.ToString();
    }

    public void DealCardsUI()
    {
        /// start position
        RectTransform parent = window.Img("CurPlayerCards").rectTransform.Find("CardsBeginPos").GetComponent<RectTransform>();
        // ChuButton, which GameWindow.OnShow hides, appears only after the last card has been
        // dealt.
        Action actionAfterDealCards = () =>
        {
            // Dispatch ViewEvent
            dispatcher.Dispatch(ViewEvent.UpdateGameModel);
            window.btnDic["ChuButton"].gameObject.SetActive(true);
        };
        // The name and the array order must match DealCardsMotion's casts: action, cards, start
        // position.
        CoroutineHelper.Instance.TryStartCoroutine("DealCardsMotion", new object[] { actionAfterDealCards, UserInfo.Instance.handCards, parent });
    }

}
