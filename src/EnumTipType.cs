/// <summary>
/// Tip message kinds, from None through turntable, mail, guide and login tips to endless-mode ball
/// and cooldown tips.
/// </summary>
public enum EnumTipType
{
	None = 0,
	TurnTable_Times = 1,
	TurnTable_Runing = 2,
	Mail_AllDelete = 3,
	Guide_ToDo = 4,
	Auth_Success = 5,
	Pay_Read = 6,
	GM_ReqSuccess = 7,
	Copy = 8,
	Custom_tip = 9,
	Login_Select = 10,
	Name_Success = 11,
	Friend_Success = 12,
	Endless_Ball = 13,
	Endless_CD = 14
}
