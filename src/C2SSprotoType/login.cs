/*
 * Defines the login message pair. The request holds six strings under tags 0 to 5, and the
 * response holds error_code as an integer plus three strings. A message built in code has no
 * fields present until their setters run, and encode writes only the present ones. A message built
 * from a buffer decodes in its constructor, and decoding sets fields through the same setters, so
 * they count as present. The two classes number their tags independently.
 */
namespace C2SSprotoType
{
	// device_info, extra and the reply's user_info are JSON text.
	public class login
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			/// <summary>
			/// decode runs only after the base constructor has taken the buffer, so the fields are
			/// filled before the constructor returns.
			/// </summary>
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private string _account_type;
			public string account_type {
				get { return _account_type; }
				// The presence bit is set before the value is stored, and every string property
				// here follows the same pattern with its own tag.
				set { has_field.set_field((int)_Fields.account_type, true); _account_type = value;}
			}

			public bool HasAccount_type {
				get { return has_field.has_field((int)_Fields.account_type); }
			}

			private string _openid;
			public string openid {
				get { return _openid; }
				set { has_field.set_field((int)_Fields.openid, true); _openid = value;}
			}

			public bool HasOpenid {
				get { return has_field.has_field((int)_Fields.openid); }
			}

			private string _token;
			public string token {
				get { return _token; }
				set { has_field.set_field((int)_Fields.token, true); _token = value;}
			}

			public bool HasToken {
				get { return has_field.has_field((int)_Fields.token); }
			}

			private string _appver;
			public string appver {
				get { return _appver; }
				set { has_field.set_field((int)_Fields.appver, true); _appver = value;}
			}

			public bool HasAppver {
				get { return has_field.has_field((int)_Fields.appver); }
			}

			private string _device_info;
			public string device_info {
				get { return _device_info; }
				set { has_field.set_field((int)_Fields.device_info, true); _device_info = value;}
			}

			public bool HasDevice_info {
				get { return has_field.has_field((int)_Fields.device_info); }
			}

			private string _extra;
			public string extra {
				get { return _extra; }
				set { has_field.set_field((int)_Fields.extra, true); _extra = value;}
			}

			public bool HasExtra {
				get { return has_field.has_field((int)_Fields.extra); }
			}

			/// <summary>
			/// decode and encode use these values directly as the wire tags, so renumbering one
			/// changes what is encoded and how incoming tags are read.
			/// </summary>
			private enum _Fields
			{
				account_type = 0, 
				openid = 1, 
				token = 2, 
				appver = 3, 
				device_info = 4, 
				extra = 5, 
			}
			/// <summary>
			/// extra is the highest tag, 5, so six slots are passed to the base.
			/// </summary>
			private static int max_field_count = (int)_Fields.extra + 1;

			protected override void decode() {
				int tag = -1;
				// The loop stops when read_tag gives -1; tags 0 to 5 are each read as a string,
				// and any other tag is passed to read_unknow_data.
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.account_type:
							account_type = deserialize.read_string();
							break;
						case (int)_Fields.openid:
							openid = deserialize.read_string();
							break;
						case (int)_Fields.token:
							token = deserialize.read_string();
							break;
						case (int)_Fields.appver:
							appver = deserialize.read_string();
							break;
						case (int)_Fields.device_info:
							device_info = deserialize.read_string();
							break;
						case (int)_Fields.extra:
							extra = deserialize.read_string();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			/// <summary>
			/// Each present field is written under its own tag in ascending order; for example, a
			/// request with only openid and token set writes tags 1 and 2 and nothing for 0, 3, 4
			/// or 5.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.account_type) ) {
					serialize.write_string(account_type, (int)_Fields.account_type);
				}
				if( has_field.has_field((int)_Fields.openid) ) {
					serialize.write_string(openid, (int)_Fields.openid);
				}
				if( has_field.has_field((int)_Fields.token) ) {
					serialize.write_string(token, (int)_Fields.token);
				}
				if( has_field.has_field((int)_Fields.appver) ) {
					serialize.write_string(appver, (int)_Fields.appver);
				}
				if( has_field.has_field((int)_Fields.device_info) ) {
					serialize.write_string(device_info, (int)_Fields.device_info);
				}
				if( has_field.has_field((int)_Fields.extra) ) {
					serialize.write_string(extra, (int)_Fields.extra);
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

			private string _error_msg;
			public string error_msg {
				get { return _error_msg; }
				set { has_field.set_field((int)_Fields.error_msg, true); _error_msg = value;}
			}

			public bool HasError_msg {
				get { return has_field.has_field((int)_Fields.error_msg); }
			}

			private string _user_info;
			public string user_info {
				get { return _user_info; }
				set { has_field.set_field((int)_Fields.user_info, true); _user_info = value;}
			}

			public bool HasUser_info {
				get { return has_field.has_field((int)_Fields.user_info); }
			}

			/// <summary>
			/// token is tag 3 in the response but tag 2 in the request; the enums are separate, so
			/// the same name can sit at a different tag.
			/// </summary>
			private string _token;
			public string token {
				get { return _token; }
				set { has_field.set_field((int)_Fields.token, true); _token = value;}
			}

			public bool HasToken {
				get { return has_field.has_field((int)_Fields.token); }
			}

			private enum _Fields
			{
				error_code = 0, 
				error_msg = 1, 
				user_info = 2, 
				token = 3, 
			}
			/// <summary>
			/// token is the highest tag, 3, so the count is 4.
			/// </summary>
			private static int max_field_count = (int)_Fields.token + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							// error_code is the only integer field in login and is read with
							// read_integer; all the other fields are strings.
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.error_msg:
							error_msg = deserialize.read_string();
							break;
						case (int)_Fields.user_info:
							user_info = deserialize.read_string();
							break;
						case (int)_Fields.token:
							token = deserialize.read_string();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.error_msg) ) {
					serialize.write_string(error_msg, (int)_Fields.error_msg);
				}
				if( has_field.has_field((int)_Fields.user_info) ) {
					serialize.write_string(user_info, (int)_Fields.user_info);
				}
				if( has_field.has_field((int)_Fields.token) ) {
					serialize.write_string(token, (int)_Fields.token);
				}
				return serialize.close(); } }
	}
}
