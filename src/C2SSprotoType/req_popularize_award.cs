/*
 * Defines a fieldless request and a response reporting an error code and three running totals:
 * total_gold, total_energy and total_crystal. All three totals travel as strings, read with
 * read_string and written with write_string, so callers receive text rather than numbers. Encode
 * emits each response field only after its setter has run.
 */
namespace C2SSprotoType
{
	public class req_popularize_award
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private enum _Fields
			{
			}
			private static int max_field_count = 0;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				// The request body has nothing to write, so encode returns whatever close reports
				// for an empty message.
				serialize.open(stream);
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

			private string _total_gold;
			/// <summary>
			/// Unlike error_code, these totals are strings. Switching one to long would mean
			/// changing its decode case and its encode call together, or decode and encode would
			/// disagree on the wire type.
			/// </summary>
			public string total_gold {
				get { return _total_gold; }
				set { has_field.set_field((int)_Fields.total_gold, true); _total_gold = value;}
			}

			public bool HasTotal_gold {
				get { return has_field.has_field((int)_Fields.total_gold); }
			}

			private string _total_energy;
			public string total_energy {
				get { return _total_energy; }
				set { has_field.set_field((int)_Fields.total_energy, true); _total_energy = value;}
			}

			public bool HasTotal_energy {
				get { return has_field.has_field((int)_Fields.total_energy); }
			}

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
				total_gold = 1, 
				total_energy = 2, 
				total_crystal = 3, 
			}
			/// <summary>
			/// Four tags, 0 to 3, give 3 + 1 = 4.
			/// </summary>
			private static int max_field_count = (int)_Fields.total_crystal + 1;

			protected override void decode() {
				int tag = -1;
				// The switch accepts tags in whatever order they are read. Each known tag sets its
				// field through the setter, and any other tag is skipped.
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.total_gold:
							total_gold = deserialize.read_string();
							break;
						case (int)_Fields.total_energy:
							total_energy = deserialize.read_string();
							break;
						case (int)_Fields.total_crystal:
							total_crystal = deserialize.read_string();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				// Fields are emitted in ascending tag order, 0 through 3, each only if present; a
				// response with only error_code set writes one tag.
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				if( has_field.has_field((int)_Fields.total_gold) ) {
					serialize.write_string(total_gold, (int)_Fields.total_gold);
				}
				if( has_field.has_field((int)_Fields.total_energy) ) {
					serialize.write_string(total_energy, (int)_Fields.total_energy);
				}
				if( has_field.has_field((int)_Fields.total_crystal) ) {
					serialize.write_string(total_crystal, (int)_Fields.total_crystal);
				}
				return serialize.close(); } }
	}
}
