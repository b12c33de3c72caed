/// <summary>
/// Event identifiers with fixed explicit numbers that are not consecutive.
/// </summary>
public enum GameDot
{
	AppStart = 1,
	AgreeYinSi = 41,
	UnAgreeYinSi = 42,
	Investment = 30,
	FirstGift = 31,
	RealName = 43,
	WeiXinLogin = 44,
	NewPlayerLiBao = 45,
	AlipayAuth = 46,
	EveryDay = 47,
	XuanShang = 48
}
