using System.Collections.Generic;
using UnityEngine;

public class UserInfo : MonoBehaviour
{
    public static UserInfo Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<UserInfo>();
            return instance;
        }
    }
    private static UserInfo instance;
    public UserModel userModel;
    public PlayerModel curPlayerModel;
    public PlayerModel leftPlayerModel;
    public PlayerModel rightPlayerModel;

    public List<CardUI> handCards;
}
