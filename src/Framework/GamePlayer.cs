// GameManager.Player; the player's data itself lives in PlayerModel.
public class GamePlayer
{
}
