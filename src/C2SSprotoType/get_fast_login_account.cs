/*
 * Message types for a call whose request has no fields and whose response carries an error code,
 * an error message, an openid string and a token string. The response can be built from received
 * bytes, which the constructor decodes at once, or assembled through setters for encoding. Setters
 * mark their tag in has_field. encode checks those marks in tag order 0 to 3 and writes only the
 * fields that were set.
 */
using Sproto;

namespace C2SSprotoType
{
	public class get_fast_login_account{
	public get_fast_login_account(){}

	// sm->c
	public class response: SprotoTypeBase{
		private static int max_field_count = 4;
		public response() : base(max_field_count) {}
		public response(byte[] buffer) : base(max_field_count, buffer) {
			decode();
		}

		protected override void decode() {
			int tag = -1;
			// Fields arrive in any order, keyed by tag. Unrecognised tags are consumed by
			// read_unknow_data so the loop can go on to the next tag.
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
					case 0:
						error_code = deserialize.read_integer();
						break;
					case 1:
						error_msg = deserialize.read_string();
						break;
					case 2:
						openid = deserialize.read_string();
						break;
					case 3:
						token = deserialize.read_string();
						break;
					default:
						deserialize.read_unknow_data();
						break;
				}
			}
		}

	public override int encode (SprotoStream stream) {
			this.serialize.open (stream);
			if (has_field.has_field(0)) {
				this.serialize.write_integer (error_code, 0);
			}
			if (has_field.has_field(1)) {
				this.serialize.write_string (error_msg, 1);
			}
			// For example, with only error_code and token set, encode writes tags 0 and 3 and
			// skips 1 and 2.
			if (has_field.has_field(2)) {
				this.serialize.write_string (openid, 2);
			}
			if (has_field.has_field(3)) {
				this.serialize.write_string (token, 3);
			}
			return this.serialize.close ();
		}


		private long _error_code;
		public long error_code {
			set {
				this.has_field.set_field (0, true);
				this._error_code = value;
			}
			get{ return this._error_code; }
		}
		public bool HasError_code {
			get {
				return this.has_field.has_field (0);
			}
		}
		private string _error_msg;
		public string error_msg {
			set {
				this.has_field.set_field (1, true);
				this._error_msg = value;
			}
			get{ return this._error_msg; }
		}
		public bool HasError_msg {
			get {
				return this.has_field.has_field (1);
			}
		}
		//openid 换取后的值
		private string _openid;
		public string openid {
			set {
				this.has_field.set_field (2, true);
				this._openid = value;
			}
			get{ return this._openid; }
		}
		public bool HasOpenid {
			get {
				return this.has_field.has_field (2);
			}
		}
		//token 换取后的值
		private string _token;
		public string token {
			set {
				this.has_field.set_field (3, true);
				this._token = value;
			}
			get{ return this._token; }
		}
		public bool HasToken {
			get {
				return this.has_field.has_field (3);
			}
		}
	}
	// c->sm
	public class request : SprotoTypeBase{
		/// <summary>
		/// No tags are defined, so encode emits an empty message and decode discards whatever tags
		/// the buffer holds.
		/// </summary>
		private static int max_field_count = 0;
		public request() : base(max_field_count) {}
		public request(byte[] buffer) : base(max_field_count, buffer) {
			decode();
		}

		protected override void decode() {
			int tag = -1;
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
					default:
						deserialize.read_unknow_data();
						break;
				}
			}
		}

	public override int encode (SprotoStream stream) {
			this.serialize.open (stream);
			return this.serialize.close ();
		}

	}
}
}
