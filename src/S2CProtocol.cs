/// <summary>
/// Maps each server-to-client message to its numeric protocol tag and its request payload type,
/// through one shared instance whose Protocol table NetReceiver reads to turn a message type into a
/// tag. The constructor fills that table, and each nested class is an empty marker type that names
/// one message and repeats its tag as a Tag constant. The numbers in the constructor and the Tag
/// constants are separate copies, so a tag change has to be made in both places.
/// </summary>
public class S2CProtocol : Sproto.ProtocolBase
{
	/// <summary>
	/// Private, so the only instance is the one held by Instance; it runs when that static field is
	/// initialized, before Protocol can be read through it.
	/// </summary>
	private S2CProtocol ()
	{
		// Each message gets two calls with the same tag: SetProtocol binds the marker type, which
		// is what protocol[typeof(T)] looks up, and SetRequest binds the S2CSprotoType request
		// class for that tag.
		Protocol.SetProtocol<bought_monthly_card>(49);
		Protocol.SetRequest <S2CSprotoType.bought_monthly_card.request>(49);
		Protocol.SetProtocol<delete_mail>(90);
		Protocol.SetRequest <S2CSprotoType.delete_mail.request>(90);
		Protocol.SetProtocol<game_broadcast_info>(35);
		Protocol.SetRequest <S2CSprotoType.game_broadcast_info.request>(35);
		Protocol.SetProtocol<game_notice_info>(164);
		Protocol.SetRequest <S2CSprotoType.game_notice_info.request>(164);
		// heartbeat is the one message here registered without a request type, only its marker and
		// tag 1.
		Protocol.SetProtocol<heartbeat>(1);
		Protocol.SetProtocol<kick_user>(9);
		Protocol.SetRequest <S2CSprotoType.kick_user.request>(9);
		Protocol.SetProtocol<mail_list>(18);
		Protocol.SetRequest <S2CSprotoType.mail_list.request>(18);
		Protocol.SetProtocol<mall_list>(34);
		Protocol.SetRequest <S2CSprotoType.mall_list.request>(34);
		Protocol.SetProtocol<notice>(28);
		Protocol.SetRequest <S2CSprotoType.notice.request>(28);
		// Tags are not contiguous: they run from 1 up to 308 with gaps, and the entries are listed
		// by name rather than by number.
		Protocol.SetProtocol<notify_alipay_auth>(307);
		Protocol.SetRequest <S2CSprotoType.notify_alipay_auth.request>(307);
		Protocol.SetProtocol<pay_order_result>(71);
		Protocol.SetRequest <S2CSprotoType.pay_order_result.request>(71);
		Protocol.SetProtocol<popup_msg>(89);
		Protocol.SetRequest <S2CSprotoType.popup_msg.request>(89);
		Protocol.SetProtocol<purchase_notify>(45);
		Protocol.SetRequest <S2CSprotoType.purchase_notify.request>(45);
		Protocol.SetProtocol<push_activity_cfg>(83);
		Protocol.SetRequest <S2CSprotoType.push_activity_cfg.request>(83);
		Protocol.SetProtocol<push_bulletins>(92);
		Protocol.SetRequest <S2CSprotoType.push_bulletins.request>(92);
		Protocol.SetProtocol<push_changed_task>(5);
		Protocol.SetRequest <S2CSprotoType.push_changed_task.request>(5);
		Protocol.SetProtocol<push_concessional_gift_result>(301);
		Protocol.SetRequest <S2CSprotoType.push_concessional_gift_result.request>(301);
		Protocol.SetProtocol<push_first_gift_result>(302);
		Protocol.SetRequest <S2CSprotoType.push_first_gift_result.request>(302);
		Protocol.SetProtocol<push_get_icon_box>(166);
		Protocol.SetRequest <S2CSprotoType.push_get_icon_box.request>(166);
		// The numbers 300 to 308 are all taken: investment result 300, concessional gift 301,
		// first gift 302, offer reward records 303 to 305, ever mode score draw 306, alipay auth
		// 307 and ever mode refresh 308, so a new tag must not reuse any of them.
		Protocol.SetProtocol<push_investment_result>(300);
		Protocol.SetRequest <S2CSprotoType.push_investment_result.request>(300);
		Protocol.SetProtocol<push_mul_activity>(86);
		Protocol.SetRequest <S2CSprotoType.push_mul_activity.request>(86);
		Protocol.SetProtocol<push_new_close_open_activity>(106);
		Protocol.SetRequest <S2CSprotoType.push_new_close_open_activity.request>(106);
		Protocol.SetProtocol<push_notify_anti_addiction>(162);
		Protocol.SetRequest <S2CSprotoType.push_notify_anti_addiction.request>(162);
		Protocol.SetProtocol<push_prop_change>(107);
		Protocol.SetRequest <S2CSprotoType.push_prop_change.request>(107);
		Protocol.SetProtocol<push_red_point_tips>(115);
		Protocol.SetRequest <S2CSprotoType.push_red_point_tips.request>(115);
		Protocol.SetProtocol<push_removed_task>(70);
		Protocol.SetRequest <S2CSprotoType.push_removed_task.request>(70);
		Protocol.SetProtocol<push_tb_cfg>(114);
		Protocol.SetRequest <S2CSprotoType.push_tb_cfg.request>(114);
		Protocol.SetProtocol<push_update_player_bind_phone>(182);
		Protocol.SetRequest <S2CSprotoType.push_update_player_bind_phone.request>(182);
		Protocol.SetProtocol<push_whole_point_day>(103);
		Protocol.SetRequest <S2CSprotoType.push_whole_point_day.request>(103);
		Protocol.SetProtocol<s2c_test>(2);
		Protocol.SetRequest <S2CSprotoType.s2c_test.request>(2);
		Protocol.SetProtocol<send_ever_mode_refresh>(308);
		Protocol.SetRequest <S2CSprotoType.send_ever_mode_refresh.request>(308);
		Protocol.SetProtocol<send_ever_mode_score_draw>(306);
		Protocol.SetRequest <S2CSprotoType.send_ever_mode_score_draw.request>(306);
		Protocol.SetProtocol<send_gm_help_data>(141);
		Protocol.SetRequest <S2CSprotoType.send_gm_help_data.request>(141);
		Protocol.SetProtocol<send_gm_help_data_end>(142);
		Protocol.SetRequest <S2CSprotoType.send_gm_help_data_end.request>(142);
		// The gm help data messages take three consecutive tags, start 140, data 141 and end 142;
		// last rank data (63 to 65), offer reward task record (303 to 305) and rank data (46 to
		// 48) follow the same start, data, end numbering.
		Protocol.SetProtocol<send_gm_help_data_start>(140);
		Protocol.SetRequest <S2CSprotoType.send_gm_help_data_start.request>(140);
		Protocol.SetProtocol<send_last_rank_data>(64);
		Protocol.SetRequest <S2CSprotoType.send_last_rank_data.request>(64);
		Protocol.SetProtocol<send_last_rank_data_end>(65);
		Protocol.SetRequest <S2CSprotoType.send_last_rank_data_end.request>(65);
		Protocol.SetProtocol<send_last_rank_data_start>(63);
		Protocol.SetRequest <S2CSprotoType.send_last_rank_data_start.request>(63);
		Protocol.SetProtocol<send_offer_reward_task_record>(304);
		Protocol.SetRequest <S2CSprotoType.send_offer_reward_task_record.request>(304);
		Protocol.SetProtocol<send_offer_reward_task_record_end>(305);
		Protocol.SetRequest <S2CSprotoType.send_offer_reward_task_record_end.request>(305);
		Protocol.SetProtocol<send_offer_reward_task_record_start>(303);
		Protocol.SetRequest <S2CSprotoType.send_offer_reward_task_record_start.request>(303);
		Protocol.SetProtocol<send_rank_data>(47);
		Protocol.SetRequest <S2CSprotoType.send_rank_data.request>(47);
		Protocol.SetProtocol<send_rank_data_end>(48);
		Protocol.SetRequest <S2CSprotoType.send_rank_data_end.request>(48);
		Protocol.SetProtocol<send_rank_data_start>(46);
		Protocol.SetRequest <S2CSprotoType.send_rank_data_start.request>(46);
	}

	/// <summary>
	/// Created by the static initializer, so the constructor's registrations run once, when the
	/// type is first initialized.
	/// </summary>
	public static S2CProtocol Instance = new S2CProtocol();
	/// <summary>
	/// Marker classes like this hold only a Tag constant and serve as type arguments, for example
	/// NetReceiver.AddHandler&lt;bought_monthly_card&gt;; their Tag must equal the number given for
	/// them in the constructor, here 49.
	/// </summary>
	public class bought_monthly_card
	{
		public const int Tag = 49;
	}
	public class delete_mail
	{
		public const int Tag = 90;
	}
	public class game_broadcast_info
	{
		public const int Tag = 35;
	}
	public class game_notice_info
	{
		public const int Tag = 164;
	}
	public class heartbeat
	{
		public const int Tag = 1;
	}
	public class kick_user
	{
		public const int Tag = 9;
	}
	public class mail_list
	{
		public const int Tag = 18;
	}
	public class mall_list
	{
		public const int Tag = 34;
	}
	public class notice
	{
		public const int Tag = 28;
	}
	public class notify_alipay_auth
	{
		public const int Tag = 307;
	}
	public class pay_order_result
	{
		public const int Tag = 71;
	}
	public class popup_msg
	{
		public const int Tag = 89;
	}
	public class purchase_notify
	{
		public const int Tag = 45;
	}
	public class push_activity_cfg
	{
		public const int Tag = 83;
	}
	public class push_bulletins
	{
		public const int Tag = 92;
	}
	public class push_changed_task
	{
		public const int Tag = 5;
	}
	public class push_concessional_gift_result
	{
		public const int Tag = 301;
	}
	public class push_first_gift_result
	{
		public const int Tag = 302;
	}
	public class push_get_icon_box
	{
		public const int Tag = 166;
	}
	public class push_investment_result
	{
		public const int Tag = 300;
	}
	public class push_mul_activity
	{
		public const int Tag = 86;
	}
	public class push_new_close_open_activity
	{
		public const int Tag = 106;
	}
	public class push_notify_anti_addiction
	{
		public const int Tag = 162;
	}
	public class push_prop_change
	{
		public const int Tag = 107;
	}
	public class push_red_point_tips
	{
		public const int Tag = 115;
	}
	public class push_removed_task
	{
		public const int Tag = 70;
	}
	public class push_tb_cfg
	{
		public const int Tag = 114;
	}
	public class push_update_player_bind_phone
	{
		public const int Tag = 182;
	}
	public class push_whole_point_day
	{
		public const int Tag = 103;
	}
	public class s2c_test
	{
		public const int Tag = 2;
	}
	public class send_ever_mode_refresh
	{
		public const int Tag = 308;
	}
	public class send_ever_mode_score_draw
	{
		public const int Tag = 306;
	}
	public class send_gm_help_data
	{
		public const int Tag = 141;
	}
	public class send_gm_help_data_end
	{
		public const int Tag = 142;
	}
	public class send_gm_help_data_start
	{
		public const int Tag = 140;
	}
	public class send_last_rank_data
	{
		public const int Tag = 64;
	}
	public class send_last_rank_data_end
	{
		public const int Tag = 65;
	}
	public class send_last_rank_data_start
	{
		public const int Tag = 63;
	}
	public class send_offer_reward_task_record
	{
		public const int Tag = 304;
	}
	public class send_offer_reward_task_record_end
	{
		public const int Tag = 305;
	}
	/// <summary>
	/// Start marker of the offer reward task record series; its Tag 303 sits just before the record
	/// marker (304) and the end marker (305) above.
	/// </summary>
	public class send_offer_reward_task_record_start
	{
		public const int Tag = 303;
	}
	public class send_rank_data
	{
		public const int Tag = 47;
	}
	public class send_rank_data_end
	{
		public const int Tag = 48;
	}
	public class send_rank_data_start
	{
		public const int Tag = 46;
	}
}
