/*
 * Carries a request with three integers, type, score and rm_bubble_count, and a response with
 * error_code and score. All five values are longs, read with read_integer and written with
 * write_integer. Each body tracks presence per tag: setters raise the bit, decode sets values
 * through those setters, and encode writes only raised bits in tag order.
 */
namespace C2SSprotoType
{
	public class req_score_change
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _type;
			/// <summary>
			/// Presence is tied to assignment, not to value: setting type to 0 still sends tag 0,
			/// while never setting it sends nothing.
			/// </summary>
			public long type {
				get { return _type; }
				set { has_field.set_field((int)_Fields.type, true); _type = value;}
			}

			public bool HasType {
				get { return has_field.has_field((int)_Fields.type); }
			}

			private long _score;
			public long score {
				get { return _score; }
				set { has_field.set_field((int)_Fields.score, true); _score = value;}
			}

			public bool HasScore {
				get { return has_field.has_field((int)_Fields.score); }
			}

			private long _rm_bubble_count;
			public long rm_bubble_count {
				get { return _rm_bubble_count; }
				set { has_field.set_field((int)_Fields.rm_bubble_count, true); _rm_bubble_count = value;}
			}

			public bool HasRm_bubble_count {
				get { return has_field.has_field((int)_Fields.rm_bubble_count); }
			}

			private enum _Fields
			{
				type = 0, 
				score = 1, 
				rm_bubble_count = 2, 
			}
			/// <summary>
			/// Three tags give 2 + 1 = 3.
			/// </summary>
			private static int max_field_count = (int)_Fields.rm_bubble_count + 1;

			protected override void decode() {
				int tag = -1;
				// The loop ends when read_tag returns -1. A repeated tag is passed to the setter
				// each time, so the last value read for it is kept.
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.type:
							type = deserialize.read_integer();
							break;
						case (int)_Fields.score:
							score = deserialize.read_integer();
							break;
						case (int)_Fields.rm_bubble_count:
							rm_bubble_count = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.type) ) {
					serialize.write_integer(type, (int)_Fields.type);
				}
				if( has_field.has_field((int)_Fields.score) ) {
					serialize.write_integer(score, (int)_Fields.score);
				}
				// rm_bubble_count is tag 2; decode matches by tag number only, so the sender must
				// use the same number for it.
				if( has_field.has_field((int)_Fields.rm_bubble_count) ) {
					serialize.write_integer(rm_bubble_count, (int)_Fields.rm_bubble_count);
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

			/// <summary>
			/// The response's score is an independent field of this body at tag 1, separate from
			/// the request's score.
			/// </summary>
			private long _score;
			public long score {
				get { return _score; }
				set { has_field.set_field((int)_Fields.score, true); _score = value;}
			}

			public bool HasScore {
				get { return has_field.has_field((int)_Fields.score); }
			}

			private enum _Fields
			{
				error_code = 0, 
				score = 1, 
			}
			/// <summary>
			/// Two tags give 1 + 1 = 2.
			/// </summary>
			private static int max_field_count = (int)_Fields.score + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.error_code:
							error_code = deserialize.read_integer();
							break;
						case (int)_Fields.score:
							score = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				if( has_field.has_field((int)_Fields.error_code) ) {
					serialize.write_integer(error_code, (int)_Fields.error_code);
				}
				// A response built without score set encodes error_code alone.
				if( has_field.has_field((int)_Fields.score) ) {
					serialize.write_integer(score, (int)_Fields.score);
				}
				return serialize.close(); } }
	}
}
