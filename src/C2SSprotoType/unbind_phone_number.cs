/*
 * Defines a request carrying two strings, phone_number and code, and a response with an integer
 * error_code and a string error_msg. Both bodies mark a field present when its setter runs and
 * emit only present fields from encode. They decode by reading tags until read_tag returns -1,
 * skipping tags outside their enum.
 */
namespace C2SSprotoType
{
	public class unbind_phone_number
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			/// <summary>
			/// Both request fields are strings at tags 0 and 1; a request with only phone_number
			/// set encodes just tag 0.
			/// </summary>
			private string _phone_number;
			public string phone_number {
				get { return _phone_number; }
				set { has_field.set_field((int)_Fields.phone_number, true); _phone_number = value;}
			}

			public bool HasPhone_number {
				get { return has_field.has_field((int)_Fields.phone_number); }
			}

			private string _code;
			public string code {
				get { return _code; }
				set { has_field.set_field((int)_Fields.code, true); _code = value;}
			}

			public bool HasCode {
				get { return has_field.has_field((int)_Fields.code); }
			}

			private enum _Fields
			{
				phone_number = 0, 
				code = 1, 
			}
			/// <summary>
			/// Two tags give 1 + 1 = 2.
			/// </summary>
			private static int max_field_count = (int)_Fields.code + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.phone_number:
							phone_number = deserialize.read_string();
							break;
						case (int)_Fields.code:
							code = deserialize.read_string();
							break;
						// Tags beyond 1 are not fields of this request, so they are consumed by
						// read_unknow_data and the loop carries on.
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.phone_number) ) {
					serialize.write_string(phone_number, (int)_Fields.phone_number);
				}
				if( has_field.has_field((int)_Fields.code) ) {
					serialize.write_string(code, (int)_Fields.code);
				}
				return serialize.close(); } }

		public class response : Sproto.SprotoTypeBase
		{
			public response() : base(max_field_count) {
			}
			public response(byte[] buffer) : base(max_field_count, buffer) {
				// A buffer passed here is decoded immediately into error_code and error_msg.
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
			/// error_msg stays null, with HasError_msg false, when the response buffer omits tag 1.
			/// </summary>
			private string _error_msg;
			public string error_msg {
				get { return _error_msg; }
				set { has_field.set_field((int)_Fields.error_msg, true); _error_msg = value;}
			}

			public bool HasError_msg {
				get { return has_field.has_field((int)_Fields.error_msg); }
			}

			private enum _Fields
			{
				error_code = 0, 
				error_msg = 1, 
			}
			/// <summary>
			/// Two tags give 1 + 1 = 2.
			/// </summary>
			private static int max_field_count = (int)_Fields.error_msg + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.error_msg:
							error_msg = deserialize.read_string();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				// Encode order follows the tags: error_code first, then error_msg.
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.error_msg) ) {
					serialize.write_string(error_msg, (int)_Fields.error_msg);
				}
				return serialize.close(); } }
	}
}
