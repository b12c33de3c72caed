/*
 * Defines a request with an integer id at tag 0 and a response with three fields: an integer
 * error_code at tag 0, an integer id at tag 1 and a string total_crystal at tag 2. id sits at tag
 * 0 in the request but at tag 1 in the response, because each class numbers its own _Fields enum.
 * Each field has its own presence flag. encode writes the present fields in tag order, and decode
 * fills them from whatever tags arrive.
 */
namespace C2SSprotoType
{
	public class req_offer_reward_task_accept
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _id;
			public long id {
				get { return _id; }
				set { has_field.set_field((int)_Fields.id, true); _id = value;}
			}

			public bool HasId {
				get { return has_field.has_field((int)_Fields.id); }
			}

			private enum _Fields
			{
				id = 0, 
			}
			private static int max_field_count = (int)_Fields.id + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.id:
							id = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.id) ) {
					serialize.write_integer(id, (int)_Fields.id);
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

			private long _id;
			public long id {
				get { return _id; }
				set { has_field.set_field((int)_Fields.id, true); _id = value;}
			}

			public bool HasId {
				get { return has_field.has_field((int)_Fields.id); }
			}

			/// <summary>
			/// Typed as a string, so decode reads it with read_string and encode writes it with
			/// write_string, unlike the integer calls used for the other two fields.
			/// </summary>
			private string _total_crystal;
			public string total_crystal {
				get { return _total_crystal; }
				set { has_field.set_field((int)_Fields.total_crystal, true); _total_crystal = value;}
			}

			public bool HasTotal_crystal {
				get { return has_field.has_field((int)_Fields.total_crystal); }
			}

			private enum _Fields
			{
				error_code = 0, 
				id = 1, 
				total_crystal = 2, 
			}
			/// <summary>
			/// The highest tag plus one: total_crystal is 2, so the count is 3.
			/// </summary>
			private static int max_field_count = (int)_Fields.total_crystal + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						// Tag 1 here is the response's id. Bytes from the request class would put
						// their tag 0 id into error_code if decoded with this class.
						case (int)_Fields.id:
							id = deserialize.read_integer();
							break;
						case (int)_Fields.total_crystal:
							total_crystal = deserialize.read_string();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.id) ) {
					serialize.write_integer(id, (int)_Fields.id);
				}
				if( has_field.has_field((int)_Fields.total_crystal) ) {
					serialize.write_string(total_crystal, (int)_Fields.total_crystal);
				}
				return serialize.close(); } }
	}
}
