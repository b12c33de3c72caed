/*
 * Defines the messages for a set of client-to-server calls. Each outer class pairs a nested
 * request and response, both derived from Sproto.SprotoTypeBase. Every property setter stores its
 * value and sets a presence bit in the inherited has_field, and encode writes only fields whose
 * bit is set, each under its _Fields number as the tag. The byte[] constructor runs decode, which
 * reads tags until read_tag returns -1 and routes each value through the same setters.
 * max_field_count, the highest tag plus one, sizes the presence set given to the base constructor.
 */
using System.Collections.Generic;

namespace C2SSprotoType
{
	/// <summary>
	/// Groups the request and response for one call. The outer class has no members of its own and
	/// only serves as a namespace for the pair.
	/// </summary>
	public class req_click_red_point
	{
		/// <summary>
		/// Carries an integer under tag 0 and a string under tag 1. Either may be left unassigned,
		/// and encode then leaves that tag out of the message entirely.
		/// </summary>
		public class request : Sproto.SprotoTypeBase
		{
			/// <summary>
			/// Builds an empty message with max_field_count presence slots, all clear, so encode on
			/// a fresh instance writes no fields at all.
			/// </summary>
			public request() : base(max_field_count) {
			}
			/// <summary>
			/// Parses at construction: the base receives the buffer and decode then fills the
			/// properties, so afterwards each Has* property reports exactly which known tags were
			/// present.
			/// </summary>
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _biz_id;
			public long biz_id {
				get { return _biz_id; }
				// The bit is set on every assignment, before the value is stored and whatever the
				// value is, so biz_id = 0 still counts as present and will be encoded. Nothing in
				// this class clears the bit again.
				set { has_field.set_field((int)_Fields.biz_id, true); _biz_id = value;}
			}

			/// <summary>
			/// True once the setter has run, either directly or from decode. It tracks assignment,
			/// not whether the value differs from the default 0.
			/// </summary>
			public bool HasBiz_id {
				get { return has_field.has_field((int)_Fields.biz_id); }
			}

			private string _remark;
			public string remark {
				get { return _remark; }
				// As with biz_id, any assignment marks tag 1 present, independent of the string
				// assigned.
				set { has_field.set_field((int)_Fields.remark, true); _remark = value;}
			}

			public bool HasRemark {
				get { return has_field.has_field((int)_Fields.remark); }
			}

			/// <summary>
			/// These numbers are the wire tags: biz_id is 0 and remark is 1. Changing or reordering
			/// them changes which field a tag maps to, so a new field belongs at the next unused
			/// number.
			/// </summary>
			private enum _Fields
			{
				biz_id = 0, 
				remark = 1, 
			}
			/// <summary>
			/// Worked out from the highest tag: remark is 1, so the count is 2, one presence slot
			/// per tag. If a field with a higher tag is added, this expression has to name that new
			/// last member.
			/// </summary>
			private static int max_field_count = (int)_Fields.remark + 1;

			protected override void decode() {
				// -1 is the value read_tag returns when there are no more fields, so the loop runs
				// exactly once per field in the buffer.
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.biz_id:
							// Assigning through the property, not the backing field, is what
							// records the tag as present after decoding; writing _biz_id directly
							// would leave HasBiz_id false.
							biz_id = deserialize.read_integer();
							break;
						case (int)_Fields.remark:
							remark = deserialize.read_string();
							break;
						// Tags that match no enum member are passed to read_unknow_data and
						// nothing is stored, so the loop can go on to the next tag rather than
						// stopping at the first unrecognised one.
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			/// <summary>
			/// open has to come first and close last, with every write in between, because all
			/// writes go through the one inherited serializer; the method returns the int that
			/// close yields.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				// Example: with only biz_id = 5 assigned, this branch alone writes, and the
				// message holds just tag 0; the remark branch below is skipped because its bit is
				// still clear.
				if( has_field.has_field((int)_Fields.biz_id) ) {
					serialize.write_integer(biz_id, (int)_Fields.biz_id);
				}
				if( has_field.has_field((int)_Fields.remark) ) {
					serialize.write_string(remark, (int)_Fields.remark);
				}
				return serialize.close(); } } 

		/// <summary>
		/// Reply type for the call. error_code takes tag 0 here, which moves biz_id to 1 and remark
		/// to 2, so same-named fields do not share tags between request and response.
		/// </summary>
		public class response : Sproto.SprotoTypeBase
		{
			public response() : base(max_field_count) {
			}
			public response(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			/// <summary>
			/// A plain long with no value checks in this class. If tag 0 never arrives it stays 0
			/// with HasError_code false, which lets a caller tell an absent code apart from an
			/// explicit 0.
			/// </summary>
			private long _error_code;
			public long error_code {
				get { return _error_code; }
				set { has_field.set_field((int)_Fields.error_code, true); _error_code = value;}
			}

			public bool HasError_code {
				get { return has_field.has_field((int)_Fields.error_code); }
			}

			private long _biz_id;
			public long biz_id {
				get { return _biz_id; }
				set { has_field.set_field((int)_Fields.biz_id, true); _biz_id = value;}
			}

			public bool HasBiz_id {
				get { return has_field.has_field((int)_Fields.biz_id); }
			}

			private string _remark;
			public string remark {
				get { return _remark; }
				set { has_field.set_field((int)_Fields.remark, true); _remark = value;}
			}

			public bool HasRemark {
				get { return has_field.has_field((int)_Fields.remark); }
			}

			private enum _Fields
			{
				error_code = 0, 
				biz_id = 1, 
				remark = 2, 
			}
			/// <summary>
			/// remark is tag 2 in this class, so the count is 2 + 1 = 3 presence slots.
			/// </summary>
			private static int max_field_count = (int)_Fields.remark + 1;

			/// <summary>
			/// Each case matches a tag on its own, so fields are decoded correctly whatever order
			/// they arrive in; if a tag repeats, the later value overwrites the earlier one.
			/// </summary>
			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.biz_id:
							biz_id = deserialize.read_integer();
							break;
						case (int)_Fields.remark:
							remark = deserialize.read_string();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			/// <summary>
			/// Writes present fields in ascending tag order, error_code, biz_id, remark, matching
			/// the enum.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.biz_id) ) {
					serialize.write_integer(biz_id, (int)_Fields.biz_id);
				}
				if( has_field.has_field((int)_Fields.remark) ) {
					serialize.write_string(remark, (int)_Fields.remark);
				}
				return serialize.close(); } } }


	/// <summary>
	/// Pair whose request holds one integer and whose response returns that id together with an
	/// error code and a string.
	/// </summary>
	public class req_concessional_gift_buy
	{
		/// <summary>
		/// Single field id on tag 0, so max_field_count works out to 0 + 1 = 1.
		/// </summary>
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _id;
			public long id {
				get { return _id; }
				set { has_field.set_field((int)_Fields.id, true); _id = value;}
			}

			public bool HasId {
				get { return has_field.has_field((int)_Fields.id); }
			}

			private enum _Fields
			{
				id = 0, 
			}
			private static int max_field_count = (int)_Fields.id + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.id:
							id = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.id) ) {
					serialize.write_integer(id, (int)_Fields.id);
				}
				return serialize.close(); } } 

		/// <summary>
		/// Tags are error_code 0, id 1 and out_trade_no 2; id is tag 0 in the request but tag 1
		/// here.
		/// </summary>
		public class response : Sproto.SprotoTypeBase
		{
			public response() : base(max_field_count) {
			}
			public response(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _error_code;
			public long error_code {
				get { return _error_code; }
				set { has_field.set_field((int)_Fields.error_code, true); _error_code = value;}
			}

			public bool HasError_code {
				get { return has_field.has_field((int)_Fields.error_code); }
			}

			private long _id;
			public long id {
				get { return _id; }
				set { has_field.set_field((int)_Fields.id, true); _id = value;}
			}

			public bool HasId {
				get { return has_field.has_field((int)_Fields.id); }
			}

			/// <summary>
			/// Typed as string, so it is read with read_string and written with write_string;
			/// changing its type would change how tag 2 is encoded.
			/// </summary>
			private string _out_trade_no;
			public string out_trade_no {
				get { return _out_trade_no; }
				set { has_field.set_field((int)_Fields.out_trade_no, true); _out_trade_no = value;}
			}

			public bool HasOut_trade_no {
				get { return has_field.has_field((int)_Fields.out_trade_no); }
			}

			private enum _Fields
			{
				error_code = 0, 
				id = 1, 
				out_trade_no = 2, 
			}
			/// <summary>
			/// out_trade_no is the last member at 2, giving 3 presence slots.
			/// </summary>
			private static int max_field_count = (int)_Fields.out_trade_no + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.id:
							id = deserialize.read_integer();
							break;
						case (int)_Fields.out_trade_no:
							out_trade_no = deserialize.read_string();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.id) ) {
					serialize.write_integer(id, (int)_Fields.id);
				}
				if( has_field.has_field((int)_Fields.out_trade_no) ) {
					serialize.write_string(out_trade_no, (int)_Fields.out_trade_no);
				}
				return serialize.close(); } } }


	/// <summary>
	/// The request side sends no fields; the response returns an error code, a list and a counter.
	/// </summary>
	public class req_concessional_gift_info
	{
		/// <summary>
		/// Fieldless request: encode produces a message with nothing between open and close, and
		/// decode only walks the buffer.
		/// </summary>
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			/// <summary>
			/// No members, so no tags are defined and every incoming tag falls through to the
			/// default branch.
			/// </summary>
			private enum _Fields
			{
			}
			/// <summary>
			/// Set to 0 directly because the enum has no last member to add one to, leaving the
			/// presence set with no slots.
			/// </summary>
			private static int max_field_count = 0;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						// Any field a peer sends is passed to read_unknow_data and not stored; the
						// loop still runs until read_tag returns -1.
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			/// <summary>
			/// With no fields to test, encoding is only open followed by close, returning close's
			/// result.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				return serialize.close(); } } 

		public class response : Sproto.SprotoTypeBase
		{
			public response() : base(max_field_count) {
			}
			public response(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _error_code;
			public long error_code {
				get { return _error_code; }
				set { has_field.set_field((int)_Fields.error_code, true); _error_code = value;}
			}

			public bool HasError_code {
				get { return has_field.has_field((int)_Fields.error_code); }
			}

			/// <summary>
			/// List of concessional_gift on tag 1. The setter stores the reference it is given and
			/// marks presence, so a later change to that list object shows up in the next encode.
			/// </summary>
			private List<concessional_gift> _buy_record;
			public List<concessional_gift> buy_record {
				get { return _buy_record; }
				set { has_field.set_field((int)_Fields.buy_record, true); _buy_record = value;}
			}

			public bool HasBuy_record {
				get { return has_field.has_field((int)_Fields.buy_record); }
			}

			private long _popup_count;
			public long popup_count {
				get { return _popup_count; }
				set { has_field.set_field((int)_Fields.popup_count, true); _popup_count = value;}
			}

			public bool HasPopup_count {
				get { return has_field.has_field((int)_Fields.popup_count); }
			}

			private enum _Fields
			{
				error_code = 0, 
				buy_record = 1, 
				popup_count = 2, 
			}
			private static int max_field_count = (int)_Fields.popup_count + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.buy_record:
							// Each occurrence of tag 1 assigns a new list from read_obj_list, so a
							// repeated tag replaces the earlier list rather than appending to it.
							buy_record = deserialize.read_obj_list<concessional_gift>();
							break;
						case (int)_Fields.popup_count:
							popup_count = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.buy_record) ) {
					// The whole list goes out under the single tag 1 via write_obj with its
					// element type; if the property was never assigned, tag 1 is omitted.
					serialize.write_obj<concessional_gift>(buy_record, (int)_Fields.buy_record);
				}
				if( has_field.has_field((int)_Fields.popup_count) ) {
					serialize.write_integer(popup_count, (int)_Fields.popup_count);
				}
				return serialize.close(); } } }


	/// <summary>
	/// Another fieldless request, paired with a response that holds an error code and one counter.
	/// </summary>
	public class req_concessional_gift_popup
	{
		/// <summary>
		/// Encodes to an empty message and reads no fields, like the other fieldless requests in
		/// this namespace.
		/// </summary>
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private enum _Fields
			{
			}
			/// <summary>
			/// Zero because the enum has no members.
			/// </summary>
			private static int max_field_count = 0;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				return serialize.close(); } } 

		/// <summary>
		/// Tags are error_code 0 and popup_count 1, so max_field_count is 2.
		/// </summary>
		public class response : Sproto.SprotoTypeBase
		{
			public response() : base(max_field_count) {
			}
			public response(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _error_code;
			public long error_code {
				get { return _error_code; }
				set { has_field.set_field((int)_Fields.error_code, true); _error_code = value;}
			}

			public bool HasError_code {
				get { return has_field.has_field((int)_Fields.error_code); }
			}

			/// <summary>
			/// popup_count is tag 1 here but tag 2 in the info response; the position within each
			/// class decides the tag, not the name.
			/// </summary>
			private long _popup_count;
			public long popup_count {
				get { return _popup_count; }
				set { has_field.set_field((int)_Fields.popup_count, true); _popup_count = value;}
			}

			public bool HasPopup_count {
				get { return has_field.has_field((int)_Fields.popup_count); }
			}

			private enum _Fields
			{
				error_code = 0, 
				popup_count = 1, 
			}
			private static int max_field_count = (int)_Fields.popup_count + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.popup_count:
							popup_count = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			/// <summary>
			/// Example: with error_code = 0 and popup_count = 3 both assigned, two fields are
			/// written, tag 0 then tag 1; leaving error_code unassigned writes tag 1 alone.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.popup_count) ) {
					serialize.write_integer(popup_count, (int)_Fields.popup_count);
				}
				return serialize.close(); } } }


	/// <summary>
	/// Fieldless request whose response returns an error code and a list of control_func entries.
	/// </summary>
	public class req_control_function_show_list
	{
		/// <summary>
		/// No fields, so this request always encodes to an empty message.
		/// </summary>
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private enum _Fields
			{
			}
			private static int max_field_count = 0;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				return serialize.close(); } } 

		public class response : Sproto.SprotoTypeBase
		{
			public response() : base(max_field_count) {
			}
			public response(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _error_code;
			public long error_code {
				get { return _error_code; }
				set { has_field.set_field((int)_Fields.error_code, true); _error_code = value;}
			}

			public bool HasError_code {
				get { return has_field.has_field((int)_Fields.error_code); }
			}

			/// <summary>
			/// The control_func list sits on tag 1; an unassigned list leaves HasFuncs false and
			/// the tag out of the encoding.
			/// </summary>
			private List<control_func> _funcs;
			public List<control_func> funcs {
				get { return _funcs; }
				set { has_field.set_field((int)_Fields.funcs, true); _funcs = value;}
			}

			public bool HasFuncs {
				get { return has_field.has_field((int)_Fields.funcs); }
			}

			private enum _Fields
			{
				error_code = 0, 
				funcs = 1, 
			}
			/// <summary>
			/// funcs is tag 1, giving 2 presence slots.
			/// </summary>
			private static int max_field_count = (int)_Fields.funcs + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.funcs:
							// read_obj_list is given the element type, so the deserializer builds
							// control_func instances for every entry in the list.
							funcs = deserialize.read_obj_list<control_func>();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.funcs) ) {
					// Written only when present, as one field holding the whole list.
					serialize.write_obj<control_func>(funcs, (int)_Fields.funcs);
				}
				return serialize.close(); } } }


	/// <summary>
	/// The request carries one id; the response returns an error code, that id and a total_crystal
	/// string.
	/// </summary>
	public class req_daily_red_packet_task_award
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			/// <summary>
			/// Tag 0, the request's only field.
			/// </summary>
			private long _id;
			public long id {
				get { return _id; }
				set { has_field.set_field((int)_Fields.id, true); _id = value;}
			}

			public bool HasId {
				get { return has_field.has_field((int)_Fields.id); }
			}

			private enum _Fields
			{
				id = 0, 
			}
			private static int max_field_count = (int)_Fields.id + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.id:
							id = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.id) ) {
					serialize.write_integer(id, (int)_Fields.id);
				}
				return serialize.close(); } } 

		public class response : Sproto.SprotoTypeBase
		{
			public response() : base(max_field_count) {
			}
			public response(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _error_code;
			public long error_code {
				get { return _error_code; }
				set { has_field.set_field((int)_Fields.error_code, true); _error_code = value;}
			}

			public bool HasError_code {
				get { return has_field.has_field((int)_Fields.error_code); }
			}

			private long _id;
			public long id {
				get { return _id; }
				set { has_field.set_field((int)_Fields.id, true); _id = value;}
			}

			public bool HasId {
				get { return has_field.has_field((int)_Fields.id); }
			}

			/// <summary>
			/// Typed as string and read with read_string, so it is not a number on the wire; any
			/// numeric use needs a conversion outside this class.
			/// </summary>
			private string _total_crystal;
			public string total_crystal {
				get { return _total_crystal; }
				set { has_field.set_field((int)_Fields.total_crystal, true); _total_crystal = value;}
			}

			public bool HasTotal_crystal {
				get { return has_field.has_field((int)_Fields.total_crystal); }
			}

			private enum _Fields
			{
				error_code = 0, 
				id = 1, 
				total_crystal = 2, 
			}
			/// <summary>
			/// total_crystal is tag 2, giving 3 presence slots.
			/// </summary>
			private static int max_field_count = (int)_Fields.total_crystal + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.id:
							id = deserialize.read_integer();
							break;
						case (int)_Fields.total_crystal:
							// Same setter path as the other fields, so the string counts as
							// present from here on.
							total_crystal = deserialize.read_string();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.id) ) {
					serialize.write_integer(id, (int)_Fields.id);
				}
				if( has_field.has_field((int)_Fields.total_crystal) ) {
					serialize.write_string(total_crystal, (int)_Fields.total_crystal);
				}
				return serialize.close(); } } }


	/// <summary>
	/// Fieldless request whose response returns an error code and a list of new_task_info entries.
	/// </summary>
	public class req_daily_red_packet_task_info
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private enum _Fields
			{
			}
			/// <summary>
			/// Zero slots because nothing is declared.
			/// </summary>
			private static int max_field_count = 0;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				return serialize.close(); } } 

		public class response : Sproto.SprotoTypeBase
		{
			public response() : base(max_field_count) {
			}
			public response(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _error_code;
			public long error_code {
				get { return _error_code; }
				set { has_field.set_field((int)_Fields.error_code, true); _error_code = value;}
			}

			public bool HasError_code {
				get { return has_field.has_field((int)_Fields.error_code); }
			}

			/// <summary>
			/// Tag 1 holds the whole list; the setter keeps the reference it is given.
			/// </summary>
			private List<new_task_info> _task_info;
			public List<new_task_info> task_info {
				get { return _task_info; }
				set { has_field.set_field((int)_Fields.task_info, true); _task_info = value;}
			}

			public bool HasTask_info {
				get { return has_field.has_field((int)_Fields.task_info); }
			}

			private enum _Fields
			{
				error_code = 0, 
				task_info = 1, 
			}
			private static int max_field_count = (int)_Fields.task_info + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.task_info:
							// A repeated tag 1 would replace the list that was read earlier.
							task_info = deserialize.read_obj_list<new_task_info>();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.task_info) ) {
					serialize.write_obj<new_task_info>(task_info, (int)_Fields.task_info);
				}
				return serialize.close(); } } }


	/// <summary>
	/// Fieldless request whose response holds an error code and three counters.
	/// </summary>
	public class req_ever_mode_info
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private enum _Fields
			{
			}
			private static int max_field_count = 0;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				return serialize.close(); } } 

		public class response : Sproto.SprotoTypeBase
		{
			public response() : base(max_field_count) {
			}
			public response(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _error_code;
			public long error_code {
				get { return _error_code; }
				set { has_field.set_field((int)_Fields.error_code, true); _error_code = value;}
			}

			public bool HasError_code {
				get { return has_field.has_field((int)_Fields.error_code); }
			}

			/// <summary>
			/// use_bubble_count on tag 1 and daily_bubble_count on tag 2 are independent; this
			/// class neither relates nor checks one against the other.
			/// </summary>
			private long _use_bubble_count;
			public long use_bubble_count {
				get { return _use_bubble_count; }
				set { has_field.set_field((int)_Fields.use_bubble_count, true); _use_bubble_count = value;}
			}

			public bool HasUse_bubble_count {
				get { return has_field.has_field((int)_Fields.use_bubble_count); }
			}

			private long _daily_bubble_count;
			public long daily_bubble_count {
				get { return _daily_bubble_count; }
				set { has_field.set_field((int)_Fields.daily_bubble_count, true); _daily_bubble_count = value;}
			}

			public bool HasDaily_bubble_count {
				get { return has_field.has_field((int)_Fields.daily_bubble_count); }
			}

			private long _score;
			public long score {
				get { return _score; }
				set { has_field.set_field((int)_Fields.score, true); _score = value;}
			}

			public bool HasScore {
				get { return has_field.has_field((int)_Fields.score); }
			}
			/// <summary>
			/// Four tags, 0 through 3; score is last, so max_field_count is 3 + 1 = 4.
			/// </summary>
			private enum _Fields
			{
				error_code = 0, 
				use_bubble_count = 1, 
				daily_bubble_count = 2, 
				score = 3, 
			}
			private static int max_field_count = (int)_Fields.score + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.use_bubble_count:
							use_bubble_count = deserialize.read_integer();
							break;
						case (int)_Fields.daily_bubble_count:
							daily_bubble_count = deserialize.read_integer();
							break;
						case (int)_Fields.score:
							score = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			/// <summary>
			/// Up to four writes, each guarded by its presence bit, so any subset of the fields may
			/// be sent.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.use_bubble_count) ) {
					serialize.write_integer(use_bubble_count, (int)_Fields.use_bubble_count);
				}
				if( has_field.has_field((int)_Fields.daily_bubble_count) ) {
					serialize.write_integer(daily_bubble_count, (int)_Fields.daily_bubble_count);
				}
				if( has_field.has_field((int)_Fields.score) ) {
					serialize.write_integer(score, (int)_Fields.score);
				}
				return serialize.close(); } } }


	/// <summary>
	/// The request carries one id; the response returns an error code, the id, popup_count and
	/// is_buy.
	/// </summary>
	public class req_first_gift
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _id;
			public long id {
				get { return _id; }
				set { has_field.set_field((int)_Fields.id, true); _id = value;}
			}

			public bool HasId {
				get { return has_field.has_field((int)_Fields.id); }
			}

			private enum _Fields
			{
				id = 0, 
			}
			/// <summary>
			/// id is the only member, so 1 slot.
			/// </summary>
			private static int max_field_count = (int)_Fields.id + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.id:
							id = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.id) ) {
					serialize.write_integer(id, (int)_Fields.id);
				}
				return serialize.close(); } } 

		public class response : Sproto.SprotoTypeBase
		{
			public response() : base(max_field_count) {
			}
			public response(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _error_code;
			public long error_code {
				get { return _error_code; }
				set { has_field.set_field((int)_Fields.error_code, true); _error_code = value;}
			}

			public bool HasError_code {
				get { return has_field.has_field((int)_Fields.error_code); }
			}

			private long _id;
			public long id {
				get { return _id; }
				set { has_field.set_field((int)_Fields.id, true); _id = value;}
			}

			public bool HasId {
				get { return has_field.has_field((int)_Fields.id); }
			}

			private long _popup_count;
			public long popup_count {
				get { return _popup_count; }
				set { has_field.set_field((int)_Fields.popup_count, true); _popup_count = value;}
			}

			public bool HasPopup_count {
				get { return has_field.has_field((int)_Fields.popup_count); }
			}

			/// <summary>
			/// Declared as long and decoded with read_integer, not as a bool; this class does not
			/// restrict it to 0 or 1.
			/// </summary>
			private long _is_buy;
			public long is_buy {
				get { return _is_buy; }
				set { has_field.set_field((int)_Fields.is_buy, true); _is_buy = value;}
			}

			public bool HasIs_buy {
				get { return has_field.has_field((int)_Fields.is_buy); }
			}

			private enum _Fields
			{
				error_code = 0, 
				id = 1, 
				popup_count = 2, 
				is_buy = 3, 
			}
			/// <summary>
			/// is_buy is the last member at 3, giving 4 presence slots.
			/// </summary>
			private static int max_field_count = (int)_Fields.is_buy + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.id:
							id = deserialize.read_integer();
							break;
						case (int)_Fields.popup_count:
							popup_count = deserialize.read_integer();
							break;
						case (int)_Fields.is_buy:
							// Like every case here, this goes through the setter so HasIs_buy
							// becomes true.
							is_buy = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.id) ) {
					serialize.write_integer(id, (int)_Fields.id);
				}
				if( has_field.has_field((int)_Fields.popup_count) ) {
					serialize.write_integer(popup_count, (int)_Fields.popup_count);
				}
				if( has_field.has_field((int)_Fields.is_buy) ) {
					serialize.write_integer(is_buy, (int)_Fields.is_buy);
				}
				return serialize.close(); } } }


	/// <summary>
	/// Same field layout as req_concessional_gift_buy: an id goes in, and an error code, the id and
	/// out_trade_no come back. The two are separate types, so a change to one leaves the other
	/// unchanged.
	/// </summary>
	public class req_first_gift_buy
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _id;
			public long id {
				get { return _id; }
				set { has_field.set_field((int)_Fields.id, true); _id = value;}
			}

			public bool HasId {
				get { return has_field.has_field((int)_Fields.id); }
			}

			private enum _Fields
			{
				id = 0, 
			}
			/// <summary>
			/// Single tag 0, so max_field_count is 1.
			/// </summary>
			private static int max_field_count = (int)_Fields.id + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.id:
							id = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.id) ) {
					serialize.write_integer(id, (int)_Fields.id);
				}
				return serialize.close(); } } 

		public class response : Sproto.SprotoTypeBase
		{
			public response() : base(max_field_count) {
			}
			public response(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _error_code;
			public long error_code {
				get { return _error_code; }
				set { has_field.set_field((int)_Fields.error_code, true); _error_code = value;}
			}

			public bool HasError_code {
				get { return has_field.has_field((int)_Fields.error_code); }
			}

			private long _id;
			public long id {
				get { return _id; }
				set { has_field.set_field((int)_Fields.id, true); _id = value;}
			}

			public bool HasId {
				get { return has_field.has_field((int)_Fields.id); }
			}

			private string _out_trade_no;
			public string out_trade_no {
				get { return _out_trade_no; }
				set { has_field.set_field((int)_Fields.out_trade_no, true); _out_trade_no = value;}
			}

			public bool HasOut_trade_no {
				get { return has_field.has_field((int)_Fields.out_trade_no); }
			}

			private enum _Fields
			{
				error_code = 0, 
				id = 1, 
				out_trade_no = 2, 
			}
			/// <summary>
			/// out_trade_no is tag 2, giving 3 slots.
			/// </summary>
			private static int max_field_count = (int)_Fields.out_trade_no + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.id:
							id = deserialize.read_integer();
							break;
						case (int)_Fields.out_trade_no:
							out_trade_no = deserialize.read_string();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.id) ) {
					serialize.write_integer(id, (int)_Fields.id);
				}
				if( has_field.has_field((int)_Fields.out_trade_no) ) {
					serialize.write_string(out_trade_no, (int)_Fields.out_trade_no);
				}
				return serialize.close(); } } }


	/// <summary>
	/// Fieldless request whose response returns an error code and a list of user_info_level
	/// entries.
	/// </summary>
	public class req_get_user_info
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private enum _Fields
			{
			}
			/// <summary>
			/// Zero because the request has no fields.
			/// </summary>
			private static int max_field_count = 0;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				return serialize.close(); } } 

		public class response : Sproto.SprotoTypeBase
		{
			public response() : base(max_field_count) {
			}
			public response(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _error_code;
			public long error_code {
				get { return _error_code; }
				set { has_field.set_field((int)_Fields.error_code, true); _error_code = value;}
			}

			public bool HasError_code {
				get { return has_field.has_field((int)_Fields.error_code); }
			}

			/// <summary>
			/// Though it holds many entries, level occupies the single tag 1.
			/// </summary>
			private List<user_info_level> _level;
			public List<user_info_level> level {
				get { return _level; }
				set { has_field.set_field((int)_Fields.level, true); _level = value;}
			}

			public bool HasLevel {
				get { return has_field.has_field((int)_Fields.level); }
			}

			private enum _Fields
			{
				error_code = 0, 
				level = 1, 
			}
			private static int max_field_count = (int)_Fields.level + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.level:
							level = deserialize.read_obj_list<user_info_level>();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.level) ) {
					serialize.write_obj<user_info_level>(level, (int)_Fields.level);
				}
				return serialize.close(); } } }


	/// <summary>
	/// The request carries two strings and the response only an error code.
	/// </summary>
	public class req_huawei_pay_finish
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			/// <summary>
			/// purchase_token is tag 0 and product_id is tag 1; both are strings and each is
			/// encoded only if assigned.
			/// </summary>
			private string _purchase_token;
			public string purchase_token {
				get { return _purchase_token; }
				set { has_field.set_field((int)_Fields.purchase_token, true); _purchase_token = value;}
			}

			public bool HasPurchase_token {
				get { return has_field.has_field((int)_Fields.purchase_token); }
			}

			private string _product_id;
			public string product_id {
				get { return _product_id; }
				set { has_field.set_field((int)_Fields.product_id, true); _product_id = value;}
			}

			public bool HasProduct_id {
				get { return has_field.has_field((int)_Fields.product_id); }
			}

			private enum _Fields
			{
				purchase_token = 0, 
				product_id = 1, 
			}
			private static int max_field_count = (int)_Fields.product_id + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.purchase_token:
							// Both fields are read with read_string, matching write_string in
							// encode.
							purchase_token = deserialize.read_string();
							break;
						case (int)_Fields.product_id:
							product_id = deserialize.read_string();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.purchase_token) ) {
					serialize.write_string(purchase_token, (int)_Fields.purchase_token);
				}
				if( has_field.has_field((int)_Fields.product_id) ) {
					serialize.write_string(product_id, (int)_Fields.product_id);
				}
				return serialize.close(); } } 

		/// <summary>
		/// Holds only error_code, so max_field_count is 0 + 1 = 1.
		/// </summary>
		public class response : Sproto.SprotoTypeBase
		{
			public response() : base(max_field_count) {
			}
			public response(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _error_code;
			public long error_code {
				get { return _error_code; }
				set { has_field.set_field((int)_Fields.error_code, true); _error_code = value;}
			}

			public bool HasError_code {
				get { return has_field.has_field((int)_Fields.error_code); }
			}

			private enum _Fields
			{
				error_code = 0, 
			}
			private static int max_field_count = (int)_Fields.error_code + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			/// <summary>
			/// Writes at most one field; when error_code is unassigned, the encoded message
			/// contains no fields.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				return serialize.close(); } } }
}
