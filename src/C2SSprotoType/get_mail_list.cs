/*
 * Message types for a call with an empty request and a response holding only an error code and an
 * error message. The response decodes tags 0 and 1 from a buffer passed to its constructor. It can
 * also be filled through setters before encode, which writes just the flagged tags.
 */
using Sproto;

namespace C2SSprotoType
{
	public class get_mail_list{
	public get_mail_list(){}

	// sm->c
	public class response: SprotoTypeBase{
		private static int max_field_count = 2;
		public response() : base(max_field_count) {}
		public response(byte[] buffer) : base(max_field_count, buffer) {
			decode();
		}

		protected override void decode() {
			int tag = -1;
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
					case 0:
						error_code = deserialize.read_integer();
						break;
					case 1:
						error_msg = deserialize.read_string();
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
			return this.serialize.close ();
		}


		private long _error_code;
		public long error_code {
			set {
				this.has_field.set_field (0, true);
				this._error_code = value;
			}
			// Yields 0 when the field is absent; HasError_code reports whether tag 0 was actually
			// set or received.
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
			// Null unless tag 1 was received or set.
			get{ return this._error_msg; }
		}
		public bool HasError_msg {
			get {
				return this.has_field.has_field (1);
			}
		}
	}
	// c->sm
	public class request : SprotoTypeBase{
		private static int max_field_count = 0;
		public request() : base(max_field_count) {}
		public request(byte[] buffer) : base(max_field_count, buffer) {
			decode();
		}

		/// <summary>
		/// Every tag in the buffer goes to the default branch and is skipped, leaving the request
		/// empty.
		/// </summary>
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
