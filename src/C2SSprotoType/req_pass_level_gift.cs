/*
 * Carries the two message bodies of one request/response exchange: request holds two integers,
 * level and state, and response holds an error code. Each body keeps a presence bit per field in
 * the inherited has_field set. The property setters raise the bit, and encode writes only the
 * fields whose bit is up, in tag order. Decode reads tags until read_tag returns -1 and routes
 * known tags back through the setters, so decoded fields count as present.
 */
namespace C2SSprotoType
{
	public class req_pass_level_gift
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			/// <summary>
			/// This constructor runs decode at once, so an instance built from a buffer is fully
			/// populated before any property is read.
			/// </summary>
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _level;
			/// <summary>
			/// Setting any value, zero included, marks the field present, so encode will then send
			/// it.
			/// </summary>
			public long level {
				get { return _level; }
				set { has_field.set_field((int)_Fields.level, true); _level = value;}
			}

			public bool HasLevel {
				get { return has_field.has_field((int)_Fields.level); }
			}

			private long _state;
			public long state {
				get { return _state; }
				set { has_field.set_field((int)_Fields.state, true); _state = value;}
			}

			public bool HasState {
				get { return has_field.has_field((int)_Fields.state); }
			}

			private enum _Fields
			{
				level = 0, 
				state = 1, 
			}
			/// <summary>
			/// Derived from the highest tag: 1 + 1 = 2. A new field must extend this expression, or
			/// the base is sized for fewer fields than the enum holds.
			/// </summary>
			private static int max_field_count = (int)_Fields.state + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.level:
							level = deserialize.read_integer();
							break;
						case (int)_Fields.state:
							state = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.level) ) {
					serialize.write_integer(level, (int)_Fields.level);
				}
				if( has_field.has_field((int)_Fields.state) ) {
					serialize.write_integer(state, (int)_Fields.state);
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
