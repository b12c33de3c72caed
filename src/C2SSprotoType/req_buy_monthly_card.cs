/*
 * Defines the req_buy_monthly_card message pair: the request carries one integer, id, under tag 0,
 * and the response carries error_code as an integer under tag 0 and out_trade_no as a string under
 * tag 1. Request and response each number their tags in their own _Fields enum, so both have a tag
 * 0, and it names a different field in each.
 */
namespace C2SSprotoType
{
	public class req_buy_monthly_card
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
				// Setting id marks tag 0 present; without a set, encode writes an empty request
				// and HasId stays false.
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
			/// id is the only tag, 0, so the count is 1.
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
				out_trade_no = 1, 
			}
			/// <summary>
			/// out_trade_no is tag 1, so the count is 2.
			/// </summary>
			private static int max_field_count = (int)_Fields.out_trade_no + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.out_trade_no:
							// out_trade_no is read as a string, unlike error_code, which is read
							// as an integer.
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
				// out_trade_no is written after error_code, in tag order, and only when it was set
				// or decoded.
				if( has_field.has_field((int)_Fields.out_trade_no) ) {
					serialize.write_string(out_trade_no, (int)_Fields.out_trade_no);
				}
				return serialize.close(); } }
	}
}
