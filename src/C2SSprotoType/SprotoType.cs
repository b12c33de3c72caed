/*
 * Defines Sproto message classes: client-to-server ones in C2SSprotoType and server-to-client ones
 * in S2CSprotoType, each deriving from SprotoTypeBase except the grouping class bind_phone_number.
 * Every message keeps one private backing field per wire field, and each property setter marks a
 * presence bit in has_field at the field's tag index before storing the value. The buffer
 * constructor hands the bytes to the base and then calls decode. decode reads tags until read_tag
 * returns -1 and assigns each known tag through its property, so the presence bits mirror the tags
 * received. encode opens the stream, writes only the fields whose bit is set, and returns what
 * close yields.
 */
using System;
using System.Collections.Generic;
using Sproto;
namespace C2SSprotoType{
	/// <summary>
	/// Message with thirteen optional fields under tags 0 through 12. The tag number in each
	/// setter, decode case and encode call must agree, or a value would land in the wrong property
	/// or be written under the wrong tag.
	/// </summary>
	public class activity_tab : SprotoTypeBase {
		/// <summary>
		/// Passed to the base constructor as the size of the presence set. It is one more than the
		/// highest tag used here (12), so adding a field at tag 13 means raising this to 14.
		/// </summary>
		static protected  int max_field_count = 13;
		private long _id;
		private string _name;
		private long _tag;
		private long _readever;
		private long _style;
		/// <summary>
		/// The only list field in this message: decode fills it with read_integer_list, and encode
		/// writes it through the list overload of write_integer.
		/// </summary>
		private List<long> _close_rooms;
		private string _sub_title;
		private long _start_time;
		private long _end_time;
		private long _show_start_time;
		private long _show_end_time;
		private string _target_url;
		private string _image_src;
		/// <summary>
		/// Setting the property, even to 0, marks tag 0 as present, so encode will emit it;
		/// assigning _id directly would leave the bit clear and the value would not be sent.
		/// </summary>
		public long id {get {return _id;}	set {has_field.set_field((int)0,true);_id = value;}}
		/// <summary>
		/// Tells an assigned or decoded id apart from an absent one, which the getter cannot do
		/// because an absent id also reads as 0.
		/// </summary>
		public bool HasId {get {return has_field.has_field((int)0);}}
		public string name {get {return _name;}	set {has_field.set_field((int)1,true);_name = value;}}
		public bool HasName {get {return has_field.has_field((int)1);}}
		public long tag {get {return _tag;}	set {has_field.set_field((int)2,true);_tag = value;}}
		public bool HasTag {get {return has_field.has_field((int)2);}}
		public long readever {get {return _readever;}	set {has_field.set_field((int)3,true);_readever = value;}}
		public bool HasReadever {get {return has_field.has_field((int)3);}}
		public long style {get {return _style;}	set {has_field.set_field((int)4,true);_style = value;}}
		public bool HasStyle {get {return has_field.has_field((int)4);}}
		public List<long> close_rooms {get {return _close_rooms;}	set {has_field.set_field((int)5,true);_close_rooms = value;}}
		public bool HasClose_rooms {get {return has_field.has_field((int)5);}}
		public string sub_title {get {return _sub_title;}	set {has_field.set_field((int)6,true);_sub_title = value;}}
		public bool HasSub_title {get {return has_field.has_field((int)6);}}
		public long start_time {get {return _start_time;}	set {has_field.set_field((int)7,true);_start_time = value;}}
		public bool HasStart_time {get {return has_field.has_field((int)7);}}
		public long end_time {get {return _end_time;}	set {has_field.set_field((int)8,true);_end_time = value;}}
		public bool HasEnd_time {get {return has_field.has_field((int)8);}}
		public long show_start_time {get {return _show_start_time;}	set {has_field.set_field((int)9,true);_show_start_time = value;}}
		public bool HasShow_start_time {get {return has_field.has_field((int)9);}}
		public long show_end_time {get {return _show_end_time;}	set {has_field.set_field((int)10,true);_show_end_time = value;}}
		public bool HasShow_end_time {get {return has_field.has_field((int)10);}}
		public string target_url {get {return _target_url;}	set {has_field.set_field((int)11,true);_target_url = value;}}
		public bool HasTarget_url {get {return has_field.has_field((int)11);}}
		public string image_src {get {return _image_src;}	set {has_field.set_field((int)12,true);_image_src = value;}}
		public bool HasImage_src {get {return has_field.has_field((int)12);}}
		/// <summary>
		/// Builds a message for sending; encode writes only what is assigned through the properties
		/// afterwards.
		/// </summary>
		public activity_tab():base(max_field_count) {}
		/// <summary>
		/// The base receives the buffer first, then decode reads its tags through deserialize, so
		/// the object is populated by the time the constructor returns.
		/// </summary>
		public activity_tab(byte[] buffer):base(max_field_count, buffer) {
			decode ();
		}
		/// <summary>
		/// Reads tag after tag until read_tag returns -1. For a buffer carrying only tags 0 and 2,
		/// id and tag are set and HasId and HasTag become true, while name stays null and HasName
		/// stays false. A tag that appears twice leaves the later value, since each occurrence is
		/// assigned again.
		/// </summary>
		protected override void decode(){
			int tag;
			while(-1 != (tag = deserialize.read_tag())){
				switch(tag){
				case 0:{//id
					id = deserialize.read_integer();
				}
				break;
				case 1:{//name
					name = deserialize.read_string();
				}
				break;
				case 2:{//tag
					// this. is required because the local variable tag hides the property; without
					// it, the decoded value would overwrite the loop variable and never reach the
					// message.
					this.tag = deserialize.read_integer();
				}
				break;
				case 3:{//readever
					readever = deserialize.read_integer();
				}
				break;
				case 4:{//style
					style = deserialize.read_integer();
				}
				break;
				case 5:{//close_rooms
					// The decoded list replaces whatever list the property held before and marks
					// tag 5 present.
					close_rooms = deserialize.read_integer_list();
				}
				break;
				case 6:{//sub_title
					sub_title = deserialize.read_string();
				}
				break;
				case 7:{//start_time
					start_time = deserialize.read_integer();
				}
				break;
				case 8:{//end_time
					end_time = deserialize.read_integer();
				}
				break;
				case 9:{//show_start_time
					show_start_time = deserialize.read_integer();
				}
				break;
				case 10:{//show_end_time
					show_end_time = deserialize.read_integer();
				}
				break;
				case 11:{//target_url
					target_url = deserialize.read_string();
				}
				break;
				case 12:{//image_src
					image_src = deserialize.read_string();
				}
				break;

				// Tags above 12 go to read_unknow_data and the loop moves on to the next tag, so a
				// buffer carrying extra fields still yields the known ones.
				default:
					deserialize.read_unknow_data ();
					break;
				}
			}
		}
		/// <summary>
		/// Keep this shape: open first, the guarded writes in ascending tag order, then close,
		/// whose result is returned. An unset field is left out entirely rather than written as 0
		/// or null, so the receiver's Has flag for it stays false.
		/// </summary>
		public override int encode(SprotoStream stream){
			serialize.open (stream);
			if(has_field.has_field((int)0)){
				serialize.write_integer(id,0);
			}
			if(has_field.has_field((int)1)){
				serialize.write_string(name,1);
			}
			if(has_field.has_field((int)2)){
				// Here tag names the property, because encode declares no local of that name.
				serialize.write_integer(tag,2);
			}
			if(has_field.has_field((int)3)){
				serialize.write_integer(readever,3);
			}
			if(has_field.has_field((int)4)){
				serialize.write_integer(style,4);
			}
			if(has_field.has_field((int)5)){
				// The list overload of write_integer pairs with read_integer_list in decode.
				serialize.write_integer(close_rooms, 5);
			}
			if(has_field.has_field((int)6)){
				serialize.write_string(sub_title,6);
			}
			if(has_field.has_field((int)7)){
				serialize.write_integer(start_time,7);
			}
			if(has_field.has_field((int)8)){
				serialize.write_integer(end_time,8);
			}
			if(has_field.has_field((int)9)){
				serialize.write_integer(show_start_time,9);
			}
			if(has_field.has_field((int)10)){
				serialize.write_integer(show_end_time,10);
			}
			if(has_field.has_field((int)11)){
				serialize.write_string(target_url,11);
			}
			if(has_field.has_field((int)12)){
				serialize.write_string(image_src,12);
			}
			return serialize.close ();
		}
	}
}
namespace C2SSprotoType{
	/// <summary>
	/// Only groups the request and response types of one exchange. It holds no fields and does not
	/// derive from SprotoTypeBase, so it is never encoded itself.
	/// </summary>
	public class bind_phone_number {
		/// <summary>
		/// Two string fields under tags 0 and 1. Each nested class declares its own static
		/// max_field_count of 2, so request and response size their presence sets separately.
		/// </summary>
		public class request : SprotoTypeBase {
			static protected  int max_field_count = 2;
			private string _phone_number;
			private string _code;
			public string phone_number {get {return _phone_number;}	set {has_field.set_field((int)0,true);_phone_number = value;}}
			public bool HasPhone_number {get {return has_field.has_field((int)0);}}
			public string code {get {return _code;}	set {has_field.set_field((int)1,true);_code = value;}}
			public bool HasCode {get {return has_field.has_field((int)1);}}
			public request():base(max_field_count) {}
			/// <summary>
			/// Decodes on construction, the same way the top-level messages do.
			/// </summary>
			public request(byte[] buffer):base(max_field_count, buffer) {
				decode ();
			}
			/// <summary>
			/// Same tag loop as the top-level messages; tags 0 and 1 are both read as strings.
			/// </summary>
			protected override void decode(){
				int tag;
				while(-1 != (tag = deserialize.read_tag())){
					switch(tag){
					case 0:{//phone_number
						phone_number = deserialize.read_string();
					}
					break;
					case 1:{//code
						code = deserialize.read_string();
					}
					break;

					// Any tag other than 0 or 1 is passed over through read_unknow_data.
					default:
						deserialize.read_unknow_data ();
						break;
					}
				}
			}
			public override int encode(SprotoStream stream){
				serialize.open (stream);
				if(has_field.has_field((int)0)){
					serialize.write_string(phone_number,0);
				}
				if(has_field.has_field((int)1)){
					serialize.write_string(code,1);
				}
				return serialize.close ();
			}
		}
		/// <summary>
		/// Carries an integer error_code and a string error_msg under tags 0 and 1. A reply with
		/// neither set encodes no fields, and on the receiving side HasError_code tells an omitted
		/// code from an explicit 0.
		/// </summary>
		public class response : SprotoTypeBase {
			static protected  int max_field_count = 2;
			private long _error_code;
			private string _error_msg;
			public long error_code {get {return _error_code;}	set {has_field.set_field((int)0,true);_error_code = value;}}
			public bool HasError_code {get {return has_field.has_field((int)0);}}
			public string error_msg {get {return _error_msg;}	set {has_field.set_field((int)1,true);_error_msg = value;}}
			public bool HasError_msg {get {return has_field.has_field((int)1);}}
			public response():base(max_field_count) {}
			public response(byte[] buffer):base(max_field_count, buffer) {
				decode ();
			}
			/// <summary>
			/// error_code is read as an integer and error_msg as a string; repeated tags keep the
			/// last value.
			/// </summary>
			protected override void decode(){
				int tag;
				while(-1 != (tag = deserialize.read_tag())){
					switch(tag){
					case 0:{//error_code
						error_code = deserialize.read_integer();
					}
					break;
					case 1:{//error_msg
						error_msg = deserialize.read_string();
					}
					break;

					default:
						deserialize.read_unknow_data ();
						break;
					}
				}
			}
			/// <summary>
			/// Writes error_code before error_msg, keeping ascending tag order.
			/// </summary>
			public override int encode(SprotoStream stream){
				serialize.open (stream);
				if(has_field.has_field((int)0)){
					serialize.write_integer(error_code,0);
				}
				if(has_field.has_field((int)1)){
					serialize.write_string(error_msg,1);
				}
				return serialize.close ();
			}
		}
	}
}
namespace C2SSprotoType{
	/// <summary>
	/// Three integer fields under tags 0 to 2. It is also the element type of
	/// box_type_info.box_info_list, so changing its fields changes that message's nested entries.
	/// </summary>
	public class box_info : SprotoTypeBase {
		static protected  int max_field_count = 3;
		private long _lock_type;
		private long _box_id;
		private long _end_time;
		public long lock_type {get {return _lock_type;}	set {has_field.set_field((int)0,true);_lock_type = value;}}
		public bool HasLock_type {get {return has_field.has_field((int)0);}}
		public long box_id {get {return _box_id;}	set {has_field.set_field((int)1,true);_box_id = value;}}
		public bool HasBox_id {get {return has_field.has_field((int)1);}}
		public long end_time {get {return _end_time;}	set {has_field.set_field((int)2,true);_end_time = value;}}
		public bool HasEnd_time {get {return has_field.has_field((int)2);}}
		public box_info():base(max_field_count) {}
		public box_info(byte[] buffer):base(max_field_count, buffer) {
			decode ();
		}
		/// <summary>
		/// All three known tags are integers, so each is read with read_integer; anything else is
		/// passed to read_unknow_data.
		/// </summary>
		protected override void decode(){
			int tag;
			while(-1 != (tag = deserialize.read_tag())){
				switch(tag){
				case 0:{//lock_type
					lock_type = deserialize.read_integer();
				}
				break;
				case 1:{//box_id
					box_id = deserialize.read_integer();
				}
				break;
				case 2:{//end_time
					end_time = deserialize.read_integer();
				}
				break;

				default:
					deserialize.read_unknow_data ();
					break;
				}
			}
		}
		/// <summary>
		/// With only box_id set, just tag 1 is written, and the receiver sees HasLock_type and
		/// HasEnd_time false.
		/// </summary>
		public override int encode(SprotoStream stream){
			serialize.open (stream);
			if(has_field.has_field((int)0)){
				serialize.write_integer(lock_type,0);
			}
			if(has_field.has_field((int)1)){
				serialize.write_integer(box_id,1);
			}
			if(has_field.has_field((int)2)){
				serialize.write_integer(end_time,2);
			}
			return serialize.close ();
		}
	}
}
namespace C2SSprotoType{
	/// <summary>
	/// Pairs an integer box_type under tag 0 with a list of box_info entries under tag 1.
	/// </summary>
	public class box_type_info : SprotoTypeBase {
		static protected  int max_field_count = 2;
		private long _box_type;
		private List<box_info> _box_info_list;
		public long box_type {get {return _box_type;}	set {has_field.set_field((int)0,true);_box_type = value;}}
		public bool HasBox_type {get {return has_field.has_field((int)0);}}
		public List<box_info> box_info_list {get {return _box_info_list;}	set {has_field.set_field((int)1,true);_box_info_list = value;}}
		public bool HasBox_info_list {get {return has_field.has_field((int)1);}}
		public box_type_info():base(max_field_count) {}
		public box_type_info(byte[] buffer):base(max_field_count, buffer) {
			decode ();
		}
		protected override void decode(){
			int tag;
			while(-1 != (tag = deserialize.read_tag())){
				switch(tag){
				case 0:{//box_type
					box_type = deserialize.read_integer();
				}
				break;
				case 1:{//box_info_list
					// read_obj_list<box_info> yields box_info objects; assigning the list through
					// the property marks tag 1 present even when the list is empty.
					box_info_list = deserialize.read_obj_list<box_info>();
				}
				break;

				default:
					deserialize.read_unknow_data ();
					break;
				}
			}
		}
		public override int encode(SprotoStream stream){
			serialize.open (stream);
			if(has_field.has_field((int)0)){
				serialize.write_integer(box_type,0);
			}
			if(has_field.has_field((int)1)){
				// The list goes out through write_obj<box_info>, the counterpart of read_obj_list
				// in decode.
				serialize.write_obj<box_info>(box_info_list ,1);
			}
			return serialize.close ();
		}
	}
}
namespace S2CSprotoType{
	/// <summary>
	/// Server-to-client message with nineteen fields under tags 0 through 18. It mixes integers and
	/// strings with two object lists whose element types are cond and prop.
	/// </summary>
	public class task_item : SprotoTypeBase {
		/// <summary>
		/// Covers tags 0 through 18; a twentieth field would need tag 19 and this count raised to
		/// 20.
		/// </summary>
		static protected  int max_field_count = 19;
		private long _push_type;
		private long _id;
		private long _task_id;
		private string _Name;
		private string _Summary;
		private List<cond> _Complete_condition;
		private string _MissionImage;
		private long _Link;
		private long _Type;
		private long _IsUnlock;
		private List<prop> _Rewards;
		private long _Liveness;
		private long _Sort;
		private long _next;
		private long _is_first;
		private long _guide_id;
		private long _room_id;
		private string _min_ver;
		private long _type_receive_reward;
		public long push_type {get {return _push_type;}	set {has_field.set_field((int)0,true);_push_type = value;}}
		public bool HasPush_type {get {return has_field.has_field((int)0);}}
		public long id {get {return _id;}	set {has_field.set_field((int)1,true);_id = value;}}
		public bool HasId {get {return has_field.has_field((int)1);}}
		public long task_id {get {return _task_id;}	set {has_field.set_field((int)2,true);_task_id = value;}}
		public bool HasTask_id {get {return has_field.has_field((int)2);}}
		public string Name {get {return _Name;}	set {has_field.set_field((int)3,true);_Name = value;}}
		public bool HasName {get {return has_field.has_field((int)3);}}
		public string Summary {get {return _Summary;}	set {has_field.set_field((int)4,true);_Summary = value;}}
		public bool HasSummary {get {return has_field.has_field((int)4);}}
		public List<cond> Complete_condition {get {return _Complete_condition;}	set {has_field.set_field((int)5,true);_Complete_condition = value;}}
		public bool HasComplete_condition {get {return has_field.has_field((int)5);}}
		public string MissionImage {get {return _MissionImage;}	set {has_field.set_field((int)6,true);_MissionImage = value;}}
		public bool HasMissionImage {get {return has_field.has_field((int)6);}}
		public long Link {get {return _Link;}	set {has_field.set_field((int)7,true);_Link = value;}}
		public bool HasLink {get {return has_field.has_field((int)7);}}
		/// <summary>
		/// Inside this class, Type names this property rather than System.Type, because member
		/// lookup finds the property first; the decode and encode cases for tag 8 rely on that.
		/// </summary>
		public long Type {get {return _Type;}	set {has_field.set_field((int)8,true);_Type = value;}}
		public bool HasType {get {return has_field.has_field((int)8);}}
		public long IsUnlock {get {return _IsUnlock;}	set {has_field.set_field((int)9,true);_IsUnlock = value;}}
		public bool HasIsUnlock {get {return has_field.has_field((int)9);}}
		public List<prop> Rewards {get {return _Rewards;}	set {has_field.set_field((int)10,true);_Rewards = value;}}
		public bool HasRewards {get {return has_field.has_field((int)10);}}
		public long Liveness {get {return _Liveness;}	set {has_field.set_field((int)11,true);_Liveness = value;}}
		public bool HasLiveness {get {return has_field.has_field((int)11);}}
		public long Sort {get {return _Sort;}	set {has_field.set_field((int)12,true);_Sort = value;}}
		public bool HasSort {get {return has_field.has_field((int)12);}}
		public long next {get {return _next;}	set {has_field.set_field((int)13,true);_next = value;}}
		public bool HasNext {get {return has_field.has_field((int)13);}}
		public long is_first {get {return _is_first;}	set {has_field.set_field((int)14,true);_is_first = value;}}
		public bool HasIs_first {get {return has_field.has_field((int)14);}}
		public long guide_id {get {return _guide_id;}	set {has_field.set_field((int)15,true);_guide_id = value;}}
		public bool HasGuide_id {get {return has_field.has_field((int)15);}}
		public long room_id {get {return _room_id;}	set {has_field.set_field((int)16,true);_room_id = value;}}
		public bool HasRoom_id {get {return has_field.has_field((int)16);}}
		public string min_ver {get {return _min_ver;}	set {has_field.set_field((int)17,true);_min_ver = value;}}
		public bool HasMin_ver {get {return has_field.has_field((int)17);}}
		public long type_receive_reward {get {return _type_receive_reward;}	set {has_field.set_field((int)18,true);_type_receive_reward = value;}}
		public bool HasType_receive_reward {get {return has_field.has_field((int)18);}}
		public task_item():base(max_field_count) {}
		public task_item(byte[] buffer):base(max_field_count, buffer) {
			decode ();
		}
		/// <summary>
		/// Each case mirrors one property: integer tags use read_integer, string tags use
		/// read_string, and tags 5 and 10 read object lists. Because assignment goes through the
		/// setters, HasRewards after decoding is true exactly when tag 10 was in the buffer.
		/// </summary>
		protected override void decode(){
			int tag;
			while(-1 != (tag = deserialize.read_tag())){
				switch(tag){
				case 0:{//push_type
					push_type = deserialize.read_integer();
				}
				break;
				case 1:{//id
					id = deserialize.read_integer();
				}
				break;
				case 2:{//task_id
					task_id = deserialize.read_integer();
				}
				break;
				case 3:{//Name
					Name = deserialize.read_string();
				}
				break;
				case 4:{//Summary
					Summary = deserialize.read_string();
				}
				break;
				case 5:{//Complete_condition
					// Elements are read as cond objects through read_obj_list<cond>.
					Complete_condition = deserialize.read_obj_list<cond>();
				}
				break;
				case 6:{//MissionImage
					MissionImage = deserialize.read_string();
				}
				break;
				case 7:{//Link
					Link = deserialize.read_integer();
				}
				break;
				case 8:{//Type
					Type = deserialize.read_integer();
				}
				break;
				case 9:{//IsUnlock
					IsUnlock = deserialize.read_integer();
				}
				break;
				case 10:{//Rewards
					// Elements are read as prop objects; the list replaces any previous Rewards.
					Rewards = deserialize.read_obj_list<prop>();
				}
				break;
				case 11:{//Liveness
					Liveness = deserialize.read_integer();
				}
				break;
				case 12:{//Sort
					Sort = deserialize.read_integer();
				}
				break;
				case 13:{//next
					next = deserialize.read_integer();
				}
				break;
				case 14:{//is_first
					is_first = deserialize.read_integer();
				}
				break;
				case 15:{//guide_id
					guide_id = deserialize.read_integer();
				}
				break;
				case 16:{//room_id
					room_id = deserialize.read_integer();
				}
				break;
				case 17:{//min_ver
					min_ver = deserialize.read_string();
				}
				break;
				case 18:{//type_receive_reward
					type_receive_reward = deserialize.read_integer();
				}
				break;

				// Tags above 18 are passed over, so the known fields still decode.
				default:
					deserialize.read_unknow_data ();
					break;
				}
			}
		}
		/// <summary>
		/// Writes up to nineteen fields in ascending tag order. With only task_id and Rewards set,
		/// just tags 2 and 10 are emitted and every other field is omitted.
		/// </summary>
		public override int encode(SprotoStream stream){
			serialize.open (stream);
			if(has_field.has_field((int)0)){
				serialize.write_integer(push_type,0);
			}
			if(has_field.has_field((int)1)){
				serialize.write_integer(id,1);
			}
			if(has_field.has_field((int)2)){
				serialize.write_integer(task_id,2);
			}
			if(has_field.has_field((int)3)){
				serialize.write_string(Name,3);
			}
			if(has_field.has_field((int)4)){
				serialize.write_string(Summary,4);
			}
			if(has_field.has_field((int)5)){
				serialize.write_obj<cond>(Complete_condition ,5);
			}
			if(has_field.has_field((int)6)){
				serialize.write_string(MissionImage,6);
			}
			if(has_field.has_field((int)7)){
				serialize.write_integer(Link,7);
			}
			if(has_field.has_field((int)8)){
				serialize.write_integer(Type,8);
			}
			if(has_field.has_field((int)9)){
				serialize.write_integer(IsUnlock,9);
			}
			if(has_field.has_field((int)10)){
				// Pairs with read_obj_list<prop> for tag 10 in decode.
				serialize.write_obj<prop>(Rewards ,10);
			}
			if(has_field.has_field((int)11)){
				serialize.write_integer(Liveness,11);
			}
			if(has_field.has_field((int)12)){
				serialize.write_integer(Sort,12);
			}
			if(has_field.has_field((int)13)){
				serialize.write_integer(next,13);
			}
			if(has_field.has_field((int)14)){
				serialize.write_integer(is_first,14);
			}
			if(has_field.has_field((int)15)){
				serialize.write_integer(guide_id,15);
			}
			if(has_field.has_field((int)16)){
				serialize.write_integer(room_id,16);
			}
			if(has_field.has_field((int)17)){
				serialize.write_string(min_ver,17);
			}
			if(has_field.has_field((int)18)){
				serialize.write_integer(type_receive_reward,18);
			}
			return serialize.close ();
		}
	}
}
namespace S2CSprotoType{
	/// <summary>
	/// Thirteen-field message under tags 0 through 12, made only of integers and strings.
	/// </summary>
	public class user_bio : SprotoTypeBase {
		static protected  int max_field_count = 13;
		private long _account_id;
		private string _nickname;
		private string _img_url;
		private long _gender;
		/// <summary>
		/// gold travels as a string, read with read_string and written with write_string, unlike
		/// the integer diamond. Changing its type means changing both the decode case and the
		/// encode call for tag 4.
		/// </summary>
		private string _gold;
		private long _diamond;
		private long _level;
		private long _vip;
		private string _signature;
		private long _cannon_multiple;
		private long _icon_box_id;
		private long _win_streak;
		private long _max_win_streak;
		public long account_id {get {return _account_id;}	set {has_field.set_field((int)0,true);_account_id = value;}}
		public bool HasAccount_id {get {return has_field.has_field((int)0);}}
		public string nickname {get {return _nickname;}	set {has_field.set_field((int)1,true);_nickname = value;}}
		public bool HasNickname {get {return has_field.has_field((int)1);}}
		public string img_url {get {return _img_url;}	set {has_field.set_field((int)2,true);_img_url = value;}}
		public bool HasImg_url {get {return has_field.has_field((int)2);}}
		public long gender {get {return _gender;}	set {has_field.set_field((int)3,true);_gender = value;}}
		public bool HasGender {get {return has_field.has_field((int)3);}}
		public string gold {get {return _gold;}	set {has_field.set_field((int)4,true);_gold = value;}}
		public bool HasGold {get {return has_field.has_field((int)4);}}
		public long diamond {get {return _diamond;}	set {has_field.set_field((int)5,true);_diamond = value;}}
		public bool HasDiamond {get {return has_field.has_field((int)5);}}
		public long level {get {return _level;}	set {has_field.set_field((int)6,true);_level = value;}}
		public bool HasLevel {get {return has_field.has_field((int)6);}}
		public long vip {get {return _vip;}	set {has_field.set_field((int)7,true);_vip = value;}}
		public bool HasVip {get {return has_field.has_field((int)7);}}
		public string signature {get {return _signature;}	set {has_field.set_field((int)8,true);_signature = value;}}
		public bool HasSignature {get {return has_field.has_field((int)8);}}
		public long cannon_multiple {get {return _cannon_multiple;}	set {has_field.set_field((int)9,true);_cannon_multiple = value;}}
		public bool HasCannon_multiple {get {return has_field.has_field((int)9);}}
		public long icon_box_id {get {return _icon_box_id;}	set {has_field.set_field((int)10,true);_icon_box_id = value;}}
		public bool HasIcon_box_id {get {return has_field.has_field((int)10);}}
		public long win_streak {get {return _win_streak;}	set {has_field.set_field((int)11,true);_win_streak = value;}}
		public bool HasWin_streak {get {return has_field.has_field((int)11);}}
		public long max_win_streak {get {return _max_win_streak;}	set {has_field.set_field((int)12,true);_max_win_streak = value;}}
		public bool HasMax_win_streak {get {return has_field.has_field((int)12);}}
		/// <summary>
		/// Outgoing instance; only properties assigned after construction are encoded.
		/// </summary>
		public user_bio():base(max_field_count) {}
		public user_bio(byte[] buffer):base(max_field_count, buffer) {
			decode ();
		}
		/// <summary>
		/// A received buffer lacking tag 4 leaves gold null and HasGold false, so check the flag
		/// before using the string.
		/// </summary>
		protected override void decode(){
			int tag;
			while(-1 != (tag = deserialize.read_tag())){
				switch(tag){
				case 0:{//account_id
					account_id = deserialize.read_integer();
				}
				break;
				case 1:{//nickname
					nickname = deserialize.read_string();
				}
				break;
				case 2:{//img_url
					img_url = deserialize.read_string();
				}
				break;
				case 3:{//gender
					gender = deserialize.read_integer();
				}
				break;
				case 4:{//gold
					// Tag 4 is read as a string, matching the type of the gold property.
					gold = deserialize.read_string();
				}
				break;
				case 5:{//diamond
					diamond = deserialize.read_integer();
				}
				break;
				case 6:{//level
					level = deserialize.read_integer();
				}
				break;
				case 7:{//vip
					vip = deserialize.read_integer();
				}
				break;
				case 8:{//signature
					signature = deserialize.read_string();
				}
				break;
				case 9:{//cannon_multiple
					cannon_multiple = deserialize.read_integer();
				}
				break;
				case 10:{//icon_box_id
					icon_box_id = deserialize.read_integer();
				}
				break;
				case 11:{//win_streak
					win_streak = deserialize.read_integer();
				}
				break;
				case 12:{//max_win_streak
					max_win_streak = deserialize.read_integer();
				}
				break;

				default:
					deserialize.read_unknow_data ();
					break;
				}
			}
		}
		/// <summary>
		/// Emits only flagged fields. For example, a record with just account_id and nickname set
		/// writes tags 0 and 1 and nothing else.
		/// </summary>
		public override int encode(SprotoStream stream){
			serialize.open (stream);
			if(has_field.has_field((int)0)){
				serialize.write_integer(account_id,0);
			}
			if(has_field.has_field((int)1)){
				serialize.write_string(nickname,1);
			}
			if(has_field.has_field((int)2)){
				serialize.write_string(img_url,2);
			}
			if(has_field.has_field((int)3)){
				serialize.write_integer(gender,3);
			}
			if(has_field.has_field((int)4)){
				serialize.write_string(gold,4);
			}
			if(has_field.has_field((int)5)){
				serialize.write_integer(diamond,5);
			}
			if(has_field.has_field((int)6)){
				serialize.write_integer(level,6);
			}
			if(has_field.has_field((int)7)){
				serialize.write_integer(vip,7);
			}
			if(has_field.has_field((int)8)){
				serialize.write_string(signature,8);
			}
			if(has_field.has_field((int)9)){
				serialize.write_integer(cannon_multiple,9);
			}
			if(has_field.has_field((int)10)){
				serialize.write_integer(icon_box_id,10);
			}
			if(has_field.has_field((int)11)){
				serialize.write_integer(win_streak,11);
			}
			if(has_field.has_field((int)12)){
				serialize.write_integer(max_win_streak,12);
			}
			return serialize.close ();
		}
	}
}
namespace C2SSprotoType{
	/// <summary>
	/// Two integer fields: id under tag 0 and count under tag 1.
	/// </summary>
	public class concessional_gift : SprotoTypeBase {
		static protected  int max_field_count = 2;
		private long _id;
		private long _count;
		public long id {get {return _id;}	set {has_field.set_field((int)0,true);_id = value;}}
		public bool HasId {get {return has_field.has_field((int)0);}}
		/// <summary>
		/// A count set to 0 is still sent, because the setter marks presence whatever the value.
		/// </summary>
		public long count {get {return _count;}	set {has_field.set_field((int)1,true);_count = value;}}
		public bool HasCount {get {return has_field.has_field((int)1);}}
		/// <summary>
		/// Outgoing instance; the properties must be assigned before encode for their tags to be
		/// written.
		/// </summary>
		public concessional_gift():base(max_field_count) {}
		public concessional_gift(byte[] buffer):base(max_field_count, buffer) {
			decode ();
		}
		/// <summary>
		/// Both known tags are integers; a repeated tag overwrites the earlier value.
		/// </summary>
		protected override void decode(){
			int tag;
			while(-1 != (tag = deserialize.read_tag())){
				switch(tag){
				case 0:{//id
					id = deserialize.read_integer();
				}
				break;
				case 1:{//count
					count = deserialize.read_integer();
				}
				break;

				default:
					deserialize.read_unknow_data ();
					break;
				}
			}
		}
		public override int encode(SprotoStream stream){
			serialize.open (stream);
			if(has_field.has_field((int)0)){
				serialize.write_integer(id,0);
			}
			if(has_field.has_field((int)1)){
				serialize.write_integer(count,1);
			}
			return serialize.close ();
		}
	}
}
namespace C2SSprotoType{
	/// <summary>
	/// Four integer fields under tags 0 to 3, all read with read_integer and written with
	/// write_integer.
	/// </summary>
	public class click_event : SprotoTypeBase {
		static protected  int max_field_count = 4;
		private long _event_type;
		private long _pos;
		private long _id;
		private long _click_type;
		public long event_type {get {return _event_type;}	set {has_field.set_field((int)0,true);_event_type = value;}}
		public bool HasEvent_type {get {return has_field.has_field((int)0);}}
		public long pos {get {return _pos;}	set {has_field.set_field((int)1,true);_pos = value;}}
		public bool HasPos {get {return has_field.has_field((int)1);}}
		/// <summary>
		/// In this message id has tag 2, not 0 as in activity_tab; tags are per message, so the
		/// same name can sit at different indices.
		/// </summary>
		public long id {get {return _id;}	set {has_field.set_field((int)2,true);_id = value;}}
		public bool HasId {get {return has_field.has_field((int)2);}}
		public long click_type {get {return _click_type;}	set {has_field.set_field((int)3,true);_click_type = value;}}
		public bool HasClick_type {get {return has_field.has_field((int)3);}}
		public click_event():base(max_field_count) {}
		public click_event(byte[] buffer):base(max_field_count, buffer) {
			decode ();
		}
		/// <summary>
		/// The loop ends when read_tag returns -1; tags above 3 are passed over through
		/// read_unknow_data.
		/// </summary>
		protected override void decode(){
			int tag;
			while(-1 != (tag = deserialize.read_tag())){
				switch(tag){
				case 0:{//event_type
					event_type = deserialize.read_integer();
				}
				break;
				case 1:{//pos
					pos = deserialize.read_integer();
				}
				break;
				case 2:{//id
					id = deserialize.read_integer();
				}
				break;
				case 3:{//click_type
					click_type = deserialize.read_integer();
				}
				break;

				default:
					deserialize.read_unknow_data ();
					break;
				}
			}
		}
		/// <summary>
		/// With event_type and click_type set, tags 0 and 3 are written and tags 1 and 2 are
		/// skipped.
		/// </summary>
		public override int encode(SprotoStream stream){
			serialize.open (stream);
			if(has_field.has_field((int)0)){
				serialize.write_integer(event_type,0);
			}
			if(has_field.has_field((int)1)){
				serialize.write_integer(pos,1);
			}
			if(has_field.has_field((int)2)){
				serialize.write_integer(id,2);
			}
			if(has_field.has_field((int)3)){
				serialize.write_integer(click_type,3);
			}
			return serialize.close ();
		}
	}
}
namespace C2SSprotoType{
	/// <summary>
	/// An integer func_id under tag 0 and a string condition under tag 1.
	/// </summary>
	public class control_func : SprotoTypeBase {
		static protected  int max_field_count = 2;
		private long _func_id;
		private string _condition;
		public long func_id {get {return _func_id;}	set {has_field.set_field((int)0,true);_func_id = value;}}
		public bool HasFunc_id {get {return has_field.has_field((int)0);}}
		public string condition {get {return _condition;}	set {has_field.set_field((int)1,true);_condition = value;}}
		public bool HasCondition {get {return has_field.has_field((int)1);}}
		public control_func():base(max_field_count) {}
		public control_func(byte[] buffer):base(max_field_count, buffer) {
			decode ();
		}
		/// <summary>
		/// func_id is read as an integer and condition as a string; other tags go to
		/// read_unknow_data.
		/// </summary>
		protected override void decode(){
			int tag;
			while(-1 != (tag = deserialize.read_tag())){
				switch(tag){
				case 0:{//func_id
					func_id = deserialize.read_integer();
				}
				break;
				case 1:{//condition
					condition = deserialize.read_string();
				}
				break;

				default:
					deserialize.read_unknow_data ();
					break;
				}
			}
		}
		/// <summary>
		/// Writes func_id before condition, keeping ascending tag order, and returns what close
		/// yields.
		/// </summary>
		public override int encode(SprotoStream stream){
			serialize.open (stream);
			if(has_field.has_field((int)0)){
				serialize.write_integer(func_id,0);
			}
			if(has_field.has_field((int)1)){
				serialize.write_string(condition,1);
			}
			return serialize.close ();
		}
	}
}
