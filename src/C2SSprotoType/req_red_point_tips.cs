/*
 * Defines only a request body with no fields: encode opens and closes the stream without writing,
 * and decode discards every tag it finds.
 */
namespace C2SSprotoType
{
	// No reply: the tips arrive as the push push_red_point_tips.
	public class req_red_point_tips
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
			/// <summary>
			/// Empty _Fields, so the count is set to 0 directly.
			/// </summary>
			private static int max_field_count = 0;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				return serialize.close(); } }
	}
}
