/*
 * Defines Sproto message classes. Each message holder class exposes a nested request type, and the
 * shared prop record stands alone; both derive from Sproto.SprotoTypeBase. Every field has a
 * private backing value and a presence bit in base.has_field. A property setter flips that bit,
 * and encode writes only flagged fields, tagging each with its bit index. The byte[] constructor
 * hands the buffer to the base and then runs decode, which reads tags until -1 and routes each one
 * through the same setters, so decoded fields are flagged too. max_field_count sizes each class's
 * bitmap to its tag count.
 */
namespace S2CSprotoType {
	#region popup_msg
	#region request
	/// <summary>
	/// popup_msg carries only an empty constructor and the nested request type, so code reaches the
	/// message payload as popup_msg.request; the other holder classes below follow the same shape.
	/// </summary>
	public class popup_msg {
		public popup_msg() {}
		/// <summary>
		/// Carries one string under tag 0; max_field_count of 1 sizes the presence bitmap for
		/// exactly that tag.
		/// </summary>
		public class request : Sproto.SprotoTypeBase {
			private string _content;
			public string content {
				get {
					return _content;
				}
				// The presence bit is set before the value is stored and regardless of what the
				// value is, so any assignment makes encode emit tag 0.
				set {
					base.has_field.set_field (0, true);
					_content = value;
				}
			}
			/// <summary>
			/// Reports the presence bit, not whether content holds a value; a request built with
			/// the parameterless constructor answers false until the setter runs or decode meets
			/// tag 0.
			/// </summary>
			public bool HasContent {
				get {
					return base.has_field.has_field (0);
				}
			}

			/// <summary>
			/// Builds an empty message for sending: no bits are set, so encode on a fresh instance
			/// writes no fields until properties are assigned.
			/// </summary>
			public request() : base(max_field_count) {}
			/// <summary>
			/// The base receives the bytes first and decode runs afterwards, so the object is
			/// already populated when construction returns; decode reads through deserialize, which
			/// it expects the base to have prepared from this buffer.
			/// </summary>
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode ();
			}

			/// <summary>
			/// read_tag yields the next tag, or -1 when the input is exhausted. Tag 0 goes through
			/// the content setter, which also sets the presence bit. Any other tag is consumed by
			/// read_unknow_data, so the reader stays aligned past fields this class has no property
			/// for. If a tag appears twice, the later value overwrites the earlier one.
			/// </summary>
			protected override void decode() {
				int tagnumber = -1;
				while (-1 != (tagnumber = deserialize.read_tag ())) {
					switch (tagnumber) {
					case 0:
						this.content = this.deserialize.read_string ();
						break;
					default:
						this.deserialize.read_unknow_data ();
						break;
					}
				}
			}

			/// <summary>
			/// Opens the serializer on the caller's stream, writes each flagged field with its tag,
			/// and returns whatever close returns. The tag argument here must match the case label
			/// in decode and the set_field index; otherwise a round trip would put the value into a
			/// different property.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open (stream);
				if (base.has_field.has_field (0)) {
					this.serialize.write_string (this.content, 0);
				}
				return this.serialize.close ();
			}
			/// <summary>
			/// Static field initializers run before any instance constructor, so
			/// base(max_field_count) receives 1 rather than the default 0.
			/// </summary>
			private static int max_field_count = 1;
		}
		#endregion
	}
	#endregion
	#region prop
	/// <summary>
	/// prop is a plain record rather than a request. purchase_notify.items,
	/// push_investment_result.award and push_prop_change.items reuse it as their list element. Its
	/// four integer fields occupy tags 0 to 3.
	/// </summary>
	public class prop : Sproto.SprotoTypeBase {
		private long _id;
		public long id {
			get {
				return _id;
			}
			// As in every setter in this namespace, the bit is marked whatever the value;
			// assigning 0 still counts as present and gets encoded, so presence rather than value
			// decides what is sent.
			set {
				base.has_field.set_field (0, true);
				_id = value;
			}
		}
		/// <summary>
		/// HasId is the only way to tell a sent 0 from an absent id, because both leave the id
		/// getter returning 0.
		/// </summary>
		public bool HasId {
			get {
				return base.has_field.has_field (0);
			}
		}
		private long _quantity;
		public long quantity {
			get {
				return _quantity;
			}
			set {
				base.has_field.set_field (1, true);
				_quantity = value;
			}
		}
		public bool HasQuantity {
			get {
				return base.has_field.has_field (1);
			}
		}
		private long _expire_t;
		public long expire_t {
			get {
				return _expire_t;
			}
			set {
				base.has_field.set_field (2, true);
				_expire_t = value;
			}
		}
		public bool HasExpire_t {
			get {
				return base.has_field.has_field (2);
			}
		}
		private long _add_time;
		public long add_time {
			get {
				return _add_time;
			}
			set {
				base.has_field.set_field (3, true);
				_add_time = value;
			}
		}
		public bool HasAdd_time {
			get {
				return base.has_field.has_field (3);
			}
		}

		public prop() : base(max_field_count) {}
		/// <summary>
		/// Decodes eagerly from the buffer, as the request classes do, so every Has* property
		/// reflects which tags the buffer actually contained.
		/// </summary>
		public prop(byte[] buffer) : base(max_field_count, buffer) {
			decode ();
		}

		/// <summary>
		/// All four tags are read as integers. For example, a buffer holding only tags 0 and 3
		/// leaves HasId and HasAdd_time true and HasQuantity and HasExpire_t false, with quantity
		/// and expire_t still at 0.
		/// </summary>
		protected override void decode() {
			int tagnumber = -1;
			while (-1 != (tagnumber = deserialize.read_tag ())) {
				switch (tagnumber) {
				case 0:
					this.id = this.deserialize.read_integer ();
					break;
				case 1:
					this.quantity = this.deserialize.read_integer ();
					break;
				case 2:
					this.expire_t = this.deserialize.read_integer ();
					break;
				case 3:
					this.add_time = this.deserialize.read_integer ();
					break;
				default:
					this.deserialize.read_unknow_data ();
					break;
				}
			}
		}

		/// <summary>
		/// Fields are written in ascending tag order and only when flagged; with only id and
		/// quantity assigned, just tags 0 and 1 reach the stream.
		/// </summary>
		public override int encode(Sproto.SprotoStream stream) {
			this.serialize.open (stream);
			if (base.has_field.has_field (0)) {
				this.serialize.write_integer (this.id, 0);
			}
			if (base.has_field.has_field (1)) {
				this.serialize.write_integer (this.quantity, 1);
			}
			if (base.has_field.has_field (2)) {
				this.serialize.write_integer (this.expire_t, 2);
			}
			if (base.has_field.has_field (3)) {
				this.serialize.write_integer (this.add_time, 3);
			}
			return this.serialize.close ();
		}
		/// <summary>
		/// Four tags, 0 through 3, so the bitmap needs four slots; adding a field means raising
		/// this to the new highest tag plus one.
		/// </summary>
		private static int max_field_count = 4;
	}
	#endregion
	#region purchase_notify
	#region request
	public class purchase_notify {
		public purchase_notify() {}
		/// <summary>
		/// Mixes integers, a prop list and a string. total_gold travels as a string while
		/// total_diamond is an integer. Which read_ and write_ call a tag uses fixes its wire form,
		/// so changing a property's C# type means changing both calls together.
		/// </summary>
		public class request : Sproto.SprotoTypeBase {
			private long _error_code;
			public long error_code {
				get {
					return _error_code;
				}
				set {
					base.has_field.set_field (0, true);
					_error_code = value;
				}
			}
			public bool HasError_code {
				get {
					return base.has_field.has_field (0);
				}
			}
			private System.Collections.Generic.List<prop> _items;
			public System.Collections.Generic.List<prop> items {
				get {
					return _items;
				}
				// The setter stores the list reference without copying it. Items added to or
				// removed from that list after assignment are still seen by a later encode.
				set {
					base.has_field.set_field (1, true);
					_items = value;
				}
			}
			/// <summary>
			/// True once items has been assigned or tag 1 was decoded, even if the list assigned
			/// holds no elements.
			/// </summary>
			public bool HasItems {
				get {
					return base.has_field.has_field (1);
				}
			}
			/// <summary>
			/// total_gold is text, unlike the integer totals elsewhere in this request; it is read
			/// with read_string and written with write_string under tag 2.
			/// </summary>
			private string _total_gold;
			public string total_gold {
				get {
					return _total_gold;
				}
				set {
					base.has_field.set_field (2, true);
					_total_gold = value;
				}
			}
			public bool HasTotal_gold {
				get {
					return base.has_field.has_field (2);
				}
			}
			private long _total_diamond;
			public long total_diamond {
				get {
					return _total_diamond;
				}
				set {
					base.has_field.set_field (3, true);
					_total_diamond = value;
				}
			}
			public bool HasTotal_diamond {
				get {
					return base.has_field.has_field (3);
				}
			}
			private long _mall_id;
			public long mall_id {
				get {
					return _mall_id;
				}
				set {
					base.has_field.set_field (4, true);
					_mall_id = value;
				}
			}
			public bool HasMall_id {
				get {
					return base.has_field.has_field (4);
				}
			}
			private long _reward_type;
			public long reward_type {
				get {
					return _reward_type;
				}
				set {
					base.has_field.set_field (5, true);
					_reward_type = value;
				}
			}
			public bool HasReward_type {
				get {
					return base.has_field.has_field (5);
				}
			}
			private long _current_tickets;
			public long current_tickets {
				get {
					return _current_tickets;
				}
				set {
					base.has_field.set_field (6, true);
					_current_tickets = value;
				}
			}
			public bool HasCurrent_tickets {
				get {
					return base.has_field.has_field (6);
				}
			}

			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode ();
			}

			/// <summary>
			/// Tag 1 is decoded through read_obj_list&lt;prop&gt;, which yields the prop elements
			/// as a list. Tag 2 uses read_string, and every other known tag uses read_integer.
			/// Unknown tags are skipped, so a buffer with, say, tags 0, 1 and 9 fills error_code
			/// and items and drops tag 9.
			/// </summary>
			protected override void decode() {
				int tagnumber = -1;
				while (-1 != (tagnumber = deserialize.read_tag ())) {
					switch (tagnumber) {
					case 0:
						this.error_code = this.deserialize.read_integer ();
						break;
					case 1:
						this.items = this.deserialize.read_obj_list<prop> ();
						break;
					case 2:
						this.total_gold = this.deserialize.read_string ();
						break;
					case 3:
						this.total_diamond = this.deserialize.read_integer ();
						break;
					case 4:
						this.mall_id = this.deserialize.read_integer ();
						break;
					case 5:
						this.reward_type = this.deserialize.read_integer ();
						break;
					case 6:
						this.current_tickets = this.deserialize.read_integer ();
						break;
					default:
						this.deserialize.read_unknow_data ();
						break;
					}
				}
			}

			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open (stream);
				if (base.has_field.has_field (0)) {
					this.serialize.write_integer (this.error_code, 0);
				}
				if (base.has_field.has_field (1)) {
					// write_obj<prop> writes the whole list under tag 1 and is the encoding
					// counterpart of read_obj_list<prop> in decode.
					this.serialize.write_obj<prop> (this.items, 1);
				}
				if (base.has_field.has_field (2)) {
					this.serialize.write_string (this.total_gold, 2);
				}
				if (base.has_field.has_field (3)) {
					this.serialize.write_integer (this.total_diamond, 3);
				}
				if (base.has_field.has_field (4)) {
					this.serialize.write_integer (this.mall_id, 4);
				}
				if (base.has_field.has_field (5)) {
					this.serialize.write_integer (this.reward_type, 5);
				}
				if (base.has_field.has_field (6)) {
					this.serialize.write_integer (this.current_tickets, 6);
				}
				return this.serialize.close ();
			}
			/// <summary>
			/// Seven tags, 0 through 6.
			/// </summary>
			private static int max_field_count = 7;
		}
		#endregion
	}
	#endregion
	#region push_activity_cfg
	#region request
	public class push_activity_cfg {
		public push_activity_cfg() {}
		/// <summary>
		/// Holds a single integer, ac_id, under tag 0.
		/// </summary>
		public class request : Sproto.SprotoTypeBase {
			private long _ac_id;
			public long ac_id {
				get {
					return _ac_id;
				}
				set {
					base.has_field.set_field (0, true);
					_ac_id = value;
				}
			}
			public bool HasAc_id {
				get {
					return base.has_field.has_field (0);
				}
			}

			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode ();
			}

			/// <summary>
			/// Only tag 0 is recognised; everything else is passed to read_unknow_data so decoding
			/// can continue past it.
			/// </summary>
			protected override void decode() {
				int tagnumber = -1;
				while (-1 != (tagnumber = deserialize.read_tag ())) {
					switch (tagnumber) {
					case 0:
						this.ac_id = this.deserialize.read_integer ();
						break;
					default:
						this.deserialize.read_unknow_data ();
						break;
					}
				}
			}

			/// <summary>
			/// With ac_id never assigned, nothing is written between open and close.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open (stream);
				if (base.has_field.has_field (0)) {
					this.serialize.write_integer (this.ac_id, 0);
				}
				return this.serialize.close ();
			}
			private static int max_field_count = 1;
		}
		#endregion
	}
	#endregion
	#region push_bulletins
	#region request
	public class push_bulletins {
		public push_bulletins() {}
		/// <summary>
		/// Two integers under tags 0 and 1, followed by a list of bulletin elements under tag 2.
		/// </summary>
		public class request : Sproto.SprotoTypeBase {
			private long _type;
			public long type {
				get {
					return _type;
				}
				set {
					base.has_field.set_field (0, true);
					_type = value;
				}
			}
			public bool HasType {
				get {
					return base.has_field.has_field (0);
				}
			}
			private long _action;
			public long action {
				get {
					return _action;
				}
				set {
					base.has_field.set_field (1, true);
					_action = value;
				}
			}
			public bool HasAction {
				get {
					return base.has_field.has_field (1);
				}
			}
			private System.Collections.Generic.List<bulletin> _bulletins;
			public System.Collections.Generic.List<bulletin> bulletins {
				get {
					return _bulletins;
				}
				set {
					// Storing the list marks tag 2 present; the list is held by reference, as with
					// every list property here.
					base.has_field.set_field (2, true);
					_bulletins = value;
				}
			}
			public bool HasBulletins {
				get {
					return base.has_field.has_field (2);
				}
			}

			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode ();
			}

			/// <summary>
			/// Tags 0 and 1 are read as integers, and tag 2 is read as a bulletin list via
			/// read_obj_list&lt;bulletin&gt;. Tags 3 and above fall to the default branch.
			/// </summary>
			protected override void decode() {
				int tagnumber = -1;
				while (-1 != (tagnumber = deserialize.read_tag ())) {
					switch (tagnumber) {
					case 0:
						this.type = this.deserialize.read_integer ();
						break;
					case 1:
						this.action = this.deserialize.read_integer ();
						break;
					case 2:
						this.bulletins = this.deserialize.read_obj_list<bulletin> ();
						break;
					default:
						this.deserialize.read_unknow_data ();
						break;
					}
				}
			}

			/// <summary>
			/// The bulletin list is written with write_obj&lt;bulletin&gt;, matching the
			/// read_obj_list&lt;bulletin&gt; call in decode under the same tag 2.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open (stream);
				if (base.has_field.has_field (0)) {
					this.serialize.write_integer (this.type, 0);
				}
				if (base.has_field.has_field (1)) {
					this.serialize.write_integer (this.action, 1);
				}
				if (base.has_field.has_field (2)) {
					this.serialize.write_obj<bulletin> (this.bulletins, 2);
				}
				return this.serialize.close ();
			}
			private static int max_field_count = 3;
		}
		#endregion
	}
	#endregion
	#region push_changed_task
	#region request
	public class push_changed_task {
		public push_changed_task() {}
		/// <summary>
		/// Unlike most requests here, the list comes first at tag 0 and the scalar event_id follows
		/// at tag 1; decode and encode both keep that numbering.
		/// </summary>
		public class request : Sproto.SprotoTypeBase {
			private System.Collections.Generic.List<task_info> _list;
			public System.Collections.Generic.List<task_info> list {
				get {
					return _list;
				}
				set {
					base.has_field.set_field (0, true);
					_list = value;
				}
			}
			public bool HasList {
				get {
					return base.has_field.has_field (0);
				}
			}
			private long _event_id;
			public long event_id {
				get {
					return _event_id;
				}
				set {
					base.has_field.set_field (1, true);
					_event_id = value;
				}
			}
			public bool HasEvent_id {
				get {
					return base.has_field.has_field (1);
				}
			}

			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode ();
			}

			/// <summary>
			/// Tag 0 becomes a task_info list and tag 1 an integer, each assigned through its
			/// setter so HasList and HasEvent_id track what arrived.
			/// </summary>
			protected override void decode() {
				int tagnumber = -1;
				while (-1 != (tagnumber = deserialize.read_tag ())) {
					switch (tagnumber) {
					case 0:
						this.list = this.deserialize.read_obj_list<task_info> ();
						break;
					case 1:
						this.event_id = this.deserialize.read_integer ();
						break;
					default:
						this.deserialize.read_unknow_data ();
						break;
					}
				}
			}

			/// <summary>
			/// Writes the task_info list under tag 0 and event_id under tag 1, each only when its
			/// bit is set.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open (stream);
				if (base.has_field.has_field (0)) {
					this.serialize.write_obj<task_info> (this.list, 0);
				}
				if (base.has_field.has_field (1)) {
					this.serialize.write_integer (this.event_id, 1);
				}
				return this.serialize.close ();
			}
			private static int max_field_count = 2;
		}
		#endregion
	}
	#endregion
	#region push_concessional_gift_result
	#region request
	public class push_concessional_gift_result {
		public push_concessional_gift_result() {}
		/// <summary>
		/// Carries error_code and id as integers and three totals as strings under tags 2 to 4.
		/// push_first_gift_result uses the same tag layout in a separate class, so editing one does
		/// not change the other.
		/// </summary>
		public class request : Sproto.SprotoTypeBase {
			private long _error_code;
			public long error_code {
				get {
					return _error_code;
				}
				set {
					base.has_field.set_field (0, true);
					_error_code = value;
				}
			}
			public bool HasError_code {
				get {
					return base.has_field.has_field (0);
				}
			}
			private long _id;
			public long id {
				get {
					return _id;
				}
				set {
					base.has_field.set_field (1, true);
					_id = value;
				}
			}
			public bool HasId {
				get {
					return base.has_field.has_field (1);
				}
			}
			private string _total_gold;
			public string total_gold {
				get {
					return _total_gold;
				}
				set {
					base.has_field.set_field (2, true);
					_total_gold = value;
				}
			}
			public bool HasTotal_gold {
				get {
					return base.has_field.has_field (2);
				}
			}
			/// <summary>
			/// total_energy, like total_gold and total_crystal, is carried as a string.
			/// </summary>
			private string _total_energy;
			public string total_energy {
				get {
					return _total_energy;
				}
				set {
					base.has_field.set_field (3, true);
					_total_energy = value;
				}
			}
			public bool HasTotal_energy {
				get {
					return base.has_field.has_field (3);
				}
			}
			private string _total_crystal;
			public string total_crystal {
				get {
					return _total_crystal;
				}
				set {
					base.has_field.set_field (4, true);
					_total_crystal = value;
				}
			}
			public bool HasTotal_crystal {
				get {
					return base.has_field.has_field (4);
				}
			}

			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode ();
			}

			/// <summary>
			/// Tags 0 and 1 are read as integers and tags 2 to 4 as strings; the case labels must
			/// stay in step with the set_field indices in the setters above.
			/// </summary>
			protected override void decode() {
				int tagnumber = -1;
				while (-1 != (tagnumber = deserialize.read_tag ())) {
					switch (tagnumber) {
					case 0:
						this.error_code = this.deserialize.read_integer ();
						break;
					case 1:
						this.id = this.deserialize.read_integer ();
						break;
					case 2:
						this.total_gold = this.deserialize.read_string ();
						break;
					case 3:
						this.total_energy = this.deserialize.read_string ();
						break;
					case 4:
						this.total_crystal = this.deserialize.read_string ();
						break;
					default:
						this.deserialize.read_unknow_data ();
						break;
					}
				}
			}

			/// <summary>
			/// Each of the five tags is checked independently. A message with only error_code set
			/// therefore encodes just tag 0, and a receiver decoding it sees the Has* flags for id
			/// and the totals as false.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open (stream);
				if (base.has_field.has_field (0)) {
					this.serialize.write_integer (this.error_code, 0);
				}
				if (base.has_field.has_field (1)) {
					this.serialize.write_integer (this.id, 1);
				}
				if (base.has_field.has_field (2)) {
					this.serialize.write_string (this.total_gold, 2);
				}
				if (base.has_field.has_field (3)) {
					this.serialize.write_string (this.total_energy, 3);
				}
				if (base.has_field.has_field (4)) {
					this.serialize.write_string (this.total_crystal, 4);
				}
				return this.serialize.close ();
			}
			private static int max_field_count = 5;
		}
		#endregion
	}
	#endregion
	#region push_first_gift_result
	#region request
	public class push_first_gift_result {
		public push_first_gift_result() {}
		/// <summary>
		/// Same layout as push_concessional_gift_result: integers at tags 0 and 1, strings at tags
		/// 2 to 4, and a five-slot presence bitmap.
		/// </summary>
		public class request : Sproto.SprotoTypeBase {
			private long _error_code;
			public long error_code {
				get {
					return _error_code;
				}
				set {
					base.has_field.set_field (0, true);
					_error_code = value;
				}
			}
			public bool HasError_code {
				get {
					return base.has_field.has_field (0);
				}
			}
			private long _id;
			public long id {
				get {
					return _id;
				}
				set {
					base.has_field.set_field (1, true);
					_id = value;
				}
			}
			public bool HasId {
				get {
					return base.has_field.has_field (1);
				}
			}
			private string _total_gold;
			public string total_gold {
				get {
					return _total_gold;
				}
				set {
					base.has_field.set_field (2, true);
					_total_gold = value;
				}
			}
			public bool HasTotal_gold {
				get {
					return base.has_field.has_field (2);
				}
			}
			private string _total_energy;
			public string total_energy {
				get {
					return _total_energy;
				}
				set {
					base.has_field.set_field (3, true);
					_total_energy = value;
				}
			}
			public bool HasTotal_energy {
				get {
					return base.has_field.has_field (3);
				}
			}
			private string _total_crystal;
			public string total_crystal {
				get {
					return _total_crystal;
				}
				set {
					base.has_field.set_field (4, true);
					_total_crystal = value;
				}
			}
			public bool HasTotal_crystal {
				get {
					return base.has_field.has_field (4);
				}
			}

			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode ();
			}

			/// <summary>
			/// Mirrors encode tag for tag; a string tag read with read_integer here would misread
			/// the field, so the read call per tag has to match the write call below.
			/// </summary>
			protected override void decode() {
				int tagnumber = -1;
				while (-1 != (tagnumber = deserialize.read_tag ())) {
					switch (tagnumber) {
					case 0:
						this.error_code = this.deserialize.read_integer ();
						break;
					case 1:
						this.id = this.deserialize.read_integer ();
						break;
					case 2:
						this.total_gold = this.deserialize.read_string ();
						break;
					case 3:
						this.total_energy = this.deserialize.read_string ();
						break;
					case 4:
						this.total_crystal = this.deserialize.read_string ();
						break;
					default:
						this.deserialize.read_unknow_data ();
						break;
					}
				}
			}

			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open (stream);
				if (base.has_field.has_field (0)) {
					this.serialize.write_integer (this.error_code, 0);
				}
				if (base.has_field.has_field (1)) {
					this.serialize.write_integer (this.id, 1);
				}
				if (base.has_field.has_field (2)) {
					this.serialize.write_string (this.total_gold, 2);
				}
				if (base.has_field.has_field (3)) {
					this.serialize.write_string (this.total_energy, 3);
				}
				if (base.has_field.has_field (4)) {
					this.serialize.write_string (this.total_crystal, 4);
				}
				return this.serialize.close ();
			}
			private static int max_field_count = 5;
		}
		#endregion
	}
	#endregion
	#region push_get_icon_box
	#region request
	public class push_get_icon_box {
		public push_get_icon_box() {}
		/// <summary>
		/// Three integers, icon_box_id, type and end_time, under tags 0 to 2.
		/// </summary>
		public class request : Sproto.SprotoTypeBase {
			private long _icon_box_id;
			public long icon_box_id {
				get {
					return _icon_box_id;
				}
				set {
					base.has_field.set_field (0, true);
					_icon_box_id = value;
				}
			}
			public bool HasIcon_box_id {
				get {
					return base.has_field.has_field (0);
				}
			}
			private long _type;
			public long type {
				get {
					return _type;
				}
				set {
					base.has_field.set_field (1, true);
					_type = value;
				}
			}
			public bool HasType {
				get {
					return base.has_field.has_field (1);
				}
			}
			private long _end_time;
			public long end_time {
				get {
					return _end_time;
				}
				set {
					base.has_field.set_field (2, true);
					_end_time = value;
				}
			}
			public bool HasEnd_time {
				get {
					return base.has_field.has_field (2);
				}
			}

			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode ();
			}

			/// <summary>
			/// Every known tag here is an integer, so each case calls read_integer; only the target
			/// property differs.
			/// </summary>
			protected override void decode() {
				int tagnumber = -1;
				while (-1 != (tagnumber = deserialize.read_tag ())) {
					switch (tagnumber) {
					case 0:
						this.icon_box_id = this.deserialize.read_integer ();
						break;
					case 1:
						this.type = this.deserialize.read_integer ();
						break;
					case 2:
						this.end_time = this.deserialize.read_integer ();
						break;
					default:
						this.deserialize.read_unknow_data ();
						break;
					}
				}
			}

			/// <summary>
			/// Omits any field whose setter was never called, so the reader falls back to 0 for
			/// that field and its Has* property reads false.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open (stream);
				if (base.has_field.has_field (0)) {
					this.serialize.write_integer (this.icon_box_id, 0);
				}
				if (base.has_field.has_field (1)) {
					this.serialize.write_integer (this.type, 1);
				}
				if (base.has_field.has_field (2)) {
					this.serialize.write_integer (this.end_time, 2);
				}
				return this.serialize.close ();
			}
			private static int max_field_count = 3;
		}
		#endregion
	}
	#endregion
	#region push_investment_result
	#region request
	public class push_investment_result {
		public push_investment_result() {}
		/// <summary>
		/// Combines an integer error_code, a prop list, an integer list, another integer and three
		/// string totals across tags 0 to 6.
		/// </summary>
		public class request : Sproto.SprotoTypeBase {
			private long _error_code;
			public long error_code {
				get {
					return _error_code;
				}
				set {
					base.has_field.set_field (0, true);
					_error_code = value;
				}
			}
			public bool HasError_code {
				get {
					return base.has_field.has_field (0);
				}
			}
			private System.Collections.Generic.List<prop> _award;
			public System.Collections.Generic.List<prop> award {
				get {
					return _award;
				}
				set {
					base.has_field.set_field (1, true);
					_award = value;
				}
			}
			public bool HasAward {
				get {
					return base.has_field.has_field (1);
				}
			}
			/// <summary>
			/// status is a List&lt;long&gt;, so decode fills it with read_integer_list rather than
			/// read_integer.
			/// </summary>
			private System.Collections.Generic.List<long> _status;
			public System.Collections.Generic.List<long> status {
				get {
					return _status;
				}
				set {
					base.has_field.set_field (2, true);
					_status = value;
				}
			}
			public bool HasStatus {
				get {
					return base.has_field.has_field (2);
				}
			}
			private long _can_buy;
			public long can_buy {
				get {
					return _can_buy;
				}
				set {
					base.has_field.set_field (3, true);
					_can_buy = value;
				}
			}
			public bool HasCan_buy {
				get {
					return base.has_field.has_field (3);
				}
			}
			private string _total_gold;
			public string total_gold {
				get {
					return _total_gold;
				}
				set {
					base.has_field.set_field (4, true);
					_total_gold = value;
				}
			}
			public bool HasTotal_gold {
				get {
					return base.has_field.has_field (4);
				}
			}
			private string _total_energy;
			public string total_energy {
				get {
					return _total_energy;
				}
				set {
					base.has_field.set_field (5, true);
					_total_energy = value;
				}
			}
			public bool HasTotal_energy {
				get {
					return base.has_field.has_field (5);
				}
			}
			private string _total_crystal;
			public string total_crystal {
				get {
					return _total_crystal;
				}
				set {
					base.has_field.set_field (6, true);
					_total_crystal = value;
				}
			}
			public bool HasTotal_crystal {
				get {
					return base.has_field.has_field (6);
				}
			}

			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode ();
			}

			/// <summary>
			/// Tag 1 is read as a prop list, tag 2 as an integer list, tags 0 and 3 as single
			/// integers, and tags 4 to 6 as strings.
			/// </summary>
			protected override void decode() {
				int tagnumber = -1;
				while (-1 != (tagnumber = deserialize.read_tag ())) {
					switch (tagnumber) {
					case 0:
						this.error_code = this.deserialize.read_integer ();
						break;
					case 1:
						this.award = this.deserialize.read_obj_list<prop> ();
						break;
					case 2:
						this.status = this.deserialize.read_integer_list ();
						break;
					case 3:
						this.can_buy = this.deserialize.read_integer ();
						break;
					case 4:
						this.total_gold = this.deserialize.read_string ();
						break;
					case 5:
						this.total_energy = this.deserialize.read_string ();
						break;
					case 6:
						this.total_crystal = this.deserialize.read_string ();
						break;
					default:
						this.deserialize.read_unknow_data ();
						break;
					}
				}
			}

			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open (stream);
				if (base.has_field.has_field (0)) {
					this.serialize.write_integer (this.error_code, 0);
				}
				if (base.has_field.has_field (1)) {
					this.serialize.write_obj<prop> (this.award, 1);
				}
				if (base.has_field.has_field (2)) {
					// Uses the same method name as the scalar integer fields, but because status
					// is a List<long>, C# overload resolution binds the list-taking form; changing
					// status's type would change which overload is bound.
					this.serialize.write_integer (this.status, 2);
				}
				if (base.has_field.has_field (3)) {
					this.serialize.write_integer (this.can_buy, 3);
				}
				if (base.has_field.has_field (4)) {
					this.serialize.write_string (this.total_gold, 4);
				}
				if (base.has_field.has_field (5)) {
					this.serialize.write_string (this.total_energy, 5);
				}
				if (base.has_field.has_field (6)) {
					this.serialize.write_string (this.total_crystal, 6);
				}
				return this.serialize.close ();
			}
			/// <summary>
			/// Seven tags, 0 through 6.
			/// </summary>
			private static int max_field_count = 7;
		}
		#endregion
	}
	#endregion
	#region push_mul_activity
	#region request
	public class push_mul_activity {
		public push_mul_activity() {}
		/// <summary>
		/// Pairs an integer ac_id at tag 0 with a new_task_info list at tag 1.
		/// </summary>
		public class request : Sproto.SprotoTypeBase {
			private long _ac_id;
			public long ac_id {
				get {
					return _ac_id;
				}
				set {
					base.has_field.set_field (0, true);
					_ac_id = value;
				}
			}
			public bool HasAc_id {
				get {
					return base.has_field.has_field (0);
				}
			}
			private System.Collections.Generic.List<new_task_info> _task_list;
			public System.Collections.Generic.List<new_task_info> task_list {
				get {
					return _task_list;
				}
				set {
					base.has_field.set_field (1, true);
					_task_list = value;
				}
			}
			public bool HasTask_list {
				get {
					return base.has_field.has_field (1);
				}
			}

			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode ();
			}

			/// <summary>
			/// Tag 1 is decoded as a new_task_info list; its element type differs from the
			/// task_info list in push_changed_task.
			/// </summary>
			protected override void decode() {
				int tagnumber = -1;
				while (-1 != (tagnumber = deserialize.read_tag ())) {
					switch (tagnumber) {
					case 0:
						this.ac_id = this.deserialize.read_integer ();
						break;
					case 1:
						this.task_list = this.deserialize.read_obj_list<new_task_info> ();
						break;
					default:
						this.deserialize.read_unknow_data ();
						break;
					}
				}
			}

			/// <summary>
			/// Writes ac_id and then the new_task_info list, each guarded by its own presence bit.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open (stream);
				if (base.has_field.has_field (0)) {
					this.serialize.write_integer (this.ac_id, 0);
				}
				if (base.has_field.has_field (1)) {
					this.serialize.write_obj<new_task_info> (this.task_list, 1);
				}
				return this.serialize.close ();
			}
			private static int max_field_count = 2;
		}
		#endregion
	}
	#endregion
	#region push_new_close_open_activity
	#region request
	public class push_new_close_open_activity {
		public push_new_close_open_activity() {}
		/// <summary>
		/// Holds two lists: new_open holds activity_tab objects at tag 0, and new_close holds
		/// integers at tag 1.
		/// </summary>
		public class request : Sproto.SprotoTypeBase {
			private System.Collections.Generic.List<activity_tab> _new_open;
			public System.Collections.Generic.List<activity_tab> new_open {
				get {
					return _new_open;
				}
				set {
					base.has_field.set_field (0, true);
					_new_open = value;
				}
			}
			public bool HasNew_open {
				get {
					return base.has_field.has_field (0);
				}
			}
			private System.Collections.Generic.List<long> _new_close;
			public System.Collections.Generic.List<long> new_close {
				get {
					return _new_close;
				}
				set {
					base.has_field.set_field (1, true);
					_new_close = value;
				}
			}
			public bool HasNew_close {
				get {
					return base.has_field.has_field (1);
				}
			}

			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode ();
			}

			/// <summary>
			/// Tag 0 uses read_obj_list&lt;activity_tab&gt;, while tag 1 uses read_integer_list
			/// because new_close is a List&lt;long&gt;.
			/// </summary>
			protected override void decode() {
				int tagnumber = -1;
				while (-1 != (tagnumber = deserialize.read_tag ())) {
					switch (tagnumber) {
					case 0:
						this.new_open = this.deserialize.read_obj_list<activity_tab> ();
						break;
					case 1:
						this.new_close = this.deserialize.read_integer_list ();
						break;
					default:
						this.deserialize.read_unknow_data ();
						break;
					}
				}
			}

			/// <summary>
			/// new_open goes through write_obj&lt;activity_tab&gt;, and new_close through the list
			/// overload of write_integer.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open (stream);
				if (base.has_field.has_field (0)) {
					this.serialize.write_obj<activity_tab> (this.new_open, 0);
				}
				if (base.has_field.has_field (1)) {
					this.serialize.write_integer (this.new_close, 1);
				}
				return this.serialize.close ();
			}
			private static int max_field_count = 2;
		}
		#endregion
	}
	#endregion
	#region push_notify_anti_addiction
	#region request
	public class push_notify_anti_addiction {
		public push_notify_anti_addiction() {}
		/// <summary>
		/// Holds one string, text, under tag 0.
		/// </summary>
		public class request : Sproto.SprotoTypeBase {
			private string _text;
			public string text {
				get {
					return _text;
				}
				set {
					base.has_field.set_field (0, true);
					_text = value;
				}
			}
			public bool HasText {
				get {
					return base.has_field.has_field (0);
				}
			}

			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode ();
			}

			/// <summary>
			/// A buffer without tag 0 leaves text null and HasText false.
			/// </summary>
			protected override void decode() {
				int tagnumber = -1;
				while (-1 != (tagnumber = deserialize.read_tag ())) {
					switch (tagnumber) {
					case 0:
						this.text = this.deserialize.read_string ();
						break;
					default:
						this.deserialize.read_unknow_data ();
						break;
					}
				}
			}

			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open (stream);
				if (base.has_field.has_field (0)) {
					this.serialize.write_string (this.text, 0);
				}
				return this.serialize.close ();
			}
			private static int max_field_count = 1;
		}
		#endregion
	}
	#endregion
	#region push_prop_change
	#region request
	public class push_prop_change {
		public push_prop_change() {}
		/// <summary>
		/// Pairs an integer action with a prop list, the same element type used by
		/// purchase_notify.items and push_investment_result.award.
		/// </summary>
		public class request : Sproto.SprotoTypeBase {
			private long _action;
			public long action {
				get {
					return _action;
				}
				set {
					base.has_field.set_field (0, true);
					_action = value;
				}
			}
			public bool HasAction {
				get {
					return base.has_field.has_field (0);
				}
			}
			private System.Collections.Generic.List<prop> _items;
			public System.Collections.Generic.List<prop> items {
				get {
					return _items;
				}
				set {
					base.has_field.set_field (1, true);
					_items = value;
				}
			}
			public bool HasItems {
				get {
					return base.has_field.has_field (1);
				}
			}

			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode ();
			}

			/// <summary>
			/// Tag 0 is an integer, and tag 1 is decoded into a fresh prop list through
			/// read_obj_list&lt;prop&gt;.
			/// </summary>
			protected override void decode() {
				int tagnumber = -1;
				while (-1 != (tagnumber = deserialize.read_tag ())) {
					switch (tagnumber) {
					case 0:
						this.action = this.deserialize.read_integer ();
						break;
					case 1:
						this.items = this.deserialize.read_obj_list<prop> ();
						break;
					default:
						this.deserialize.read_unknow_data ();
						break;
					}
				}
			}

			/// <summary>
			/// Encodes action, then the prop list, skipping either one whose bit is clear.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open (stream);
				if (base.has_field.has_field (0)) {
					this.serialize.write_integer (this.action, 0);
				}
				if (base.has_field.has_field (1)) {
					this.serialize.write_obj<prop> (this.items, 1);
				}
				return this.serialize.close ();
			}
			private static int max_field_count = 2;
		}
		#endregion
	}
	#endregion
	#region push_red_point_tips
	#region request
	public class push_red_point_tips {
		public push_red_point_tips() {}
		/// <summary>
		/// Carries only a red_point_item list under tag 0.
		/// </summary>
		public class request : Sproto.SprotoTypeBase {
			private System.Collections.Generic.List<red_point_item> _red_point_list;
			public System.Collections.Generic.List<red_point_item> red_point_list {
				get {
					return _red_point_list;
				}
				set {
					base.has_field.set_field (0, true);
					_red_point_list = value;
				}
			}
			public bool HasRed_point_list {
				get {
					return base.has_field.has_field (0);
				}
			}

			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode ();
			}

			/// <summary>
			/// With one known tag, anything other than 0 is discarded through read_unknow_data.
			/// </summary>
			protected override void decode() {
				int tagnumber = -1;
				while (-1 != (tagnumber = deserialize.read_tag ())) {
					switch (tagnumber) {
					case 0:
						this.red_point_list = this.deserialize.read_obj_list<red_point_item> ();
						break;
					default:
						this.deserialize.read_unknow_data ();
						break;
					}
				}
			}

			/// <summary>
			/// If red_point_list was never assigned, the encoded message contains no fields.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open (stream);
				if (base.has_field.has_field (0)) {
					this.serialize.write_obj<red_point_item> (this.red_point_list, 0);
				}
				return this.serialize.close ();
			}
			private static int max_field_count = 1;
		}
		#endregion
	}
	#endregion
	#region push_removed_task
	#region request
	public class push_removed_task {
		public push_removed_task() {}
		/// <summary>
		/// Carries only an integer list, task_ids, under tag 0.
		/// </summary>
		public class request : Sproto.SprotoTypeBase {
			private System.Collections.Generic.List<long> _task_ids;
			public System.Collections.Generic.List<long> task_ids {
				get {
					return _task_ids;
				}
				set {
					base.has_field.set_field (0, true);
					_task_ids = value;
				}
			}
			public bool HasTask_ids {
				get {
					return base.has_field.has_field (0);
				}
			}

			public request() : base(max_field_count) {}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode ();
			}

			/// <summary>
			/// Tag 0 is read with read_integer_list, so task_ids arrives as a List&lt;long&gt;.
			/// </summary>
			protected override void decode() {
				int tagnumber = -1;
				while (-1 != (tagnumber = deserialize.read_tag ())) {
					switch (tagnumber) {
					case 0:
						this.task_ids = this.deserialize.read_integer_list ();
						break;
					default:
						this.deserialize.read_unknow_data ();
						break;
					}
				}
			}

			/// <summary>
			/// task_ids is written through the List&lt;long&gt; overload of write_integer under tag
			/// 0, the counterpart of read_integer_list in decode.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				this.serialize.open (stream);
				if (base.has_field.has_field (0)) {
					this.serialize.write_integer (this.task_ids, 0);
				}
				return this.serialize.close ();
			}
			private static int max_field_count = 1;
		}
		#endregion
	}
	#endregion
}
