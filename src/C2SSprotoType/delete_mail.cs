/*
 * Message types for deleting one mail by its guid string. The request carries the guid under tag
 * 0. The response returns an error code, an error message and, under tag 2, a guid string. Both
 * types are filled either through setters, which also flag the field as present, or by passing a
 * received buffer to the constructor, which decodes it right away. encode then writes only the
 * flagged fields, in tag order.
 */
using Sproto;

namespace C2SSprotoType
{
	public class delete_mail{
	public delete_mail(){}

	// c->sm
	public class request : SprotoTypeBase{
		private static int max_field_count = 1;
		public request() : base(max_field_count) {}
		/// <summary>
		/// The buffer is parsed inside the constructor, so a request built this way already has
		/// guid and HasGuid set when tag 0 was present.
		/// </summary>
		public request(byte[] buffer) : base(max_field_count, buffer) {
			decode();
		}

		protected override void decode() {
			int tag = -1;
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
					case 0:
						guid = deserialize.read_string();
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
				this.serialize.write_string (guid, 0);
			}
			return this.serialize.close ();
		}


		private string _guid;
		public string guid {
			set {
				// Assigning null still flags tag 0 as present; the guid is left out only when this
				// setter never ran.
				this.has_field.set_field (0, true);
				this._guid = value;
			}
			get{ return this._guid; }
		}
		public bool HasGuid {
			get {
				return this.has_field.has_field (0);
			}
		}
	}
	// sm->c
	public class response: SprotoTypeBase{
		private static int max_field_count = 3;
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
					case 2:
						// Tag 2 in this response is read as a single string, unlike the guid list
						// in delete_all_mail's response.
						guid = deserialize.read_string();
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
		//删除的邮件guid
		private string _guid;
		public string guid {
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
}
}
