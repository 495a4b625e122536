/*
 * One seat: game-play id, player name and dealt cards.
 */
using System.Collections.Generic;

public class PlayerModel
{
    public int gamePlayID;
    public string name;
    public List<BaseCard> cards;
}
