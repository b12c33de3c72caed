/// <summary>
/// Jump targets: shop, general game, or endless game.
/// </summary>
public enum JumpType
{
	Shop = 0,
	GeneralGame = 1,
	EndLessGame = 2
}
