/*
 * Message types for a call whose empty request returns an error code and a progress list of
 * newbie_guide_step objects. The response has the same layout as get_newbie_guide_gift's: tag 0 is
 * the integer code and tag 1 is a list of nested objects. The list is read with read_obj_list and
 * written with write_obj. Fields are present only after their setter runs or their tag is decoded.
 */
using Sproto;
using System.Collections.Generic;

namespace C2SSprotoType
{
	public class get_newbie_guide_progress{
	public get_newbie_guide_progress(){}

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
						// The list is decoded as newbie_guide_step objects; a second tag 1 in the
						// same buffer replaces the first list.
						progress = deserialize.read_obj_list<newbie_guide_step>();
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
				this.serialize.write_obj<newbie_guide_step> (progress, 1);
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
		private List<newbie_guide_step> _progress;
		public List<newbie_guide_step> progress {
			set {
				this.has_field.set_field (1, true);
				this._progress = value;
			}
			get{ return this._progress; }
		}
		/// <summary>
		/// True once progress has been assigned, even if the list is empty.
		/// </summary>
		public bool HasProgress {
			get {
				return this.has_field.has_field (1);
			}
		}
	}
	// c->sm
	public class request : SprotoTypeBase{
		/// <summary>
		/// No fields: encode writes an empty message, and decode skips every tag.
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
