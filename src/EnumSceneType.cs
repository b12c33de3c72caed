/// <summary>
/// Scene types from Login to Endless, with None last.
/// </summary>
public enum EnumSceneType
{
	Login = 0,
	Main = 1,
	Loading = 2,
	Play = 3,
	Endless = 4,
	None = 5
}
