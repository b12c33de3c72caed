/*
 * Wraps one integer, mall_id, in the request at tag 0 and one integer, error_code, in the response
 * at tag 0. Both classes follow the same cycle. One way is to build an empty message, set
 * properties, then encode into a SprotoStream between serialize.open and serialize.close. The
 * other is to build from bytes, which runs decode to fill the properties through their setters.
 */
namespace C2SSprotoType
{
	public class req_click_mall_info
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _mall_id;
			public long mall_id {
				get { return _mall_id; }
				set { has_field.set_field((int)_Fields.mall_id, true); _mall_id = value;}
			}

			public bool HasMall_id {
				get { return has_field.has_field((int)_Fields.mall_id); }
			}

			private enum _Fields
			{
				mall_id = 0, 
			}
			/// <summary>
			/// With a single field at tag 0, the count works out to 1.
			/// </summary>
			private static int max_field_count = (int)_Fields.mall_id + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.mall_id:
							mall_id = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				// Only a mall_id that went through the setter is written, so a fresh request
				// encodes as an empty message.
				if( has_field.has_field((int)_Fields.mall_id) ) {
					serialize.write_integer(mall_id, (int)_Fields.mall_id);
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
							// Reading into the property instead of the backing field is what makes
							// HasError_code true after decoding.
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
