/*
 * Room state from matching: id, base score, multiple and players.
 */
using System.Collections.Generic;

public class GameModel
{
    public int roomID;
    public int baseScore;
    public int multiple;
    public List<PlayerModel> players;
}
