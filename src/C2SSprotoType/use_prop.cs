/*
 * Carries a request with an id and a count and a response with an error code, as Sproto messages.
 * Each property setter also raises that field's bit in has_field, and encode writes only fields
 * whose bit is up, using the _Fields value as the wire tag. The byte[] constructor decodes at once
 * through those same setters, and tags that decode does not know are skipped.
 */
namespace C2SSprotoType
{
	public class use_prop
	{
		public class request : Sproto.SprotoTypeBase
		{
			/// <summary>
			/// decode is not run here, so a field is flagged only once its property is assigned.
			/// </summary>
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

			private long _count;
			public long count {
				get { return _count; }
				set { has_field.set_field((int)_Fields.count, true); _count = value;}
			}

			public bool HasCount {
				get { return has_field.has_field((int)_Fields.count); }
			}

			private enum _Fields
			{
				id = 0, 
				count = 1, 
			}
			/// <summary>
			/// Sizes has_field to one past the highest tag. A field added after count must also
			/// replace count in this expression.
			/// </summary>
			private static int max_field_count = (int)_Fields.count + 1;

			protected override void decode() {
				int tag = -1;
				// read_tag returns -1 at the end of the buffer. Any other value picks a field or
				// is skipped.
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.id:
							id = deserialize.read_integer();
							break;
						case (int)_Fields.count:
							count = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			/// <summary>
			/// Example: with id = 5 and count never assigned, only tag 0 is written. Decoding that
			/// gives back id 5, and count's setter never runs.
			/// </summary>
			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.id) ) {
					serialize.write_integer(id, (int)_Fields.id);
				}
				if( has_field.has_field((int)_Fields.count) ) {
					serialize.write_integer(count, (int)_Fields.count);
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

			private enum _Fields
			{
				error_code = 0, 
			}
			private static int max_field_count = (int)_Fields.error_code + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				return serialize.close(); } }
	}
}
