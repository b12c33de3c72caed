/*
 * Message types for a call that takes no arguments and answers with an error code, an error
 * message and a list of mail guid strings. The outer class only groups the nested request and
 * response types. Each nested type is built either with the empty constructor for sending, or from
 * a byte buffer that the constructor decodes at once. encode writes only fields whose setter has
 * run, because every setter marks its tag in has_field.
 */
using Sproto;
using System.Collections.Generic;

namespace C2SSprotoType
{
	public class delete_all_mail{
	public delete_all_mail(){}

	// sm->c
	public class response: SprotoTypeBase{
		/// <summary>
		/// Tags 0 to 2 are handled by decode below, one per property.
		/// </summary>
		private static int max_field_count = 3;
		public response() : base(max_field_count) {}
		public response(byte[] buffer) : base(max_field_count, buffer) {
			decode();
		}

		protected override void decode() {
			int tag = -1;
			// Reads tags until -1. A repeated tag overwrites the earlier value, and any other tag
			// is skipped so the rest of the buffer still parses.
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
					case 0:
						error_code = deserialize.read_integer();
						break;
					case 1:
						error_msg = deserialize.read_string();
						break;
					case 2:
						guid = deserialize.read_string_list();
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
			if (has_field.has_field(2)) {
				// The guid List<string> is passed whole to write_string and written as one list
				// field under tag 2.
				this.serialize.write_string (guid, 2);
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
		//邮件guid列表
		private List<string> _guid;
		public List<string> guid {
			set {
				this.has_field.set_field (2, true);
				this._guid = value;
			}
			get{ return this._guid; }
		}
		public bool HasGuid {
			get {
				return this.has_field.has_field (2);
			}
		}
	}
	// c->sm
	public class request : SprotoTypeBase{
		/// <summary>
		/// With no fields, encode produces an empty message and decode only skips tags.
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
