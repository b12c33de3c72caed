/*
 * Message types for a call whose empty request is answered with an error code and an award list of
 * prop objects. Decoding reads the award list as nested prop messages through read_obj_list.
 * encode writes it back with write_obj under the same tag, so both directions use tag 1 for the
 * list.
 */
using Sproto;
using System.Collections.Generic;

namespace C2SSprotoType
{
	public class get_newbie_guide_gift{
	public get_newbie_guide_gift(){}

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
						// Tag 1 is read as a list of prop objects; a repeated tag 1 replaces the
						// whole list rather than appending to it.
						award = deserialize.read_obj_list<prop>();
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
				this.serialize.write_obj<prop> (award, 1);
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
		private List<prop> _award;
		public List<prop> award {
			set {
				// Setting the list marks tag 1 even if the list is empty or null. Only the
				// reference is stored, so items added to the same list afterwards are still
				// written, because encode reads the field when it runs.
				this.has_field.set_field (1, true);
				this._award = value;
			}
			get{ return this._award; }
		}
		public bool HasAward {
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
