/// <summary>
/// Message-name constants grouped by feature: currency refresh, in-game item, score and firing
/// events, activity, invite, task and mail views, and guide and agreement updates. As const strings
/// their values are compiled into each caller, and a sender and listener match only when the string
/// values agree, not the field names.
/// </summary>
public class MsgType
{
	public const string REFRESH_GOLD = "REFRESH_GOLD";
	public const string REFRESH_CRYSTAL = "REFRESH_CRYSTAL";
	public const string REFRESH_ENERGY = "REFRESH_ENERGY";

	//BM ************************************************************
	public const string GAME_USE_ITEM = "GAME_USE_ITEM"; //소비형 아이템 사용
	public const string GAME_USE_ITEM_ACK = "GAME_USE_ITEM_ACK"; //소비형 아이템 사용응답
	public const string GAME_GET_SCORE = "GAME_GET_SCORE"; //별이 차는걸 UI에 보여줌
	public const string GAME_CHANGE_ITEM_GRID = "GAME_CHANGE_ITEM_GRID";	// 타겟 아이템 교체
	public const string GAME_BUBBLE_FIRE = "GAME_BUBBLE_FIRE";
	public const string GAME_USE_BOMB = "GAME_USE_BOMB";

	//=================================================================
	public const string GAME_SCORE_CHANGE = "GAME_SCORE_CHANGE";
	/// <summary>
	/// EVE here and EVER in the next two names are part of the string values too, so each must be
	/// matched exactly as spelled.
	/// </summary>
	public const string GAME_EVE_MODE_INFO = "GAME_EVE_MODE_INFO";
	public const string GAME_EVER_MODE_SCORE_DRAW = "GAME_EVER_MODE_SCORE_DRAW";
	public const string GAME_EVER_MODE_REFRESH = "GAME_EVER_MODE_REFRESH";
	public const string REQ_ACCUM_RECHARGE_ROULETTE_AWARD_ACK = "REQ_ACCUM_RECHARGE_ROULETTE_AWARD_ACK";
	public const string REQ_ACCUM_RECHARGE_ROULETTE_INFO_ACK = "REQ_ACCUM_RECHARGE_ROULETTE_INFO_ACK";
	/// <summary>
	/// Unlike the other constants, this value differs from its field name, so code matching on the
	/// raw string must use UPDATE_INVITE_TASK.
	/// </summary>
	public const string UPDATE_INVITE_VIEW = "UPDATE_INVITE_TASK";
	public const string UPDATE_INVITE_CODE_VIEW = "UPDATE_INVITE_CODE_VIEW";
	public const string UPDATE_INVITE_LIST_VIEW = "UPDATE_INVITE_LIST_VIEW";
	public const string UPDATE_TASK_ICON_VIEW = "UPDATE_TASK_ICON_VIEW";
	public const string REQ_INVESTMENT_AWARD = "REQ_INVESTMENT_AWARD"; // 보상 요청
	public const string REQ_INVESTMENT_ACTIVITY = "REQ_INVESTMENT_ACTIVITY"; //  투자 조회
	public const string REQ_INVESTMENT_BUY = "REQ_INVESTMENT_BUY";
	public const string ADD_TIPS = "ADD_TIPS";
	public const string UPDATE_RED_DOT = "UPDATE_RED_DOT";
	public const string UPDATE_REWARD_RECORD = "UPDATE_REWARD_RECORD";
	public const string UPDATE_MAIL_VIEW = "UPDATE_MAIL_VIEW";

    public const string GET_GUIDE_PROGRESS = "GET_GUIDE_PROGRESS";

    //从排行榜跳到查看每日任务
    public const string GUIDE_TO_REWARDTASK = "GUIDE_TO_REWARDTASK";

    public const string GUIDE_TO_USEITEM = "GUIDE_TO_USEITEM";

    //服务政策变更
    public const string UPDATE_AGREEMENT = "UPDATE_AGREEMENT";

    public const string UPDATE_LINETIME = "UPDATE_LINETIME";

    public const string GAME_SWITCH_UPDATE = "GAME_SWITCH_UPDATE";
}
