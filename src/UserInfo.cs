using System.Collections.Generic;
using UnityEngine;

public class UserInfo : MonoBehaviour
{
    public static UserInfo Instance
    {
        get
        {
            // Finds the scene object on first use; stays null if none exists.
            if (instance == null)
                instance = FindObjectOfType<UserInfo>();
            return instance;
        }
    }
    private static UserInfo instance;
    public UserModel userModel;
    public GameModel gameModel;
    public PlayerModel curPlayerModel;
    public PlayerModel leftPlayerModel;
    public PlayerModel rightPlayerModel;

    public List<CardUI> handCards;

    // the room the player sits in: the user's own player, the next one on the right, the one after on the left
    public void SetGameModel(GameModel gameModel)
    {
        this.gameModel = gameModel;
        List<PlayerModel> players = gameModel.players;
        // The user's own seat is found by name. If no name matches, FindIndex returns -1 and the
        // next line throws.
        int cur = players.FindIndex(p => p.name == userModel.userName);
        curPlayerModel = players[cur];
        // Seats wrap around: with three players and cur = 2, right is index 0 and left is index 1.
        rightPlayerModel = players[(cur + 1) % players.Count];
        leftPlayerModel = players[(cur + 2) % players.Count];
    }
}
