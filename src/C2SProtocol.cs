/*
 * Builds a single, process-wide table that ties each named message to a numeric tag and to the
 * request and response types defined under C2SSprotoType. The private constructor makes three
 * kinds of calls on the Protocol object, all keyed by the same tag: SetProtocol with a nested
 * marker class of this type, SetRequest with the matching request type, and SetResponse with the
 * matching response type. Each nested marker class repeats its number as a Tag constant, so code
 * can name a message by type or by number. The static Instance field runs the constructor once,
 * the first time C2SProtocol is initialized.
 */
using Sproto;
/// <summary>
/// Adds nothing to ProtocolBase except its constructor and the nested marker classes. All
/// registration work happens in that constructor, and the Instance field holds the result. The
/// entries are sorted by message name, not by tag, so tag numbers jump around as you read down.
/// </summary>
public class C2SProtocol : ProtocolBase {
	/// <summary>
	/// Private, so only the static Instance initializer can construct this type. A second instance
	/// would call every SetProtocol, SetRequest and SetResponse again with the same tags.
	/// </summary>
	private C2SProtocol()	{
		// Each message gets a group of calls with one shared tag, here 190. The type argument to
		// SetProtocol is the nested bind_phone_number class declared further down, and its Tag
		// constant must stay at 190. If the literal here and that constant differ, code that uses
		// the constant will point at another message or at none.
		Protocol.SetProtocol<C2SProtocol.bind_phone_number>(190);
		Protocol.SetRequest<C2SSprotoType.bind_phone_number.request>(190);
		Protocol.SetResponse<C2SSprotoType.bind_phone_number.response>(190);
		// The mail messages take the contiguous tags 127 through 132: get_mail_list 127, open_mail
		// 128, take_mail_reward 129, take_all_mail_reward 130, delete_mail 131 and delete_all_mail
		// 132. Their groups appear in alphabetical order here.
		Protocol.SetProtocol<C2SProtocol.delete_all_mail>(132);
		Protocol.SetRequest<C2SSprotoType.delete_all_mail.request>(132);
		Protocol.SetResponse<C2SSprotoType.delete_all_mail.response>(132);
		Protocol.SetProtocol<C2SProtocol.delete_mail>(131);
		Protocol.SetRequest<C2SSprotoType.delete_mail.request>(131);
		Protocol.SetResponse<C2SSprotoType.delete_mail.response>(131);
		// Tag 2 belongs to get. Together with handshake (1) and heartbeat (3), these are the three
		// smallest tags in the table.
		Protocol.SetProtocol<C2SProtocol.get>(2);
		Protocol.SetRequest<C2SSprotoType.get.request>(2);
		Protocol.SetResponse<C2SSprotoType.get.response>(2);
		Protocol.SetProtocol<C2SProtocol.get_fast_login_account>(149);
		Protocol.SetRequest<C2SSprotoType.get_fast_login_account.request>(149);
		Protocol.SetResponse<C2SSprotoType.get_fast_login_account.response>(149);
		Protocol.SetProtocol<C2SProtocol.get_mail_list>(127);
		Protocol.SetRequest<C2SSprotoType.get_mail_list.request>(127);
		Protocol.SetResponse<C2SSprotoType.get_mail_list.response>(127);
		Protocol.SetProtocol<C2SProtocol.get_newbie_guide_gift>(605);
		Protocol.SetRequest<C2SSprotoType.get_newbie_guide_gift.request>(605);
		Protocol.SetResponse<C2SSprotoType.get_newbie_guide_gift.response>(605);
		Protocol.SetProtocol<C2SProtocol.get_newbie_guide_progress>(157);
		Protocol.SetRequest<C2SSprotoType.get_newbie_guide_progress.request>(157);
		Protocol.SetResponse<C2SSprotoType.get_newbie_guide_progress.response>(157);
		Protocol.SetProtocol<C2SProtocol.get_redpoint>(151);
		Protocol.SetRequest<C2SSprotoType.get_redpoint.request>(151);
		Protocol.SetResponse<C2SSprotoType.get_redpoint.response>(151);
		Protocol.SetProtocol<C2SProtocol.get_user_bio>(153);
		Protocol.SetRequest<C2SSprotoType.get_user_bio.request>(153);
		Protocol.SetResponse<C2SSprotoType.get_user_bio.response>(153);
		// The gm message, tag 109, has a full request and response pair like most entries. Its
		// name is used as it stands.
		Protocol.SetProtocol<C2SProtocol.gm>(109);
		Protocol.SetRequest<C2SSprotoType.gm.request>(109);
		Protocol.SetResponse<C2SSprotoType.gm.response>(109);
		// Handshake, tag 1, registers a protocol and a request but no SetResponse call. Any code
		// that expects a registered response type for tag 1 will not find one here.
		Protocol.SetProtocol<C2SProtocol.handshake>(1);
		Protocol.SetRequest<C2SSprotoType.handshake.request>(1);
		// Heartbeat, tag 3, registers all three parts, unlike handshake just above it.
		Protocol.SetProtocol<C2SProtocol.heartbeat>(3);
		Protocol.SetRequest<C2SSprotoType.heartbeat.request>(3);
		Protocol.SetResponse<C2SSprotoType.heartbeat.response>(3);
		// Login uses tag 100. Tags 100 through 109 are spread across login, req_task_list,
		// req_task_reward, req_backpack_data, use_prop, recycle_prop and gm, each placed at its
		// alphabetical position rather than together.
		Protocol.SetProtocol<C2SProtocol.login>(100);
		Protocol.SetRequest<C2SSprotoType.login.request>(100);
		Protocol.SetResponse<C2SSprotoType.login.response>(100);
		Protocol.SetProtocol<C2SProtocol.modify_nickname>(191);
		Protocol.SetRequest<C2SSprotoType.modify_nickname.request>(191);
		Protocol.SetResponse<C2SSprotoType.modify_nickname.response>(191);
		Protocol.SetProtocol<C2SProtocol.open_mail>(128);
		Protocol.SetRequest<C2SSprotoType.open_mail.request>(128);
		Protocol.SetResponse<C2SSprotoType.open_mail.response>(128);
		Protocol.SetProtocol<C2SProtocol.recycle_prop>(108);
		Protocol.SetRequest<C2SSprotoType.recycle_prop.request>(108);
		Protocol.SetResponse<C2SSprotoType.recycle_prop.response>(108);
		Protocol.SetProtocol<C2SProtocol.req_accum_recharge_roulette_award>(610);
		Protocol.SetRequest<C2SSprotoType.req_accum_recharge_roulette_award.request>(610);
		Protocol.SetResponse<C2SSprotoType.req_accum_recharge_roulette_award.response>(610);
		Protocol.SetProtocol<C2SProtocol.req_accum_recharge_roulette_info>(609);
		Protocol.SetRequest<C2SSprotoType.req_accum_recharge_roulette_info.request>(609);
		Protocol.SetResponse<C2SSprotoType.req_accum_recharge_roulette_info.response>(609);
		Protocol.SetProtocol<C2SProtocol.req_activity_cfg>(201);
		Protocol.SetRequest<C2SSprotoType.req_activity_cfg.request>(201);
		Protocol.SetResponse<C2SSprotoType.req_activity_cfg.response>(201);
		Protocol.SetProtocol<C2SProtocol.req_activity_reward>(206);
		Protocol.SetRequest<C2SSprotoType.req_activity_reward.request>(206);
		Protocol.SetResponse<C2SSprotoType.req_activity_reward.response>(206);
		Protocol.SetProtocol<C2SProtocol.req_activity_tab_list>(168);
		Protocol.SetRequest<C2SSprotoType.req_activity_tab_list.request>(168);
		Protocol.SetResponse<C2SSprotoType.req_activity_tab_list.response>(168);
		Protocol.SetProtocol<C2SProtocol.req_alipay_auth>(713);
		Protocol.SetRequest<C2SSprotoType.req_alipay_auth.request>(713);
		Protocol.SetResponse<C2SSprotoType.req_alipay_auth.response>(713);
		Protocol.SetProtocol<C2SProtocol.req_auth_idcard_verify>(475);
		Protocol.SetRequest<C2SSprotoType.req_auth_idcard_verify.request>(475);
		Protocol.SetResponse<C2SSprotoType.req_auth_idcard_verify.response>(475);
		// req_backpack_data, tag 106, registers a response type but no SetRequest. It is the only
		// entry in this table that lacks a request type.
		Protocol.SetProtocol<C2SProtocol.req_backpack_data>(106);
		Protocol.SetResponse<C2SSprotoType.req_backpack_data.response>(106);
		Protocol.SetProtocol<C2SProtocol.req_bind_phone_idcard>(368);
		Protocol.SetRequest<C2SSprotoType.req_bind_phone_idcard.request>(368);
		Protocol.SetResponse<C2SSprotoType.req_bind_phone_idcard.response>(368);
		Protocol.SetProtocol<C2SProtocol.req_black_list_function>(320);
		Protocol.SetRequest<C2SSprotoType.req_black_list_function.request>(320);
		Protocol.SetResponse<C2SSprotoType.req_black_list_function.response>(320);
		Protocol.SetProtocol<C2SProtocol.req_broadcast_guide>(365);
		Protocol.SetRequest<C2SSprotoType.req_broadcast_guide.request>(365);
		Protocol.SetResponse<C2SSprotoType.req_broadcast_guide.response>(365);
		Protocol.SetProtocol<C2SProtocol.req_bubble_fire>(720);
		Protocol.SetRequest<C2SSprotoType.req_bubble_fire.request>(720);
		Protocol.SetResponse<C2SSprotoType.req_bubble_fire.response>(720);
		// The monthly-card messages take tags 162 (req_monthly_card_ui_data), 163
		// (req_receive_monthly_card) and 164 (req_buy_monthly_card), which sit next to
		// req_payment_order at 161.
		Protocol.SetProtocol<C2SProtocol.req_buy_monthly_card>(164);
		Protocol.SetRequest<C2SSprotoType.req_buy_monthly_card.request>(164);
		Protocol.SetResponse<C2SSprotoType.req_buy_monthly_card.response>(164);
		Protocol.SetProtocol<C2SProtocol.req_cancel_account>(530);
		Protocol.SetRequest<C2SSprotoType.req_cancel_account.request>(530);
		Protocol.SetResponse<C2SSprotoType.req_cancel_account.response>(530);
		Protocol.SetProtocol<C2SProtocol.req_change_icon>(324);
		Protocol.SetRequest<C2SSprotoType.req_change_icon.request>(324);
		Protocol.SetResponse<C2SSprotoType.req_change_icon.response>(324);
		Protocol.SetProtocol<C2SProtocol.req_change_icon_box>(326);
		Protocol.SetRequest<C2SSprotoType.req_change_icon_box.request>(326);
		Protocol.SetResponse<C2SSprotoType.req_change_icon_box.response>(326);
		Protocol.SetProtocol<C2SProtocol.req_change_money_border>(440);
		Protocol.SetRequest<C2SSprotoType.req_change_money_border.request>(440);
		Protocol.SetResponse<C2SSprotoType.req_change_money_border.response>(440);
		Protocol.SetProtocol<C2SProtocol.req_change_pay_type>(363);
		Protocol.SetRequest<C2SSprotoType.req_change_pay_type.request>(363);
		Protocol.SetResponse<C2SSprotoType.req_change_pay_type.response>(363);
		Protocol.SetProtocol<C2SProtocol.req_click_event>(314);
		Protocol.SetRequest<C2SSprotoType.req_click_event.request>(314);
		Protocol.SetResponse<C2SSprotoType.req_click_event.response>(314);
		Protocol.SetProtocol<C2SProtocol.req_click_events>(413);
		Protocol.SetRequest<C2SSprotoType.req_click_events.request>(413);
		Protocol.SetResponse<C2SSprotoType.req_click_events.response>(413);
		Protocol.SetProtocol<C2SProtocol.req_click_mall_info>(199);
		Protocol.SetRequest<C2SSprotoType.req_click_mall_info.request>(199);
		Protocol.SetResponse<C2SSprotoType.req_click_mall_info.response>(199);
		Protocol.SetProtocol<C2SProtocol.req_click_red_point>(278);
		Protocol.SetRequest<C2SSprotoType.req_click_red_point.request>(278);
		Protocol.SetResponse<C2SSprotoType.req_click_red_point.response>(278);
		// The concessional gift messages take 606 (info), 607 (popup) and 608 (buy). They fall
		// inside the 600 to 610 block, which also holds the investment, daily red packet task,
		// newbie guide gift and roulette messages.
		Protocol.SetProtocol<C2SProtocol.req_concessional_gift_buy>(608);
		Protocol.SetRequest<C2SSprotoType.req_concessional_gift_buy.request>(608);
		Protocol.SetResponse<C2SSprotoType.req_concessional_gift_buy.response>(608);
		Protocol.SetProtocol<C2SProtocol.req_concessional_gift_info>(606);
		Protocol.SetRequest<C2SSprotoType.req_concessional_gift_info.request>(606);
		Protocol.SetResponse<C2SSprotoType.req_concessional_gift_info.response>(606);
		Protocol.SetProtocol<C2SProtocol.req_concessional_gift_popup>(607);
		Protocol.SetRequest<C2SSprotoType.req_concessional_gift_popup.request>(607);
		Protocol.SetResponse<C2SSprotoType.req_concessional_gift_popup.response>(607);
		Protocol.SetProtocol<C2SProtocol.req_control_function_show_list>(494);
		Protocol.SetRequest<C2SSprotoType.req_control_function_show_list.request>(494);
		Protocol.SetResponse<C2SSprotoType.req_control_function_show_list.response>(494);
		Protocol.SetProtocol<C2SProtocol.req_daily_red_packet_task_award>(604);
		Protocol.SetRequest<C2SSprotoType.req_daily_red_packet_task_award.request>(604);
		Protocol.SetResponse<C2SSprotoType.req_daily_red_packet_task_award.response>(604);
		Protocol.SetProtocol<C2SProtocol.req_daily_red_packet_task_info>(603);
		Protocol.SetRequest<C2SSprotoType.req_daily_red_packet_task_info.request>(603);
		Protocol.SetResponse<C2SSprotoType.req_daily_red_packet_task_info.response>(603);
		Protocol.SetProtocol<C2SProtocol.req_ever_mode_info>(723);
		Protocol.SetRequest<C2SSprotoType.req_ever_mode_info.request>(723);
		Protocol.SetResponse<C2SSprotoType.req_ever_mode_info.response>(723);
		Protocol.SetProtocol<C2SProtocol.req_first_gift>(705);
		Protocol.SetRequest<C2SSprotoType.req_first_gift.request>(705);
		Protocol.SetResponse<C2SSprotoType.req_first_gift.response>(705);
		Protocol.SetProtocol<C2SProtocol.req_first_gift_buy>(707);
		Protocol.SetRequest<C2SSprotoType.req_first_gift_buy.request>(707);
		Protocol.SetResponse<C2SSprotoType.req_first_gift_buy.response>(707);
		// req_get_user_info uses tag 726. That is separate from sync_user_info, which uses 208,
		// and from req_pass_user_info, which uses 725.
		Protocol.SetProtocol<C2SProtocol.req_get_user_info>(726);
		Protocol.SetRequest<C2SSprotoType.req_get_user_info.request>(726);
		Protocol.SetResponse<C2SSprotoType.req_get_user_info.response>(726);
		Protocol.SetProtocol<C2SProtocol.req_huawei_pay_finish>(511);
		Protocol.SetRequest<C2SSprotoType.req_huawei_pay_finish.request>(511);
		Protocol.SetResponse<C2SSprotoType.req_huawei_pay_finish.response>(511);
		Protocol.SetProtocol<C2SProtocol.req_icon_box_info>(325);
		Protocol.SetRequest<C2SSprotoType.req_icon_box_info.request>(325);
		Protocol.SetResponse<C2SSprotoType.req_icon_box_info.response>(325);
		// The investment messages take 600 (activity), 601 (buy) and 602 (award). Alphabetical
		// order puts award before buy, so the tags here read 600, 602, 601.
		Protocol.SetProtocol<C2SProtocol.req_investment_activity>(600);
		Protocol.SetRequest<C2SSprotoType.req_investment_activity.request>(600);
		Protocol.SetResponse<C2SSprotoType.req_investment_activity.response>(600);
		Protocol.SetProtocol<C2SProtocol.req_investment_award>(602);
		Protocol.SetRequest<C2SSprotoType.req_investment_award.request>(602);
		Protocol.SetResponse<C2SSprotoType.req_investment_award.response>(602);
		Protocol.SetProtocol<C2SProtocol.req_investment_buy>(601);
		Protocol.SetRequest<C2SSprotoType.req_investment_buy.request>(601);
		Protocol.SetResponse<C2SSprotoType.req_investment_buy.response>(601);
		Protocol.SetProtocol<C2SProtocol.req_last_broadcasts>(364);
		Protocol.SetRequest<C2SSprotoType.req_last_broadcasts.request>(364);
		Protocol.SetResponse<C2SSprotoType.req_last_broadcasts.response>(364);
		Protocol.SetProtocol<C2SProtocol.req_last_rank_info>(183);
		Protocol.SetRequest<C2SSprotoType.req_last_rank_info.request>(183);
		Protocol.SetResponse<C2SSprotoType.req_last_rank_info.response>(183);
		// req_mall_info, tag 156, registers a request but no SetResponse call. It is one of three
		// request-only entries, along with handshake and req_red_point_tips.
		Protocol.SetProtocol<C2SProtocol.req_mall_info>(156);
		Protocol.SetRequest<C2SSprotoType.req_mall_info.request>(156);
		Protocol.SetProtocol<C2SProtocol.req_migration_account>(316);
		Protocol.SetRequest<C2SSprotoType.req_migration_account.request>(316);
		Protocol.SetResponse<C2SSprotoType.req_migration_account.response>(316);
		Protocol.SetProtocol<C2SProtocol.req_money_border>(439);
		Protocol.SetRequest<C2SSprotoType.req_money_border.request>(439);
		Protocol.SetResponse<C2SSprotoType.req_money_border.response>(439);
		Protocol.SetProtocol<C2SProtocol.req_monthly_card_ui_data>(162);
		Protocol.SetRequest<C2SSprotoType.req_monthly_card_ui_data.request>(162);
		Protocol.SetResponse<C2SSprotoType.req_monthly_card_ui_data.response>(162);
		Protocol.SetProtocol<C2SProtocol.req_mul_activity>(205);
		Protocol.SetRequest<C2SSprotoType.req_mul_activity.request>(205);
		Protocol.SetResponse<C2SSprotoType.req_mul_activity.response>(205);
		// The offer_reward_task messages take 708 (info), 709 (accept), 711 (award) and 712
		// (record). No entry in this table uses 710.
		Protocol.SetProtocol<C2SProtocol.req_offer_reward_task_accept>(709);
		Protocol.SetRequest<C2SSprotoType.req_offer_reward_task_accept.request>(709);
		Protocol.SetResponse<C2SSprotoType.req_offer_reward_task_accept.response>(709);
		Protocol.SetProtocol<C2SProtocol.req_offer_reward_task_award>(711);
		Protocol.SetRequest<C2SSprotoType.req_offer_reward_task_award.request>(711);
		Protocol.SetResponse<C2SSprotoType.req_offer_reward_task_award.response>(711);
		Protocol.SetProtocol<C2SProtocol.req_offer_reward_task_info>(708);
		Protocol.SetRequest<C2SSprotoType.req_offer_reward_task_info.request>(708);
		Protocol.SetResponse<C2SSprotoType.req_offer_reward_task_info.response>(708);
		Protocol.SetProtocol<C2SProtocol.req_offer_reward_task_record>(712);
		Protocol.SetRequest<C2SSprotoType.req_offer_reward_task_record.request>(712);
		Protocol.SetResponse<C2SSprotoType.req_offer_reward_task_record.response>(712);
		Protocol.SetProtocol<C2SProtocol.req_pass_level_gift>(727);
		Protocol.SetRequest<C2SSprotoType.req_pass_level_gift.request>(727);
		Protocol.SetResponse<C2SSprotoType.req_pass_level_gift.response>(727);
		Protocol.SetProtocol<C2SProtocol.req_pass_user_info>(725);
		Protocol.SetRequest<C2SSprotoType.req_pass_user_info.request>(725);
		Protocol.SetResponse<C2SSprotoType.req_pass_user_info.response>(725);
		Protocol.SetProtocol<C2SProtocol.req_payment_order>(161);
		Protocol.SetRequest<C2SSprotoType.req_payment_order.request>(161);
		Protocol.SetResponse<C2SSprotoType.req_payment_order.response>(161);
		// The popularize messages take 701 through 704. Alphabetical order lists bind (704) before
		// friends (703).
		Protocol.SetProtocol<C2SProtocol.req_popularize>(701);
		Protocol.SetRequest<C2SSprotoType.req_popularize.request>(701);
		Protocol.SetResponse<C2SSprotoType.req_popularize.response>(701);
		Protocol.SetProtocol<C2SProtocol.req_popularize_award>(702);
		Protocol.SetRequest<C2SSprotoType.req_popularize_award.request>(702);
		Protocol.SetResponse<C2SSprotoType.req_popularize_award.response>(702);
		Protocol.SetProtocol<C2SProtocol.req_popularize_bind>(704);
		Protocol.SetRequest<C2SSprotoType.req_popularize_bind.request>(704);
		Protocol.SetResponse<C2SSprotoType.req_popularize_bind.response>(704);
		Protocol.SetProtocol<C2SProtocol.req_popularize_friends>(703);
		Protocol.SetRequest<C2SSprotoType.req_popularize_friends.request>(703);
		Protocol.SetResponse<C2SSprotoType.req_popularize_friends.response>(703);
		Protocol.SetProtocol<C2SProtocol.req_quick_task_reward>(117);
		Protocol.SetRequest<C2SSprotoType.req_quick_task_reward.request>(117);
		Protocol.SetResponse<C2SSprotoType.req_quick_task_reward.response>(117);
		Protocol.SetProtocol<C2SProtocol.req_rank_info>(160);
		Protocol.SetRequest<C2SSprotoType.req_rank_info.request>(160);
		Protocol.SetResponse<C2SSprotoType.req_rank_info.response>(160);
		Protocol.SetProtocol<C2SProtocol.req_receive_monthly_card>(163);
		Protocol.SetRequest<C2SSprotoType.req_receive_monthly_card.request>(163);
		Protocol.SetResponse<C2SSprotoType.req_receive_monthly_card.response>(163);
		// req_red_point_tips, tag 277, registers only a request. Compare req_click_red_point at
		// 278, which has both a request and a response.
		Protocol.SetProtocol<C2SProtocol.req_red_point_tips>(277);
		Protocol.SetRequest<C2SSprotoType.req_red_point_tips.request>(277);
		// req_report_gold is one of the 720 to 727 block, along with req_bubble_fire,
		// req_use_bomb, req_score_change, req_ever_mode_info, req_pass_user_info,
		// req_get_user_info and req_pass_level_gift.
		Protocol.SetProtocol<C2SProtocol.req_report_gold>(724);
		Protocol.SetRequest<C2SSprotoType.req_report_gold.request>(724);
		Protocol.SetResponse<C2SSprotoType.req_report_gold.response>(724);
		Protocol.SetProtocol<C2SProtocol.req_reward_list_activity>(297);
		Protocol.SetRequest<C2SSprotoType.req_reward_list_activity.request>(297);
		Protocol.SetResponse<C2SSprotoType.req_reward_list_activity.response>(297);
		Protocol.SetProtocol<C2SProtocol.req_score_change>(722);
		Protocol.SetRequest<C2SSprotoType.req_score_change.request>(722);
		Protocol.SetResponse<C2SSprotoType.req_score_change.response>(722);
		Protocol.SetProtocol<C2SProtocol.req_server_time>(147);
		Protocol.SetRequest<C2SSprotoType.req_server_time.request>(147);
		Protocol.SetResponse<C2SSprotoType.req_server_time.response>(147);
		Protocol.SetProtocol<C2SProtocol.req_task_list>(104);
		Protocol.SetRequest<C2SSprotoType.req_task_list.request>(104);
		Protocol.SetResponse<C2SSprotoType.req_task_list.response>(104);
		Protocol.SetProtocol<C2SProtocol.req_task_reward>(105);
		Protocol.SetRequest<C2SSprotoType.req_task_reward.request>(105);
		Protocol.SetResponse<C2SSprotoType.req_task_reward.response>(105);
		Protocol.SetProtocol<C2SProtocol.req_tb_cfg>(268);
		Protocol.SetRequest<C2SSprotoType.req_tb_cfg.request>(268);
		Protocol.SetResponse<C2SSprotoType.req_tb_cfg.response>(268);
		Protocol.SetProtocol<C2SProtocol.req_use_bomb>(721);
		Protocol.SetRequest<C2SSprotoType.req_use_bomb.request>(721);
		Protocol.SetResponse<C2SSprotoType.req_use_bomb.response>(721);
		Protocol.SetProtocol<C2SProtocol.req_user_border>(441);
		Protocol.SetRequest<C2SSprotoType.req_user_border.request>(441);
		Protocol.SetResponse<C2SSprotoType.req_user_border.response>(441);
		// request_purchase, tag 135, sorts after the req_ names because '_' comes before 'u' in
		// ordinal order. It is the only purchase entry outside the req_ prefix.
		Protocol.SetProtocol<C2SProtocol.request_purchase>(135);
		Protocol.SetRequest<C2SSprotoType.request_purchase.request>(135);
		Protocol.SetResponse<C2SSprotoType.request_purchase.response>(135);
		Protocol.SetProtocol<C2SProtocol.send_sms_verification_code>(194);
		Protocol.SetRequest<C2SSprotoType.send_sms_verification_code.request>(194);
		Protocol.SetResponse<C2SSprotoType.send_sms_verification_code.response>(194);
		Protocol.SetProtocol<C2SProtocol.set_activity_read>(137);
		Protocol.SetRequest<C2SSprotoType.set_activity_read.request>(137);
		Protocol.SetResponse<C2SSprotoType.set_activity_read.response>(137);
		Protocol.SetProtocol<C2SProtocol.set_newbie_guide_step>(158);
		Protocol.SetRequest<C2SSprotoType.set_newbie_guide_step.request>(158);
		Protocol.SetResponse<C2SSprotoType.set_newbie_guide_step.response>(158);
		Protocol.SetProtocol<C2SProtocol.sync_user_info>(208);
		Protocol.SetRequest<C2SSprotoType.sync_user_info.request>(208);
		Protocol.SetResponse<C2SSprotoType.sync_user_info.response>(208);
		Protocol.SetProtocol<C2SProtocol.take_all_mail_reward>(130);
		Protocol.SetRequest<C2SSprotoType.take_all_mail_reward.request>(130);
		Protocol.SetResponse<C2SSprotoType.take_all_mail_reward.response>(130);
		Protocol.SetProtocol<C2SProtocol.take_mail_reward>(129);
		Protocol.SetRequest<C2SSprotoType.take_mail_reward.request>(129);
		Protocol.SetResponse<C2SSprotoType.take_mail_reward.response>(129);
		Protocol.SetProtocol<C2SProtocol.unbind_phone_number>(200);
		Protocol.SetRequest<C2SSprotoType.unbind_phone_number.request>(200);
		Protocol.SetResponse<C2SSprotoType.unbind_phone_number.response>(200);
		Protocol.SetProtocol<C2SProtocol.use_prop>(107);
		Protocol.SetRequest<C2SSprotoType.use_prop.request>(107);
		Protocol.SetResponse<C2SSprotoType.use_prop.response>(107);
		// To add a message, declare a nested class with a Tag constant and make the matching calls
		// here with the same number. The C2SSprotoType types you name must exist, or this file
		// will not compile. No two entries in this table share a tag, so a new one must pick a
		// number that is not already in use.
		Protocol.SetProtocol<C2SProtocol.verify_phone_number>(207);
		Protocol.SetRequest<C2SSprotoType.verify_phone_number.request>(207);
		Protocol.SetResponse<C2SSprotoType.verify_phone_number.response>(207);
	}
	/// <summary>
	/// A static field initializer, so the runtime calls the private constructor exactly once,
	/// before the first use of a static member of C2SProtocol. It is the only static field here, so
	/// there is no ordering issue with other static state.
	/// </summary>
	public static C2SProtocol Instance = new C2SProtocol();
	/// <summary>
	/// Marker type for the message at tag 190. Tag is a const, so the compiler copies its value
	/// into callers. Reading C2SProtocol.bind_phone_number.Tag therefore does not, by itself, force
	/// Instance to be created.
	/// </summary>
	public class bind_phone_number {
		public const int Tag = 190;
	}
	public class delete_all_mail {
		public const int Tag = 132;
	}
	public class delete_mail {
		public const int Tag = 131;
	}
	/// <summary>
	/// Marker for get, tag 2. The class has no members beyond Tag. It exists so the message can be
	/// named as a type argument to SetProtocol.
	/// </summary>
	public class get {
		public const int Tag = 2;
	}
	public class get_fast_login_account {
		public const int Tag = 149;
	}
	public class get_mail_list {
		public const int Tag = 127;
	}
	public class get_newbie_guide_gift {
		public const int Tag = 605;
	}
	public class get_newbie_guide_progress {
		public const int Tag = 157;
	}
	public class get_redpoint {
		public const int Tag = 151;
	}
	public class get_user_bio {
		public const int Tag = 153;
	}
	public class gm {
		public const int Tag = 109;
	}
	/// <summary>
	/// Marker for handshake. Its Tag is 1, the lowest number in this table.
	/// </summary>
	public class handshake {
		public const int Tag = 1;
	}
	public class heartbeat {
		public const int Tag = 3;
	}
	/// <summary>
	/// Marker for login. Tag 100 must match the three login calls in the constructor.
	/// </summary>
	public class login {
		public const int Tag = 100;
	}
	public class modify_nickname {
		public const int Tag = 191;
	}
	public class open_mail {
		public const int Tag = 128;
	}
	public class recycle_prop {
		public const int Tag = 108;
	}
	public class req_accum_recharge_roulette_award {
		public const int Tag = 610;
	}
	public class req_accum_recharge_roulette_info {
		public const int Tag = 609;
	}
	public class req_activity_cfg {
		public const int Tag = 201;
	}
	public class req_activity_reward {
		public const int Tag = 206;
	}
	public class req_activity_tab_list {
		public const int Tag = 168;
	}
	public class req_alipay_auth {
		public const int Tag = 713;
	}
	public class req_auth_idcard_verify {
		public const int Tag = 475;
	}
	/// <summary>
	/// Marker for req_backpack_data, tag 106. A marker class is declared here even though the
	/// constructor registers only a response for this tag.
	/// </summary>
	public class req_backpack_data {
		public const int Tag = 106;
	}
	public class req_bind_phone_idcard {
		public const int Tag = 368;
	}
	public class req_black_list_function {
		public const int Tag = 320;
	}
	public class req_broadcast_guide {
		public const int Tag = 365;
	}
	public class req_bubble_fire {
		public const int Tag = 720;
	}
	public class req_buy_monthly_card {
		public const int Tag = 164;
	}
	public class req_cancel_account {
		public const int Tag = 530;
	}
	public class req_change_icon {
		public const int Tag = 324;
	}
	public class req_change_icon_box {
		public const int Tag = 326;
	}
	public class req_change_money_border {
		public const int Tag = 440;
	}
	public class req_change_pay_type {
		public const int Tag = 363;
	}
	public class req_click_event {
		public const int Tag = 314;
	}
	public class req_click_events {
		public const int Tag = 413;
	}
	public class req_click_mall_info {
		public const int Tag = 199;
	}
	public class req_click_red_point {
		public const int Tag = 278;
	}
	public class req_concessional_gift_buy {
		public const int Tag = 608;
	}
	public class req_concessional_gift_info {
		public const int Tag = 606;
	}
	public class req_concessional_gift_popup {
		public const int Tag = 607;
	}
	public class req_control_function_show_list {
		public const int Tag = 494;
	}
	public class req_daily_red_packet_task_award {
		public const int Tag = 604;
	}
	public class req_daily_red_packet_task_info {
		public const int Tag = 603;
	}
	public class req_ever_mode_info {
		public const int Tag = 723;
	}
	public class req_first_gift {
		public const int Tag = 705;
	}
	public class req_first_gift_buy {
		public const int Tag = 707;
	}
	public class req_get_user_info {
		public const int Tag = 726;
	}
	/// <summary>
	/// Marker for tag 511. Like every marker, it holds only the Tag constant that the constructor
	/// repeats as a literal.
	/// </summary>
	public class req_huawei_pay_finish {
		public const int Tag = 511;
	}
	public class req_icon_box_info {
		public const int Tag = 325;
	}
	public class req_investment_activity {
		public const int Tag = 600;
	}
	public class req_investment_award {
		public const int Tag = 602;
	}
	public class req_investment_buy {
		public const int Tag = 601;
	}
	public class req_last_broadcasts {
		public const int Tag = 364;
	}
	public class req_last_rank_info {
		public const int Tag = 183;
	}
	/// <summary>
	/// Marker for req_mall_info, tag 156. It pairs with req_click_mall_info at 199, which does
	/// register a response.
	/// </summary>
	public class req_mall_info {
		public const int Tag = 156;
	}
	public class req_migration_account {
		public const int Tag = 316;
	}
	public class req_money_border {
		public const int Tag = 439;
	}
	public class req_monthly_card_ui_data {
		public const int Tag = 162;
	}
	public class req_mul_activity {
		public const int Tag = 205;
	}
	public class req_offer_reward_task_accept {
		public const int Tag = 709;
	}
	public class req_offer_reward_task_award {
		public const int Tag = 711;
	}
	/// <summary>
	/// Marker for req_offer_reward_task_info, tag 708. It is the lowest of the four
	/// offer_reward_task tags.
	/// </summary>
	public class req_offer_reward_task_info {
		public const int Tag = 708;
	}
	public class req_offer_reward_task_record {
		public const int Tag = 712;
	}
	public class req_pass_level_gift {
		public const int Tag = 727;
	}
	public class req_pass_user_info {
		public const int Tag = 725;
	}
	public class req_payment_order {
		public const int Tag = 161;
	}
	public class req_popularize {
		public const int Tag = 701;
	}
	public class req_popularize_award {
		public const int Tag = 702;
	}
	public class req_popularize_bind {
		public const int Tag = 704;
	}
	public class req_popularize_friends {
		public const int Tag = 703;
	}
	public class req_quick_task_reward {
		public const int Tag = 117;
	}
	public class req_rank_info {
		public const int Tag = 160;
	}
	public class req_receive_monthly_card {
		public const int Tag = 163;
	}
	/// <summary>
	/// Marker for req_red_point_tips, tag 277. The constructor registers only a request for this
	/// tag.
	/// </summary>
	public class req_red_point_tips {
		public const int Tag = 277;
	}
	public class req_report_gold {
		public const int Tag = 724;
	}
	public class req_reward_list_activity {
		public const int Tag = 297;
	}
	public class req_score_change {
		public const int Tag = 722;
	}
	public class req_server_time {
		public const int Tag = 147;
	}
	public class req_task_list {
		public const int Tag = 104;
	}
	public class req_task_reward {
		public const int Tag = 105;
	}
	/// <summary>
	/// Marker for req_tb_cfg, tag 268. Its name is used as it stands.
	/// </summary>
	public class req_tb_cfg {
		public const int Tag = 268;
	}
	public class req_use_bomb {
		public const int Tag = 721;
	}
	public class req_user_border {
		public const int Tag = 441;
	}
	/// <summary>
	/// Marker for request_purchase, tag 135. Changing this constant without also changing the
	/// literal 135 in the constructor would split the name and the registry apart.
	/// </summary>
	public class request_purchase {
		public const int Tag = 135;
	}
	public class send_sms_verification_code {
		public const int Tag = 194;
	}
	public class set_activity_read {
		public const int Tag = 137;
	}
	public class set_newbie_guide_step {
		public const int Tag = 158;
	}
	/// <summary>
	/// Marker for sync_user_info, tag 208. It is next in number to verify_phone_number at 207,
	/// although the two sit far apart in this list.
	/// </summary>
	public class sync_user_info {
		public const int Tag = 208;
	}
	public class take_all_mail_reward {
		public const int Tag = 130;
	}
	public class take_mail_reward {
		public const int Tag = 129;
	}
	public class unbind_phone_number {
		public const int Tag = 200;
	}
	public class use_prop {
		public const int Tag = 107;
	}
	/// <summary>
	/// Marker for verify_phone_number, tag 207. It is the last marker in alphabetical order,
	/// matching the last group of calls in the constructor.
	/// </summary>
	public class verify_phone_number {
		public const int Tag = 207;
	}
}
