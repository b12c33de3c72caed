/*
 * Maps several message structures to C# classes that read and write them as Sproto-encoded data,
 * with modify_nickname and open_mail each pairing a request class and a response class. Every
 * class keeps one backing field per property plus a presence flag in the inherited has_field set,
 * indexed by slot. A property setter raises that flag, decode() fills properties from the buffer
 * passed to the byte[] constructor, and encode() writes back only flagged fields. The prop class
 * is nested by value inside modify_nickname.response and popularize_task through read_obj and
 * write_obj.
 */
namespace C2SSprotoType
{
	using System.Collections.Generic;
	using Sproto;
	
	/// <summary>
	/// Groups the request and response shapes of one exchange; the outer class holds no data of its
	/// own and is never encoded itself.
	/// </summary>
	public class modify_nickname
	{
		/// <summary>
		/// Client-side payload carrying an integer cost_type in slot 0 and a string new_nickname in
		/// slot 1.
		/// </summary>
		public class request : SprotoTypeBase
		{
			/// <summary>
			/// Number of presence slots handed to the base constructor; every set_field and
			/// has_field index in this class must stay below 2.
			/// </summary>
			private static int max_field_count = 2;
			/// <summary>
			/// Starts with every field absent, so encode() on a fresh instance writes no fields
			/// until a setter is called.
			/// </summary>
			public request() : base(max_field_count) 
			{
			}
			
			/// <summary>
			/// Decodes at once from the supplied bytes, so the object is fully populated when the
			/// constructor returns; the base constructor must receive the buffer first, since
			/// decode() reads through the inherited deserialize member.
			/// </summary>
			public request(byte[] buffer) : base(max_field_count, buffer) 
			{
				decode();
			}
			
			private long _cost_type;
			public long cost_type
			{
				get {
					return _cost_type;
				}
				// Marks slot 0 present before storing, so even assigning 0 counts as a value to
				// send, while a never-assigned cost_type reads back as 0 but is left out by
				// encode().
				set {
					has_field.set_field(0, true);
					_cost_type = value;
				}
			}
			/// <summary>
			/// The only way to tell an explicit 0 from an absent field, because the getter returns
			/// the C# default in both cases.
			/// </summary>
			public bool HasCost_type {
				get {
					return has_field.has_field(0);
				}
			}
			private string _new_nickname;
			public string new_nickname
			{
				get {
					return _new_nickname;
				}
				set {
					has_field.set_field(1, true);
					_new_nickname = value;
				}
			}
			public bool HasNew_nickname {
				get {
					return has_field.has_field(1);
				}
			}
			
			/// <summary>
			/// Reads tags until read_tag() returns -1 and dispatches each to the matching property
			/// setter, which also raises that slot's presence flag. A buffer holding only tag 1
			/// leaves HasCost_type false and cost_type at 0.
			/// </summary>
			protected override void decode() {
				int tag = -1;
				while (-1 != (tag = deserialize.read_tag())) {
					switch (tag) {
					case 0:
						this.cost_type = deserialize.read_integer();
						break;
					case 1:
						this.new_nickname = deserialize.read_string();
						break;
					// Tags this class does not know are consumed by read_unknow_data() so the loop
					// can move on to the next tag instead of stopping.
					default:
						deserialize.read_unknow_data();
						break;
					}
				}
			}
			
			/// <summary>
			/// Opens the serializer on the stream, writes each present field under its tag in
			/// ascending order, and returns the int from serialize.close(); open must come before
			/// any write and close after the last one.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream)
			{
				this.serialize.open (stream);
				if (has_field.has_field(0)) {
					this.serialize.write_integer(this.cost_type, 0);
				}
				if (has_field.has_field(1)) {
					this.serialize.write_string(this.new_nickname, 1);
				}
				return this.serialize.close();
			}
			
		}
		
		/// <summary>
		/// Server-side reply with seven optional slots, 0 through 6, mixing integers, strings and
		/// one nested prop.
		/// </summary>
		public class response : SprotoTypeBase
		{
			/// <summary>
			/// Seven slots, so indexes 0 to 6 used by the setters below are all in range.
			/// </summary>
			private static int max_field_count = 7;
			public response() : base(max_field_count) 
			{
			}
			
			public response(byte[] buffer) : base(max_field_count, buffer) 
			{
				decode();
			}
			
			private long _error_code;
			public long error_code
			{
				get {
					return _error_code;
				}
				set {
					has_field.set_field(0, true);
					_error_code = value;
				}
			}
			public bool HasError_code {
				get {
					return has_field.has_field(0);
				}
			}
			private string _error_msg;
			public string error_msg
			{
				get {
					return _error_msg;
				}
				set {
					has_field.set_field(1, true);
					_error_msg = value;
				}
			}
			public bool HasError_msg {
				get {
					return has_field.has_field(1);
				}
			}
			private long _total_tickets;
			public long total_tickets
			{
				get {
					return _total_tickets;
				}
				set {
					has_field.set_field(2, true);
					_total_tickets = value;
				}
			}
			public bool HasTotal_tickets {
				get {
					return has_field.has_field(2);
				}
			}
			private long _cost_tickets;
			public long cost_tickets
			{
				get {
					return _cost_tickets;
				}
				set {
					has_field.set_field(3, true);
					_cost_tickets = value;
				}
			}
			public bool HasCost_tickets {
				get {
					return has_field.has_field(3);
				}
			}
			/// <summary>
			/// Holds a nested prop object; setting it to a new prop marks slot 4 but does not copy
			/// or check the prop's own fields.
			/// </summary>
			private prop _cost_prop;
			public prop cost_prop
			{
				get {
					return _cost_prop;
				}
				set {
					has_field.set_field(4, true);
					_cost_prop = value;
				}
			}
			public bool HasCost_prop {
				get {
					return has_field.has_field(4);
				}
			}
			private string _new_nickname;
			public string new_nickname
			{
				get {
					return _new_nickname;
				}
				set {
					has_field.set_field(5, true);
					_new_nickname = value;
				}
			}
			public bool HasNew_nickname {
				get {
					return has_field.has_field(5);
				}
			}
			private long _count;
			public long count
			{
				get {
					return _count;
				}
				set {
					has_field.set_field(6, true);
					_count = value;
				}
			}
			public bool HasCount {
				get {
					return has_field.has_field(6);
				}
			}
			
			/// <summary>
			/// Same tag-driven loop as the request, extended to seven tags; each case must call the
			/// property setter rather than the backing field, or the decoded value would be dropped
			/// by a later encode().
			/// </summary>
			protected override void decode() {
				int tag = -1;
				while (-1 != (tag = deserialize.read_tag())) {
					switch (tag) {
					case 0:
						this.error_code = deserialize.read_integer();
						break;
					case 1:
						this.error_msg = deserialize.read_string();
						break;
					case 2:
						this.total_tickets = deserialize.read_integer();
						break;
					case 3:
						this.cost_tickets = deserialize.read_integer();
						break;
					case 4:
						// Decodes the embedded structure as a full prop, so the nested prop's own
						// presence flags reflect only the tags present inside it.
						this.cost_prop = deserialize.read_obj<C2SSprotoType.prop>();
						break;
					case 5:
						this.new_nickname = deserialize.read_string();
						break;
					case 6:
						this.count = deserialize.read_integer();
						break;
					default:
						deserialize.read_unknow_data();
						break;
					}
				}
			}
			
			/// <summary>
			/// Writes present fields in tag order 0 to 6; an instance built from a buffer
			/// re-encodes only the tags that buffer contained.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream)
			{
				this.serialize.open (stream);
				if (has_field.has_field(0)) {
					this.serialize.write_integer(this.error_code, 0);
				}
				if (has_field.has_field(1)) {
					this.serialize.write_string(this.error_msg, 1);
				}
				if (has_field.has_field(2)) {
					this.serialize.write_integer(this.total_tickets, 2);
				}
				if (has_field.has_field(3)) {
					this.serialize.write_integer(this.cost_tickets, 3);
				}
				if (has_field.has_field(4)) {
					// Serializes the nested prop through its own encode rules, so only its flagged
					// fields appear inside tag 4.
					this.serialize.write_obj(this.cost_prop, 4);
				}
				if (has_field.has_field(5)) {
					this.serialize.write_string(this.new_nickname, 5);
				}
				if (has_field.has_field(6)) {
					this.serialize.write_integer(this.count, 6);
				}
				return this.serialize.close();
			}
			
		}
		
	}
	
	/// <summary>
	/// Two-integer record, money_border_id in tag 0 and end_time in tag 1, each tracked by the
	/// matching presence slot.
	/// </summary>
	public class money_border : SprotoTypeBase
	{
		private static int max_field_count = 2;
		public money_border() : base(max_field_count) 
		{
		}
		
		public money_border(byte[] buffer) : base(max_field_count, buffer) 
		{
			decode();
		}
		
		private long _money_border_id;
		public long money_border_id
		{
			get {
				return _money_border_id;
			}
			set {
				has_field.set_field(0, true);
				_money_border_id = value;
			}
		}
		public bool HasMoney_border_id {
			get {
				return has_field.has_field(0);
			}
		}
		private long _end_time;
		public long end_time
		{
			get {
				return _end_time;
			}
			set {
				has_field.set_field(1, true);
				_end_time = value;
			}
		}
		public bool HasEnd_time {
			get {
				return has_field.has_field(1);
			}
		}
		
		/// <summary>
		/// Any other tag is skipped, so a buffer carrying extra tags still yields the two known
		/// fields.
		/// </summary>
		protected override void decode() {
			int tag = -1;
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
				case 0:
					this.money_border_id = deserialize.read_integer();
					break;
				case 1:
					this.end_time = deserialize.read_integer();
					break;
				default:
					deserialize.read_unknow_data();
					break;
				}
			}
		}
		
		/// <summary>
		/// Emits only the fields whose setters were used or that came from a decoded buffer.
		/// </summary>
		public override int encode(Sproto.SprotoStream stream)
		{
			this.serialize.open (stream);
			if (has_field.has_field(0)) {
				this.serialize.write_integer(this.money_border_id, 0);
			}
			if (has_field.has_field(1)) {
				this.serialize.write_integer(this.end_time, 1);
			}
			return this.serialize.close();
		}
		
	}
	
	/// <summary>
	/// Three-integer record where the tag number and the presence slot number coincide for each
	/// field, 0 to 2.
	/// </summary>
	public class new_task_info : SprotoTypeBase
	{
		private static int max_field_count = 3;
		public new_task_info() : base(max_field_count) 
		{
		}
		
		public new_task_info(byte[] buffer) : base(max_field_count, buffer) 
		{
			decode();
		}
		
		private long _task_id;
		public long task_id
		{
			get {
				return _task_id;
			}
			set {
				has_field.set_field(0, true);
				_task_id = value;
			}
		}
		public bool HasTask_id {
			get {
				return has_field.has_field(0);
			}
		}
		private long _completed_num;
		public long completed_num
		{
			get {
				return _completed_num;
			}
			set {
				has_field.set_field(1, true);
				_completed_num = value;
			}
		}
		public bool HasCompleted_num {
			get {
				return has_field.has_field(1);
			}
		}
		private long _status;
		public long status
		{
			get {
				return _status;
			}
			set {
				has_field.set_field(2, true);
				_status = value;
			}
		}
		public bool HasStatus {
			get {
				return has_field.has_field(2);
			}
		}
		
		/// <summary>
		/// Decoding tag 2 sets status and raises slot 2; tags 0 and 1 follow the same pattern for
		/// task_id and completed_num.
		/// </summary>
		protected override void decode() {
			int tag = -1;
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
				case 0:
					this.task_id = deserialize.read_integer();
					break;
				case 1:
					this.completed_num = deserialize.read_integer();
					break;
				case 2:
					this.status = deserialize.read_integer();
					break;
				default:
					deserialize.read_unknow_data();
					break;
				}
			}
		}
		
		public override int encode(Sproto.SprotoStream stream)
		{
			this.serialize.open (stream);
			if (has_field.has_field(0)) {
				this.serialize.write_integer(this.task_id, 0);
			}
			if (has_field.has_field(1)) {
				this.serialize.write_integer(this.completed_num, 1);
			}
			if (has_field.has_field(2)) {
				this.serialize.write_integer(this.status, 2);
			}
			return this.serialize.close();
		}
		
	}
	
	/// <summary>
	/// Two-integer record, id in tag 0 and count in tag 1.
	/// </summary>
	public class newbie_guide_step : SprotoTypeBase
	{
		private static int max_field_count = 2;
		public newbie_guide_step() : base(max_field_count) 
		{
		}
		
		public newbie_guide_step(byte[] buffer) : base(max_field_count, buffer) 
		{
			decode();
		}
		
		private long _id;
		public long id
		{
			get {
				return _id;
			}
			set {
				has_field.set_field(0, true);
				_id = value;
			}
		}
		public bool HasId {
			get {
				return has_field.has_field(0);
			}
		}
		private long _count;
		public long count
		{
			get {
				return _count;
			}
			set {
				has_field.set_field(1, true);
				_count = value;
			}
		}
		public bool HasCount {
			get {
				return has_field.has_field(1);
			}
		}
		
		protected override void decode() {
			int tag = -1;
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
				case 0:
					this.id = deserialize.read_integer();
					break;
				case 1:
					this.count = deserialize.read_integer();
					break;
				default:
					deserialize.read_unknow_data();
					break;
				}
			}
		}
		
		/// <summary>
		/// With neither setter called, only the open and close calls run and no field is written.
		/// </summary>
		public override int encode(Sproto.SprotoStream stream)
		{
			this.serialize.open (stream);
			if (has_field.has_field(0)) {
				this.serialize.write_integer(this.id, 0);
			}
			if (has_field.has_field(1)) {
				this.serialize.write_integer(this.count, 1);
			}
			return this.serialize.close();
		}
		
	}
	
	/// <summary>
	/// Three-integer record, id, progress and status under tags 0, 1 and 2.
	/// </summary>
	public class offer_reward_task : SprotoTypeBase
	{
		private static int max_field_count = 3;
		public offer_reward_task() : base(max_field_count) 
		{
		}
		
		public offer_reward_task(byte[] buffer) : base(max_field_count, buffer) 
		{
			decode();
		}
		
		private long _id;
		public long id
		{
			get {
				return _id;
			}
			set {
				has_field.set_field(0, true);
				_id = value;
			}
		}
		public bool HasId {
			get {
				return has_field.has_field(0);
			}
		}
		private long _progress;
		public long progress
		{
			get {
				return _progress;
			}
			set {
				has_field.set_field(1, true);
				_progress = value;
			}
		}
		public bool HasProgress {
			get {
				return has_field.has_field(1);
			}
		}
		private long _status;
		public long status
		{
			get {
				return _status;
			}
			set {
				has_field.set_field(2, true);
				_status = value;
			}
		}
		public bool HasStatus {
			get {
				return has_field.has_field(2);
			}
		}
		
		protected override void decode() {
			int tag = -1;
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
				case 0:
					this.id = deserialize.read_integer();
					break;
				case 1:
					this.progress = deserialize.read_integer();
					break;
				case 2:
					this.status = deserialize.read_integer();
					break;
				default:
					deserialize.read_unknow_data();
					break;
				}
			}
		}
		
		/// <summary>
		/// Fields are written in tag order; a missing progress simply leaves tag 1 out rather than
		/// writing 0.
		/// </summary>
		public override int encode(Sproto.SprotoStream stream)
		{
			this.serialize.open (stream);
			if (has_field.has_field(0)) {
				this.serialize.write_integer(this.id, 0);
			}
			if (has_field.has_field(1)) {
				this.serialize.write_integer(this.progress, 1);
			}
			if (has_field.has_field(2)) {
				this.serialize.write_integer(this.status, 2);
			}
			return this.serialize.close();
		}
		
	}
	
	/// <summary>
	/// Groups the request and response shapes for one exchange keyed by a string guid.
	/// </summary>
	public class open_mail
	{
		/// <summary>
		/// Single-field payload: guid is slot 0 and wire tag 0.
		/// </summary>
		public class request : SprotoTypeBase
		{
			/// <summary>
			/// One presence slot, so only index 0 is valid for this class.
			/// </summary>
			private static int max_field_count = 1;
			public request() : base(max_field_count) 
			{
			}
			
			public request(byte[] buffer) : base(max_field_count, buffer) 
			{
				decode();
			}
			
			private string _guid;
			public string guid
			{
				get {
					return _guid;
				}
				set {
					has_field.set_field(0, true);
					_guid = value;
				}
			}
			public bool HasGuid {
				get {
					return has_field.has_field(0);
				}
			}
			
			protected override void decode() {
				int tag = -1;
				while (-1 != (tag = deserialize.read_tag())) {
					switch (tag) {
					case 0:
						this.guid = deserialize.read_string();
						break;
					default:
						deserialize.read_unknow_data();
						break;
					}
				}
			}
			
			/// <summary>
			/// Writes tag 0 only when guid was assigned; an unassigned request encodes to an empty
			/// field set.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream)
			{
				this.serialize.open (stream);
				if (has_field.has_field(0)) {
					this.serialize.write_string(this.guid, 0);
				}
				return this.serialize.close();
			}
			
		}
		
		/// <summary>
		/// Reply with an integer error_code, a string error_msg and a string guid in slots 0, 1 and
		/// 2.
		/// </summary>
		public class response : SprotoTypeBase
		{
			private static int max_field_count = 3;
			public response() : base(max_field_count) 
			{
			}
			
			public response(byte[] buffer) : base(max_field_count, buffer) 
			{
				decode();
			}
			
			private long _error_code;
			public long error_code
			{
				get {
					return _error_code;
				}
				set {
					has_field.set_field(0, true);
					_error_code = value;
				}
			}
			public bool HasError_code {
				get {
					return has_field.has_field(0);
				}
			}
			private string _error_msg;
			public string error_msg
			{
				get {
					return _error_msg;
				}
				set {
					has_field.set_field(1, true);
					_error_msg = value;
				}
			}
			public bool HasError_msg {
				get {
					return has_field.has_field(1);
				}
			}
			private string _guid;
			public string guid
			{
				get {
					return _guid;
				}
				set {
					has_field.set_field(2, true);
					_guid = value;
				}
			}
			public bool HasGuid {
				get {
					return has_field.has_field(2);
				}
			}
			
			/// <summary>
			/// String tags 1 and 2 go through read_string() and the integer tag 0 through
			/// read_integer(); a mismatch between the case and the reader type would misread the
			/// buffer.
			/// </summary>
			protected override void decode() {
				int tag = -1;
				while (-1 != (tag = deserialize.read_tag())) {
					switch (tag) {
					case 0:
						this.error_code = deserialize.read_integer();
						break;
					case 1:
						this.error_msg = deserialize.read_string();
						break;
					case 2:
						this.guid = deserialize.read_string();
						break;
					default:
						deserialize.read_unknow_data();
						break;
					}
				}
			}
			
			public override int encode(Sproto.SprotoStream stream)
			{
				this.serialize.open (stream);
				if (has_field.has_field(0)) {
					this.serialize.write_integer(this.error_code, 0);
				}
				if (has_field.has_field(1)) {
					this.serialize.write_string(this.error_msg, 1);
				}
				if (has_field.has_field(2)) {
					this.serialize.write_string(this.guid, 2);
				}
				return this.serialize.close();
			}
			
		}
		
	}
	
	/// <summary>
	/// Two-integer record with type in tag 0 and session in tag 1.
	/// </summary>
	public class package : SprotoTypeBase
	{
		private static int max_field_count = 2;
		public package() : base(max_field_count) 
		{
		}
		
		public package(byte[] buffer) : base(max_field_count, buffer) 
		{
			decode();
		}
		
		private long _type;
		public long type
		{
			get {
				return _type;
			}
			set {
				has_field.set_field(0, true);
				_type = value;
			}
		}
		public bool HasType {
			get {
				return has_field.has_field(0);
			}
		}
		private long _session;
		public long session
		{
			get {
				return _session;
			}
			set {
				has_field.set_field(1, true);
				_session = value;
			}
		}
		public bool HasSession {
			get {
				return has_field.has_field(1);
			}
		}
		
		/// <summary>
		/// Missing tags leave the matching Has property false, so callers must check HasSession
		/// before trusting a 0 session.
		/// </summary>
		protected override void decode() {
			int tag = -1;
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
				case 0:
					this.type = deserialize.read_integer();
					break;
				case 1:
					this.session = deserialize.read_integer();
					break;
				default:
					deserialize.read_unknow_data();
					break;
				}
			}
		}
		
		public override int encode(Sproto.SprotoStream stream)
		{
			this.serialize.open (stream);
			if (has_field.has_field(0)) {
				this.serialize.write_integer(this.type, 0);
			}
			if (has_field.has_field(1)) {
				this.serialize.write_integer(this.session, 1);
			}
			return this.serialize.close();
		}
		
	}
	
	/// <summary>
	/// Record mixing an integer account_id, two strings and an integer list in slots 0 to 3.
	/// </summary>
	public class popularize_item : SprotoTypeBase
	{
		private static int max_field_count = 4;
		public popularize_item() : base(max_field_count) 
		{
		}
		
		public popularize_item(byte[] buffer) : base(max_field_count, buffer) 
		{
			decode();
		}
		
		private long _account_id;
		public long account_id
		{
			get {
				return _account_id;
			}
			set {
				has_field.set_field(0, true);
				_account_id = value;
			}
		}
		public bool HasAccount_id {
			get {
				return has_field.has_field(0);
			}
		}
		private string _name;
		public string name
		{
			get {
				return _name;
			}
			set {
				has_field.set_field(1, true);
				_name = value;
			}
		}
		public bool HasName {
			get {
				return has_field.has_field(1);
			}
		}
		private string _icon;
		public string icon
		{
			get {
				return _icon;
			}
			set {
				has_field.set_field(2, true);
				_icon = value;
			}
		}
		public bool HasIcon {
			get {
				return has_field.has_field(2);
			}
		}
		/// <summary>
		/// Stores the list reference as given; the setter marks slot 3 even for an empty list, so
		/// an empty list still encodes tag 3.
		/// </summary>
		private List<long> _task_state;
		public List<long> task_state
		{
			get {
				return _task_state;
			}
			set {
				has_field.set_field(3, true);
				_task_state = value;
			}
		}
		public bool HasTask_state {
			get {
				return has_field.has_field(3);
			}
		}
		
		protected override void decode() {
			int tag = -1;
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
				case 0:
					this.account_id = deserialize.read_integer();
					break;
				case 1:
					this.name = deserialize.read_string();
					break;
				case 2:
					this.icon = deserialize.read_string();
					break;
				case 3:
					// Reads the whole integer array for tag 3 in one call and replaces any earlier
					// list.
					this.task_state = deserialize.read_integer_list();
					break;
				default:
					deserialize.read_unknow_data();
					break;
				}
			}
		}
		
		public override int encode(Sproto.SprotoStream stream)
		{
			this.serialize.open (stream);
			if (has_field.has_field(0)) {
				this.serialize.write_integer(this.account_id, 0);
			}
			if (has_field.has_field(1)) {
				this.serialize.write_string(this.name, 1);
			}
			if (has_field.has_field(2)) {
				this.serialize.write_string(this.icon, 2);
			}
			if (has_field.has_field(3)) {
				// Uses the write_integer overload that takes List<long>, writing the entire list
				// under tag 3.
				this.serialize.write_integer(this.task_state, 3);
			}
			return this.serialize.close();
		}
		
	}
	
	/// <summary>
	/// Two-field record whose presence slots and wire tags are offset by one: slot 0 holds name,
	/// which travels as tag 1, and slot 1 holds award, which travels as tag 2.
	/// </summary>
	public class popularize_task : SprotoTypeBase
	{
		/// <summary>
		/// Three slots are reserved although only indexes 0 and 1 are ever set or tested in this
		/// class.
		/// </summary>
		private static int max_field_count = 3;
		public popularize_task() : base(max_field_count) 
		{
		}
		
		public popularize_task(byte[] buffer) : base(max_field_count, buffer) 
		{
			decode();
		}
		
		private string _name;
		public string name
		{
			get {
				return _name;
			}
			set {
				has_field.set_field(0, true);
				_name = value;
			}
		}
		public bool HasName {
			get {
				return has_field.has_field(0);
			}
		}
		private prop _award;
		public prop award
		{
			get {
				return _award;
			}
			set {
				has_field.set_field(1, true);
				_award = value;
			}
		}
		public bool HasAward {
			get {
				return has_field.has_field(1);
			}
		}
		
		/// <summary>
		/// Tag 1 fills name and tag 2 fills award; tag 0 has no case here and falls to
		/// read_unknow_data(), so a buffer containing only tag 0 leaves both Has properties false.
		/// </summary>
		protected override void decode() {
			int tag = -1;
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
				case 1:
					this.name = deserialize.read_string();
					break;
				case 2:
					this.award = deserialize.read_obj<C2SSprotoType.prop>();
					break;
				default:
					deserialize.read_unknow_data();
					break;
				}
			}
		}
		
		/// <summary>
		/// Maps slots back to tags: HasName (slot 0) controls writing tag 1 and HasAward (slot 1)
		/// controls writing tag 2, the same numbering decode() expects.
		/// </summary>
		public override int encode(Sproto.SprotoStream stream)
		{
			this.serialize.open (stream);
			if (has_field.has_field(0)) {
				this.serialize.write_string(this.name, 1);
			}
			if (has_field.has_field(1)) {
				this.serialize.write_obj(this.award, 2);
			}
			return this.serialize.close();
		}
		
	}
	
	/// <summary>
	/// Three-integer record, id, quantity and expire_t in tags 0 to 2, used both on its own and as
	/// a nested value inside other messages.
	/// </summary>
	public class prop : SprotoTypeBase
	{
		private static int max_field_count = 3;
		public prop() : base(max_field_count) 
		{
		}
		
		public prop(byte[] buffer) : base(max_field_count, buffer) 
		{
			decode();
		}
		
		private long _id;
		public long id
		{
			get {
				return _id;
			}
			set {
				has_field.set_field(0, true);
				_id = value;
			}
		}
		public bool HasId {
			get {
				return has_field.has_field(0);
			}
		}
		private long _quantity;
		public long quantity
		{
			get {
				return _quantity;
			}
			set {
				has_field.set_field(1, true);
				_quantity = value;
			}
		}
		public bool HasQuantity {
			get {
				return has_field.has_field(1);
			}
		}
		/// <summary>
		/// Integer in slot and tag 2; like the others it reads 0 when absent, so HasExpire_t must
		/// be checked to tell no value from 0.
		/// </summary>
		private long _expire_t;
		public long expire_t
		{
			get {
				return _expire_t;
			}
			set {
				has_field.set_field(2, true);
				_expire_t = value;
			}
		}
		public bool HasExpire_t {
			get {
				return has_field.has_field(2);
			}
		}
		
		/// <summary>
		/// Called by the buffer constructor and through read_obj when prop is embedded, so it must
		/// consume exactly the prop's own tags and stop at -1.
		/// </summary>
		protected override void decode() {
			int tag = -1;
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
				case 0:
					this.id = deserialize.read_integer();
					break;
				case 1:
					this.quantity = deserialize.read_integer();
					break;
				case 2:
					this.expire_t = deserialize.read_integer();
					break;
				default:
					deserialize.read_unknow_data();
					break;
				}
			}
		}
		
		public override int encode(Sproto.SprotoStream stream)
		{
			this.serialize.open (stream);
			if (has_field.has_field(0)) {
				this.serialize.write_integer(this.id, 0);
			}
			if (has_field.has_field(1)) {
				this.serialize.write_integer(this.quantity, 1);
			}
			if (has_field.has_field(2)) {
				this.serialize.write_integer(this.expire_t, 2);
			}
			return this.serialize.close();
		}
		
	}
	
	/// <summary>
	/// Two-integer record holding id in tag 0 and num in tag 1.
	/// </summary>
	public class reach_cond : SprotoTypeBase
	{
		private static int max_field_count = 2;
		public reach_cond() : base(max_field_count) 
		{
		}
		
		public reach_cond(byte[] buffer) : base(max_field_count, buffer) 
		{
			decode();
		}
		
		private long _id;
		public long id
		{
			get {
				return _id;
			}
			set {
				has_field.set_field(0, true);
				_id = value;
			}
		}
		public bool HasId {
			get {
				return has_field.has_field(0);
			}
		}
		private long _num;
		public long num
		{
			get {
				return _num;
			}
			set {
				has_field.set_field(1, true);
				_num = value;
			}
		}
		public bool HasNum {
			get {
				return has_field.has_field(1);
			}
		}
		
		/// <summary>
		/// Unknown tags are skipped, and each known tag raises its presence slot through the
		/// setter.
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
		/// Writes id, then num, each only when flagged, and returns the value from
		/// serialize.close().
		/// </summary>
		public override int encode(Sproto.SprotoStream stream)
		{
			this.serialize.open (stream);
			if (has_field.has_field(0)) {
				this.serialize.write_integer(this.id, 0);
			}
			if (has_field.has_field(1)) {
				this.serialize.write_integer(this.num, 1);
			}
			return this.serialize.close();
		}
		
	}
	
}
