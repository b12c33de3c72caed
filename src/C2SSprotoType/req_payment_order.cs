/*
 * Describes an exchange in which the request names two integer choices, pay_sdk_type and pay_mode,
 * plus an out_trade_no string, and the response returns an error code and an order_info string.
 * Integers go through read_integer/write_integer and strings through read_string/write_string, so
 * the wire type of each tag is fixed by which pair its case uses. Presence bits raised by the
 * setters decide which fields encode emits. Decode reassigns through the same setters, so received
 * fields report Has... as true.
 */
namespace C2SSprotoType
{
	public class req_payment_order
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _pay_sdk_type;
			public long pay_sdk_type {
				get { return _pay_sdk_type; }
				set { has_field.set_field((int)_Fields.pay_sdk_type, true); _pay_sdk_type = value;}
			}

			public bool HasPay_sdk_type {
				get { return has_field.has_field((int)_Fields.pay_sdk_type); }
			}

			private long _pay_mode;
			public long pay_mode {
				get { return _pay_mode; }
				set { has_field.set_field((int)_Fields.pay_mode, true); _pay_mode = value;}
			}

			public bool HasPay_mode {
				get { return has_field.has_field((int)_Fields.pay_mode); }
			}

			private string _out_trade_no;
			/// <summary>
			/// A null or empty string still counts as present once assigned; HasOut_trade_no only
			/// reflects whether the setter ran.
			/// </summary>
			public string out_trade_no {
				get { return _out_trade_no; }
				set { has_field.set_field((int)_Fields.out_trade_no, true); _out_trade_no = value;}
			}

			public bool HasOut_trade_no {
				get { return has_field.has_field((int)_Fields.out_trade_no); }
			}

			private enum _Fields
			{
				pay_sdk_type = 0, 
				pay_mode = 1, 
				out_trade_no = 2, 
			}
			/// <summary>
			/// Three tags, 0 to 2, give a count of 2 + 1 = 3.
			/// </summary>
			private static int max_field_count = (int)_Fields.out_trade_no + 1;

			protected override void decode() {
				int tag = -1;
				// read_tag yields -1 when no tags remain. Tags absent from the buffer leave their
				// field at its default (0 or null) with its presence bit clear.
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.pay_sdk_type:
							pay_sdk_type = deserialize.read_integer();
							break;
						case (int)_Fields.pay_mode:
							pay_mode = deserialize.read_integer();
							break;
						case (int)_Fields.out_trade_no:
							out_trade_no = deserialize.read_string();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				// Each write is guarded by its bit, so a request built with only pay_mode set
				// encodes a single tag, 1.
				if( has_field.has_field((int)_Fields.pay_sdk_type) ) {
					serialize.write_integer(pay_sdk_type, (int)_Fields.pay_sdk_type);
				}
				if( has_field.has_field((int)_Fields.pay_mode) ) {
					serialize.write_integer(pay_mode, (int)_Fields.pay_mode);
				}
				if( has_field.has_field((int)_Fields.out_trade_no) ) {
					serialize.write_string(out_trade_no, (int)_Fields.out_trade_no);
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

			/// <summary>
			/// order_info is read and written as a string; changing its type would need matching
			/// edits in both decode and encode.
			/// </summary>
			private string _order_info;
			public string order_info {
				get { return _order_info; }
				set { has_field.set_field((int)_Fields.order_info, true); _order_info = value;}
			}

			public bool HasOrder_info {
				get { return has_field.has_field((int)_Fields.order_info); }
			}

			private enum _Fields
			{
				error_code = 0, 
				order_info = 1, 
			}
			private static int max_field_count = (int)_Fields.order_info + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.order_info:
							order_info = deserialize.read_string();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.order_info) ) {
					serialize.write_string(order_info, (int)_Fields.order_info);
				}
				return serialize.close(); } }
	}
}
