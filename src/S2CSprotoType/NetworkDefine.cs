/*
 * Defines Sproto message types, each either a wrapper class holding a nested request, or a
 * standalone record used as a nested object or list element. Every type keeps its values in
 * private fields and records which ones were assigned in the inherited has_field bit set. That bit
 * set is indexed by the property's declaration position, not by its wire tag. The buffer
 * constructor runs decode, which reads tags until read_tag yields -1 and routes each value through
 * the property setters, so decoded fields end up marked present. encode writes back only the
 * marked fields, with their wire tags, between serialize.open and serialize.close, and returns
 * close's result.
 */
namespace S2CSprotoType {
	/// <summary>
	/// The wrapper has no data of its own; all message content lives in the nested request.
	/// </summary>
	public class push_tb_cfg {
		public push_tb_cfg() {}
		public class request : Sproto.SprotoTypeBase {
			/// <summary>
			/// These backing fields are meaningful only when the matching Has flag is set;
			/// otherwise the getters return 0 or null.
			/// </summary>
			private long _tb_cfg_id;
			private long _index_page;
			private long _send_last;
			private System.Collections.Generic.List<db_item> _db_items_cfg;
			private System.Collections.Generic.List<task_item> _task_cfg;
			/// <summary>
			/// The setter marks bit 0 before storing, so any assignment, including 0, makes the
			/// field present and encode will emit it.
			/// </summary>
			public long tb_cfg_id {
				set {
					has_field.set_field(0, true);
					_tb_cfg_id = value;
				}
				get {
					return _tb_cfg_id;
				}
			}
			/// <summary>
			/// The getter returns 0 both when tb_cfg_id was never set and when it was set to 0;
			/// this flag is the only way to tell the two apart.
			/// </summary>
			public bool HasTb_cfg_id {
				get {
					return has_field.has_field(0);
				}
			}
			/// <summary>
			/// The presence bit is 1 but the wire tag (see decode and encode) is 6. Bits follow
			/// declaration order while tags are fixed per field, so reordering properties must not
			/// change the tag numbers.
			/// </summary>
			public long index_page {
				set {
					has_field.set_field(1, true);
					_index_page = value;
				}
				get {
					return _index_page;
				}
			}
			public bool HasIndex_page {
				get {
					return has_field.has_field(1);
				}
			}
			public long send_last {
				set {
					has_field.set_field(2, true);
					_send_last = value;
				}
				get {
					return _send_last;
				}
			}
			public bool HasSend_last {
				get {
					return has_field.has_field(2);
				}
			}
			/// <summary>
			/// The setter stores the caller's list reference as given, so items added to that list
			/// afterwards are still written when encode runs.
			/// </summary>
			public System.Collections.Generic.List<db_item> db_items_cfg {
				set {
					has_field.set_field(3, true);
					_db_items_cfg = value;
				}
				get {
					return _db_items_cfg;
				}
			}
			public bool HasDb_items_cfg {
				get {
					return has_field.has_field(3);
				}
			}
			public System.Collections.Generic.List<task_item> task_cfg {
				set {
					has_field.set_field(4, true);
					_task_cfg = value;
				}
				get {
					return _task_cfg;
				}
			}
			public bool HasTask_cfg {
				get {
					return has_field.has_field(4);
				}
			}
			/// <summary>
			/// Starts with no presence bits set; assign properties, then call encode.
			/// </summary>
			public request() : base(max_field_count) {}
			/// <summary>
			/// The base constructor, which receives the buffer, completes before decode is called
			/// here, so a request built this way is already populated when the constructor returns.
			/// </summary>
			public request(byte[] buffer) : base(max_field_count, buffer) {
				this.decode();
			}
			/// <summary>
			/// Maps wire tags to properties: 0, 6, 7, 8 and 10. Any other tag falls to default. For
			/// example, input carrying tags 0, 6 and 9 sets tb_cfg_id and index_page (bits 0 and 1)
			/// and skips the value under tag 9.
			/// </summary>
			protected override void decode() {
				int tag = -1;
				// The assignment inside the condition fetches the next tag on every pass, and -1
				// ends the loop. A tag that appears twice is simply assigned again, so the later
				// value wins.
				while (-1 != (tag = deserialize.read_tag())) {
					switch (tag) {
					case 0:
						this.tb_cfg_id = deserialize.read_integer();
						break;
					case 6:
						this.index_page = deserialize.read_integer();
						break;
					case 7:
						this.send_last = deserialize.read_integer();
						break;
					case 8:
						// The list comes from read_obj_list<db_item>, the counterpart of
						// write_obj<db_item> in encode, under the same tag 8.
						this.db_items_cfg = deserialize.read_obj_list<db_item>();
						break;
					case 10:
						this.task_cfg = deserialize.read_obj_list<task_item>();
						break;
					// Unrecognised tags have their data consumed by read_unknow_data, so decoding
					// continues past fields this type does not declare.
					default:
						deserialize.read_unknow_data();
						break;
					}
				}
			}
			/// <summary>
			/// Checks bits 0 to 4 in order and writes each present field under its wire tag, so
			/// tags go out ascending: 0, 6, 7, 8, 10. Fields never assigned are omitted entirely.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open(stream);
				if (this.has_field.has_field(0)) {
					this.serialize.write_integer(this.tb_cfg_id, 0);
				}
				if (this.has_field.has_field(1)) {
					this.serialize.write_integer(this.index_page, 6);
				}
				if (this.has_field.has_field(2)) {
					this.serialize.write_integer(this.send_last, 7);
				}
				if (this.has_field.has_field(3)) {
					this.serialize.write_obj<db_item>(this.db_items_cfg, 8);
				}
				if (this.has_field.has_field(4)) {
					this.serialize.write_obj<task_item>(this.task_cfg, 10);
				}
				return this.serialize.close();
			}
			/// <summary>
			/// Static, so both constructors can pass it to base(...); an instance field could not
			/// be referenced in a constructor initializer. The static initializer runs before any
			/// constructor of the type.
			/// </summary>
			private static int max_field_count = 7;
		}
	}
	/// <summary>
	/// A one-field message carrying a string under tag 0.
	/// </summary>
	public class push_update_player_bind_phone {
		public push_update_player_bind_phone() {}
		public class request : Sproto.SprotoTypeBase {
			private string _phone_number;
			/// <summary>
			/// Assigning null still sets bit 0, so HasPhone_number reports presence whatever the
			/// value.
			/// </summary>
			public string phone_number {
				set {
					has_field.set_field(0, true);
					_phone_number = value;
				}
				get {
					return _phone_number;
				}
			}
			public bool HasPhone_number {
				get {
					return has_field.has_field(0);
				}
			}
			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				this.decode();
			}
			/// <summary>
			/// Only tag 0 is read, as a string; every other tag is skipped.
			/// </summary>
			protected override void decode() {
				int tag = -1;
				while (-1 != (tag = deserialize.read_tag())) {
					switch (tag) {
					case 0:
						this.phone_number = deserialize.read_string();
						break;
					default:
						deserialize.read_unknow_data();
						break;
					}
				}
			}
			/// <summary>
			/// Nothing is written if phone_number was never assigned, leaving an encoding with no
			/// fields.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open(stream);
				if (this.has_field.has_field(0)) {
					this.serialize.write_string(this.phone_number, 0);
				}
				return this.serialize.close();
			}
			private static int max_field_count = 1;
		}
	}
	/// <summary>
	/// A one-field message carrying an integer hour under tag 0.
	/// </summary>
	public class push_whole_point_day {
		public push_whole_point_day() {}
		public class request : Sproto.SprotoTypeBase {
			private long _hour;
			public long hour {
				set {
					has_field.set_field(0, true);
					_hour = value;
				}
				get {
					return _hour;
				}
			}
			public bool HasHour {
				get {
					return has_field.has_field(0);
				}
			}
			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				this.decode();
			}
			/// <summary>
			/// Reads tag 0 as an integer; a hour that was never sent stays 0 with HasHour false.
			/// </summary>
			protected override void decode() {
				int tag = -1;
				while (-1 != (tag = deserialize.read_tag())) {
					switch (tag) {
					case 0:
						this.hour = deserialize.read_integer();
						break;
					default:
						deserialize.read_unknow_data();
						break;
					}
				}
			}
			/// <summary>
			/// Writes hour only when it was assigned, even if the assigned value is 0.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open(stream);
				if (this.has_field.has_field(0)) {
					this.serialize.write_integer(this.hour, 0);
				}
				return this.serialize.close();
			}
			private static int max_field_count = 1;
		}
	}
	/// <summary>
	/// A standalone record with no wrapper. Its presence bits and wire tags coincide (0 to 3), and
	/// it serves as the element type of the rank_data lists below.
	/// </summary>
	public class rank_info : Sproto.SprotoTypeBase {
		private long _account_id;
		/// <summary>
		/// score is held and sent as a string here (read_string/write_string), whereas the request
		/// types below carry score as a long.
		/// </summary>
		private string _score;
		private long _rank;
		private user_bio _user_bio;
		public rank_info() : base(max_field_count) {}
		/// <summary>
		/// Unlike the request types, this constructor appears before the properties, but it behaves
		/// the same way: it decodes the buffer at once.
		/// </summary>
		public rank_info(byte[] buffer) : base(max_field_count, buffer) {
			this.decode();
		}
		public long account_id {
			set {
				has_field.set_field(0, true);
				_account_id = value;
			}
			get {
				return _account_id;
			}
		}
		public bool HasAccount_id {
			get {
				return has_field.has_field(0);
			}
		}
		public string score {
			set {
				has_field.set_field(1, true);
				_score = value;
			}
			get {
				return _score;
			}
		}
		public bool HasScore {
			get {
				return has_field.has_field(1);
			}
		}
		public long rank {
			set {
				has_field.set_field(2, true);
				_rank = value;
			}
			get {
				return _rank;
			}
		}
		public bool HasRank {
			get {
				return has_field.has_field(2);
			}
		}
		/// <summary>
		/// The property has the same name as its type; in decode, read_obj&lt;user_bio&gt; still
		/// names the type, because a generic type argument is resolved as a type.
		/// </summary>
		public user_bio user_bio {
			set {
				has_field.set_field(3, true);
				_user_bio = value;
			}
			get {
				return _user_bio;
			}
		}
		public bool HasUser_bio {
			get {
				return has_field.has_field(3);
			}
		}
		/// <summary>
		/// Reads tags 0 to 3. Tag 3 holds one nested object rather than a list.
		/// </summary>
		protected override void decode() {
			int tag = -1;
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
				case 0:
					this.account_id = deserialize.read_integer();
					break;
				case 1:
					this.score = deserialize.read_string();
					break;
				case 2:
					this.rank = deserialize.read_integer();
					break;
				case 3:
					// Uses read_obj for a single nested value, the counterpart of the write_obj
					// call in encode.
					this.user_bio = deserialize.read_obj<user_bio>();
					break;
				default:
					deserialize.read_unknow_data();
					break;
				}
			}
		}
		public override int encode(Sproto.SprotoStream stream) {
			this.serialize.open(stream);
			if (this.has_field.has_field(0)) {
				this.serialize.write_integer(this.account_id, 0);
			}
			if (this.has_field.has_field(1)) {
				this.serialize.write_string(this.score, 1);
			}
			if (this.has_field.has_field(2)) {
				this.serialize.write_integer(this.rank, 2);
			}
			if (this.has_field.has_field(3)) {
				// Uses the non-generic write_obj for one object, unlike the write_obj<T> calls
				// that the request types use for lists.
				this.serialize.write_obj(this.user_bio, 3);
			}
			return this.serialize.close();
		}
		private static int max_field_count = 4;
	}
	/// <summary>
	/// A pair of integers, id and num, under tags 0 and 1; it is the element type of
	/// task_info.cond_list.
	/// </summary>
	public class reach_cond : Sproto.SprotoTypeBase {
		private long _id;
		private long _num;
		public reach_cond() : base(max_field_count) {}
		public reach_cond(byte[] buffer) : base(max_field_count, buffer) {
			this.decode();
		}
		public long id {
			set {
				has_field.set_field(0, true);
				_id = value;
			}
			get {
				return _id;
			}
		}
		public bool HasId {
			get {
				return has_field.has_field(0);
			}
		}
		public long num {
			set {
				has_field.set_field(1, true);
				_num = value;
			}
			get {
				return _num;
			}
		}
		public bool HasNum {
			get {
				return has_field.has_field(1);
			}
		}
		/// <summary>
		/// A num that is absent from the input leaves HasNum false and the getter returning 0.
		/// </summary>
		protected override void decode() {
			int tag = -1;
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
				case 0:
					this.id = deserialize.read_integer();
					break;
				case 1:
					this.num = deserialize.read_integer();
					break;
				default:
					deserialize.read_unknow_data();
					break;
				}
			}
		}
		/// <summary>
		/// Either field may be omitted independently; for example, only id set yields just tag 0.
		/// </summary>
		public override int encode(Sproto.SprotoStream stream) {
			this.serialize.open(stream);
			if (this.has_field.has_field(0)) {
				this.serialize.write_integer(this.id, 0);
			}
			if (this.has_field.has_field(1)) {
				this.serialize.write_integer(this.num, 1);
			}
			return this.serialize.close();
		}
		private static int max_field_count = 2;
	}
	/// <summary>
	/// A five-field record whose presence bits and wire tags both run 0 to 4.
	/// </summary>
	public class red_point_item : Sproto.SprotoTypeBase {
		private long _biz_id;
		private long _status;
		private string _remark;
		private long _event_id;
		private long _point_num;
		public red_point_item() : base(max_field_count) {}
		public red_point_item(byte[] buffer) : base(max_field_count, buffer) {
			this.decode();
		}
		public long biz_id {
			set {
				has_field.set_field(0, true);
				_biz_id = value;
			}
			get {
				return _biz_id;
			}
		}
		public bool HasBiz_id {
			get {
				return has_field.has_field(0);
			}
		}
		public long status {
			set {
				has_field.set_field(1, true);
				_status = value;
			}
			get {
				return _status;
			}
		}
		public bool HasStatus {
			get {
				return has_field.has_field(1);
			}
		}
		/// <summary>
		/// remark is the only string field in this record; the others are integers.
		/// </summary>
		public string remark {
			set {
				has_field.set_field(2, true);
				_remark = value;
			}
			get {
				return _remark;
			}
		}
		public bool HasRemark {
			get {
				return has_field.has_field(2);
			}
		}
		public long event_id {
			set {
				has_field.set_field(3, true);
				_event_id = value;
			}
			get {
				return _event_id;
			}
		}
		public bool HasEvent_id {
			get {
				return has_field.has_field(3);
			}
		}
		public long point_num {
			set {
				has_field.set_field(4, true);
				_point_num = value;
			}
			get {
				return _point_num;
			}
		}
		public bool HasPoint_num {
			get {
				return has_field.has_field(4);
			}
		}
		/// <summary>
		/// Each known tag goes through its setter, so a record decoded from tags 0 and 4 reports
		/// HasBiz_id and HasPoint_num and nothing else.
		/// </summary>
		protected override void decode() {
			int tag = -1;
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
				case 0:
					this.biz_id = deserialize.read_integer();
					break;
				case 1:
					this.status = deserialize.read_integer();
					break;
				case 2:
					this.remark = deserialize.read_string();
					break;
				case 3:
					this.event_id = deserialize.read_integer();
					break;
				case 4:
					this.point_num = deserialize.read_integer();
					break;
				default:
					deserialize.read_unknow_data();
					break;
				}
			}
		}
		/// <summary>
		/// Mirrors decode. With only biz_id and point_num assigned, exactly tags 0 and 4 are
		/// written.
		/// </summary>
		public override int encode(Sproto.SprotoStream stream) {
			this.serialize.open(stream);
			if (this.has_field.has_field(0)) {
				this.serialize.write_integer(this.biz_id, 0);
			}
			if (this.has_field.has_field(1)) {
				this.serialize.write_integer(this.status, 1);
			}
			if (this.has_field.has_field(2)) {
				this.serialize.write_string(this.remark, 2);
			}
			if (this.has_field.has_field(3)) {
				this.serialize.write_integer(this.event_id, 3);
			}
			if (this.has_field.has_field(4)) {
				this.serialize.write_integer(this.point_num, 4);
			}
			return this.serialize.close();
		}
		private static int max_field_count = 5;
	}
	/// <summary>
	/// Three integer fields under tags 0, 1 and 2, with presence bits equal to the tags.
	/// </summary>
	public class send_ever_mode_refresh {
		public send_ever_mode_refresh() {}
		public class request : Sproto.SprotoTypeBase {
			private long _use_bubble_count;
			private long _daily_bubble_count;
			private long _score;
			public long use_bubble_count {
				set {
					has_field.set_field(0, true);
					_use_bubble_count = value;
				}
				get {
					return _use_bubble_count;
				}
			}
			public bool HasUse_bubble_count {
				get {
					return has_field.has_field(0);
				}
			}
			public long daily_bubble_count {
				set {
					has_field.set_field(1, true);
					_daily_bubble_count = value;
				}
				get {
					return _daily_bubble_count;
				}
			}
			public bool HasDaily_bubble_count {
				get {
					return has_field.has_field(1);
				}
			}
			public long score {
				set {
					has_field.set_field(2, true);
					_score = value;
				}
				get {
					return _score;
				}
			}
			public bool HasScore {
				get {
					return has_field.has_field(2);
				}
			}
			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				this.decode();
			}
			/// <summary>
			/// Unknown tags are skipped, so extra fields in the input do not stop the three known
			/// ones from being read.
			/// </summary>
			protected override void decode() {
				int tag = -1;
				while (-1 != (tag = deserialize.read_tag())) {
					switch (tag) {
					case 0:
						this.use_bubble_count = deserialize.read_integer();
						break;
					case 1:
						this.daily_bubble_count = deserialize.read_integer();
						break;
					case 2:
						this.score = deserialize.read_integer();
						break;
					default:
						deserialize.read_unknow_data();
						break;
					}
				}
			}
			/// <summary>
			/// Writes whichever of the three counters were assigned, in tag order.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open(stream);
				if (this.has_field.has_field(0)) {
					this.serialize.write_integer(this.use_bubble_count, 0);
				}
				if (this.has_field.has_field(1)) {
					this.serialize.write_integer(this.daily_bubble_count, 1);
				}
				if (this.has_field.has_field(2)) {
					this.serialize.write_integer(this.score, 2);
				}
				return this.serialize.close();
			}
			private static int max_field_count = 3;
		}
	}
	/// <summary>
	/// Two integers plus a list of prop objects, under tags 0 to 2.
	/// </summary>
	public class send_ever_mode_score_draw {
		public send_ever_mode_score_draw() {}
		public class request : Sproto.SprotoTypeBase {
			private long _cost_score;
			private long _score;
			private System.Collections.Generic.List<prop> _rewards;
			public long cost_score {
				set {
					has_field.set_field(0, true);
					_cost_score = value;
				}
				get {
					return _cost_score;
				}
			}
			public bool HasCost_score {
				get {
					return has_field.has_field(0);
				}
			}
			public long score {
				set {
					has_field.set_field(1, true);
					_score = value;
				}
				get {
					return _score;
				}
			}
			public bool HasScore {
				get {
					return has_field.has_field(1);
				}
			}
			public System.Collections.Generic.List<prop> rewards {
				set {
					has_field.set_field(2, true);
					_rewards = value;
				}
				get {
					return _rewards;
				}
			}
			public bool HasRewards {
				get {
					return has_field.has_field(2);
				}
			}
			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				this.decode();
			}
			protected override void decode() {
				int tag = -1;
				while (-1 != (tag = deserialize.read_tag())) {
					switch (tag) {
					case 0:
						this.cost_score = deserialize.read_integer();
						break;
					case 1:
						this.score = deserialize.read_integer();
						break;
					case 2:
						// The reward list is read from tag 2 as a list of prop objects.
						this.rewards = deserialize.read_obj_list<prop>();
						break;
					default:
						deserialize.read_unknow_data();
						break;
					}
				}
			}
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open(stream);
				if (this.has_field.has_field(0)) {
					this.serialize.write_integer(this.cost_score, 0);
				}
				if (this.has_field.has_field(1)) {
					this.serialize.write_integer(this.score, 1);
				}
				if (this.has_field.has_field(2)) {
					// Written with write_obj<prop> under tag 2, matching the read_obj_list<prop>
					// call in decode.
					this.serialize.write_obj<prop>(this.rewards, 2);
				}
				return this.serialize.close();
			}
			private static int max_field_count = 3;
		}
	}
	/// <summary>
	/// A single string field, help_data, under tag 0.
	/// </summary>
	public class send_gm_help_data {
		public send_gm_help_data() {}
		public class request : Sproto.SprotoTypeBase {
			private string _help_data;
			public string help_data {
				set {
					has_field.set_field(0, true);
					_help_data = value;
				}
				get {
					return _help_data;
				}
			}
			public bool HasHelp_data {
				get {
					return has_field.has_field(0);
				}
			}
			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				this.decode();
			}
			/// <summary>
			/// Only tag 0 is recognised; anything else is consumed and ignored.
			/// </summary>
			protected override void decode() {
				int tag = -1;
				while (-1 != (tag = deserialize.read_tag())) {
					switch (tag) {
					case 0:
						this.help_data = deserialize.read_string();
						break;
					default:
						deserialize.read_unknow_data();
						break;
					}
				}
			}
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open(stream);
				if (this.has_field.has_field(0)) {
					this.serialize.write_string(this.help_data, 0);
				}
				return this.serialize.close();
			}
			private static int max_field_count = 1;
		}
	}
	/// <summary>
	/// An integer rank_type plus a list of rank_info records, under tags 0 and 1.
	/// </summary>
	public class send_last_rank_data {
		public send_last_rank_data() {}
		public class request : Sproto.SprotoTypeBase {
			private long _rank_type;
			private System.Collections.Generic.List<rank_info> _rank_data;
			public long rank_type {
				set {
					has_field.set_field(0, true);
					_rank_type = value;
				}
				get {
					return _rank_type;
				}
			}
			public bool HasRank_type {
				get {
					return has_field.has_field(0);
				}
			}
			public System.Collections.Generic.List<rank_info> rank_data {
				set {
					has_field.set_field(1, true);
					_rank_data = value;
				}
				get {
					return _rank_data;
				}
			}
			public bool HasRank_data {
				get {
					return has_field.has_field(1);
				}
			}
			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				this.decode();
			}
			protected override void decode() {
				int tag = -1;
				while (-1 != (tag = deserialize.read_tag())) {
					switch (tag) {
					case 0:
						this.rank_type = deserialize.read_integer();
						break;
					case 1:
						// Each element of the list is a rank_info record read by
						// read_obj_list<rank_info>.
						this.rank_data = deserialize.read_obj_list<rank_info>();
						break;
					default:
						deserialize.read_unknow_data();
						break;
					}
				}
			}
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open(stream);
				if (this.has_field.has_field(0)) {
					this.serialize.write_integer(this.rank_type, 0);
				}
				if (this.has_field.has_field(1)) {
					// The rank_info list is written under tag 1, paired with the read_obj_list
					// call under the same tag in decode.
					this.serialize.write_obj<rank_info>(this.rank_data, 1);
				}
				return this.serialize.close();
			}
			private static int max_field_count = 2;
		}
	}
	/// <summary>
	/// Same wire layout as send_last_rank_data_start: a single integer rank_type under tag 0. Bytes
	/// from one decode identically as the other, so which message is meant cannot be told from the
	/// payload alone.
	/// </summary>
	public class send_last_rank_data_end {
		public send_last_rank_data_end() {}
		public class request : Sproto.SprotoTypeBase {
			private long _rank_type;
			public long rank_type {
				set {
					has_field.set_field(0, true);
					_rank_type = value;
				}
				get {
					return _rank_type;
				}
			}
			public bool HasRank_type {
				get {
					return has_field.has_field(0);
				}
			}
			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				this.decode();
			}
			protected override void decode() {
				int tag = -1;
				while (-1 != (tag = deserialize.read_tag())) {
					switch (tag) {
					case 0:
						this.rank_type = deserialize.read_integer();
						break;
					default:
						deserialize.read_unknow_data();
						break;
					}
				}
			}
			/// <summary>
			/// Emits at most tag 0.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open(stream);
				if (this.has_field.has_field(0)) {
					this.serialize.write_integer(this.rank_type, 0);
				}
				return this.serialize.close();
			}
			private static int max_field_count = 1;
		}
	}
	/// <summary>
	/// Shares its layout with send_last_rank_data_end; only the class used to decode tells the two
	/// apart.
	/// </summary>
	public class send_last_rank_data_start {
		public send_last_rank_data_start() {}
		public class request : Sproto.SprotoTypeBase {
			private long _rank_type;
			public long rank_type {
				set {
					has_field.set_field(0, true);
					_rank_type = value;
				}
				get {
					return _rank_type;
				}
			}
			public bool HasRank_type {
				get {
					return has_field.has_field(0);
				}
			}
			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				this.decode();
			}
			protected override void decode() {
				int tag = -1;
				while (-1 != (tag = deserialize.read_tag())) {
					switch (tag) {
					case 0:
						this.rank_type = deserialize.read_integer();
						break;
					default:
						deserialize.read_unknow_data();
						break;
					}
				}
			}
			/// <summary>
			/// Writes rank_type only if it was assigned.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open(stream);
				if (this.has_field.has_field(0)) {
					this.serialize.write_integer(this.rank_type, 0);
				}
				return this.serialize.close();
			}
			private static int max_field_count = 1;
		}
	}
	/// <summary>
	/// Carries nothing but a list of offer_reward_task_record under tag 0.
	/// </summary>
	public class send_offer_reward_task_record {
		public send_offer_reward_task_record() {}
		public class request : Sproto.SprotoTypeBase {
			private System.Collections.Generic.List<offer_reward_task_record> _data;
			public System.Collections.Generic.List<offer_reward_task_record> data {
				set {
					has_field.set_field(0, true);
					_data = value;
				}
				get {
					return _data;
				}
			}
			public bool HasData {
				get {
					return has_field.has_field(0);
				}
			}
			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				this.decode();
			}
			/// <summary>
			/// If tag 0 is absent, data stays null and HasData stays false.
			/// </summary>
			protected override void decode() {
				int tag = -1;
				while (-1 != (tag = deserialize.read_tag())) {
					switch (tag) {
					case 0:
						this.data = deserialize.read_obj_list<offer_reward_task_record>();
						break;
					default:
						deserialize.read_unknow_data();
						break;
					}
				}
			}
			/// <summary>
			/// Writes the list under tag 0 with write_obj&lt;offer_reward_task_record&gt;.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open(stream);
				if (this.has_field.has_field(0)) {
					this.serialize.write_obj<offer_reward_task_record>(this.data, 0);
				}
				return this.serialize.close();
			}
			private static int max_field_count = 1;
		}
	}
	/// <summary>
	/// Same first two fields as send_last_rank_data, plus an integer id under tag 2.
	/// </summary>
	public class send_rank_data {
		public send_rank_data() {}
		public class request : Sproto.SprotoTypeBase {
			private long _rank_type;
			private System.Collections.Generic.List<rank_info> _rank_data;
			private long _id;
			public long rank_type {
				set {
					has_field.set_field(0, true);
					_rank_type = value;
				}
				get {
					return _rank_type;
				}
			}
			public bool HasRank_type {
				get {
					return has_field.has_field(0);
				}
			}
			public System.Collections.Generic.List<rank_info> rank_data {
				set {
					has_field.set_field(1, true);
					_rank_data = value;
				}
				get {
					return _rank_data;
				}
			}
			public bool HasRank_data {
				get {
					return has_field.has_field(1);
				}
			}
			public long id {
				set {
					has_field.set_field(2, true);
					_id = value;
				}
				get {
					return _id;
				}
			}
			public bool HasId {
				get {
					return has_field.has_field(2);
				}
			}
			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				this.decode();
			}
			/// <summary>
			/// Reads tags 0 to 2. A sender that omits id leaves HasId false and id at 0.
			/// </summary>
			protected override void decode() {
				int tag = -1;
				while (-1 != (tag = deserialize.read_tag())) {
					switch (tag) {
					case 0:
						this.rank_type = deserialize.read_integer();
						break;
					case 1:
						this.rank_data = deserialize.read_obj_list<rank_info>();
						break;
					case 2:
						this.id = deserialize.read_integer();
						break;
					default:
						deserialize.read_unknow_data();
						break;
					}
				}
			}
			/// <summary>
			/// Present fields are written in tag order: rank_type, rank_data, id.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open(stream);
				if (this.has_field.has_field(0)) {
					this.serialize.write_integer(this.rank_type, 0);
				}
				if (this.has_field.has_field(1)) {
					this.serialize.write_obj<rank_info>(this.rank_data, 1);
				}
				if (this.has_field.has_field(2)) {
					this.serialize.write_integer(this.id, 2);
				}
				return this.serialize.close();
			}
			private static int max_field_count = 3;
		}
	}
	/// <summary>
	/// A standalone record with an id, a status and a list of reach_cond entries, under tags 0 to
	/// 2.
	/// </summary>
	public class task_info : Sproto.SprotoTypeBase {
		private long _id;
		private long _status;
		private System.Collections.Generic.List<reach_cond> _cond_list;
		public task_info() : base(max_field_count) {}
		public task_info(byte[] buffer) : base(max_field_count, buffer) {
			this.decode();
		}
		public long id {
			set {
				has_field.set_field(0, true);
				_id = value;
			}
			get {
				return _id;
			}
		}
		public bool HasId {
			get {
				return has_field.has_field(0);
			}
		}
		public long status {
			set {
				has_field.set_field(1, true);
				_status = value;
			}
			get {
				return _status;
			}
		}
		public bool HasStatus {
			get {
				return has_field.has_field(1);
			}
		}
		/// <summary>
		/// The setter keeps the caller's list reference; encode later writes whatever that list
		/// contains at that moment.
		/// </summary>
		public System.Collections.Generic.List<reach_cond> cond_list {
			set {
				has_field.set_field(2, true);
				_cond_list = value;
			}
			get {
				return _cond_list;
			}
		}
		public bool HasCond_list {
			get {
				return has_field.has_field(2);
			}
		}
		/// <summary>
		/// Follows the same tag loop as the other types; the condition list arrives through
		/// read_obj_list&lt;reach_cond&gt;.
		/// </summary>
		protected override void decode() {
			int tag = -1;
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
				case 0:
					this.id = deserialize.read_integer();
					break;
				case 1:
					this.status = deserialize.read_integer();
					break;
				case 2:
					this.cond_list = deserialize.read_obj_list<reach_cond>();
					break;
				default:
					deserialize.read_unknow_data();
					break;
				}
			}
		}
		/// <summary>
		/// Omitted fields are left out rather than written as 0 or empty.
		/// </summary>
		public override int encode(Sproto.SprotoStream stream) {
			this.serialize.open(stream);
			if (this.has_field.has_field(0)) {
				this.serialize.write_integer(this.id, 0);
			}
			if (this.has_field.has_field(1)) {
				this.serialize.write_integer(this.status, 1);
			}
			if (this.has_field.has_field(2)) {
				this.serialize.write_obj<reach_cond>(this.cond_list, 2);
			}
			return this.serialize.close();
		}
		/// <summary>
		/// Passed to the base constructor by both constructors; for this type it equals the three
		/// declared fields.
		/// </summary>
		private static int max_field_count = 3;
	}
}
