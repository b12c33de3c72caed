/*
 * Message types for a request carrying an account id and a response carrying an error code and a
 * user_bio object. The user_bio type comes from the S2CSprotoType namespace, which is why that
 * namespace is imported. The nested object is decoded with read_obj and written with write_obj
 * under tag 1. Setters flag their fields, so encode writes only those that were set.
 */
using Sproto;
using S2CSprotoType;

namespace C2SSprotoType
{
	public class get_user_bio{
	public get_user_bio(){}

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
						// this. qualifies the property because its name and its type are both
						// user_bio; read_obj<user_bio> names the type.
						this.user_bio = deserialize.read_obj<user_bio>();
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
				this.serialize.write_obj (this.user_bio, 1);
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

		private user_bio _user_bio;
		public user_bio user_bio {
			set {
				this.has_field.set_field (1, true);
				this._user_bio = value;
			}
			get{ return this._user_bio; }
		}
		public bool HasUser_bio {
			get {
				return this.has_field.has_field (1);
			}
		}
	}
	// c->sm
	public class request : SprotoTypeBase{
		private static int max_field_count = 1;
		public request() : base(max_field_count) {}
		public request(byte[] buffer) : base(max_field_count, buffer) {
			decode();
		}

		protected override void decode() {
			int tag = -1;
			while (-1 != (tag = deserialize.read_tag())) {
				switch (tag) {
					case 0:
						account_id = deserialize.read_integer();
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
				// The account id is sent only after its setter has run; a default-built request
				// encodes no fields.
				this.serialize.write_integer (account_id, 0);
			}
			return this.serialize.close ();
		}


		private long _account_id;
		public long account_id {
			set {
				this.has_field.set_field (0, true);
				this._account_id = value;
			}
			get{ return this._account_id; }
		}
		public bool HasAccount_id {
			get {
				return this.has_field.has_field (0);
			}
		}
	}
}
}
