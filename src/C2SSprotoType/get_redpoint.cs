/*
 * Message types for a call whose empty request returns an error code, an error message and two
 * integer lists under tags 2 and 3. The two lists are read and written independently, so nothing
 * in this code keeps them the same length or pairs their entries. A buffer passed to the
 * constructor is decoded at once. Otherwise setters fill the fields and flag them, so encode
 * writes only those.
 */
using Sproto;
using System.Collections.Generic;

namespace C2SSprotoType
{
	public class get_redpoint{
	public get_redpoint(){}

	// sm->c
	public class response: SprotoTypeBase{
		private static int max_field_count = 4;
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
						// Tags 2 and 3 are both read as integer lists, and each list's presence is
						// tracked separately.
						redpoint = deserialize.read_integer_list();
						break;
					case 3:
						point_num = deserialize.read_integer_list();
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
				// The List<long> goes to write_integer whole under tag 2, and point_num goes the
				// same way under tag 3.
				this.serialize.write_integer (redpoint, 2);
			}
			if (has_field.has_field(3)) {
				this.serialize.write_integer (point_num, 3);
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
		//红点列表
		private List<long> _redpoint;
		public List<long> redpoint {
			set {
				// The field is marked before the value is stored, and the list is kept by
				// reference, so later changes to it show up in the next encode.
				this.has_field.set_field (2, true);
				this._redpoint = value;
			}
			get{ return this._redpoint; }
		}
		public bool HasRedpoint {
			get {
				return this.has_field.has_field (2);
			}
		}
		//对应数量
		private List<long> _point_num;
		public List<long> point_num {
			set {
				this.has_field.set_field (3, true);
				this._point_num = value;
			}
			get{ return this._point_num; }
		}
		public bool HasPoint_num {
			get {
				return this.has_field.has_field (3);
			}
		}
	}
	// c->sm
	public class request : SprotoTypeBase{
		/// <summary>
		/// Empty request: encode produces a message with no fields.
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
