/*
 * A handshake request type with no fields: encode writes an empty message, and building it from a
 * buffer runs decode, which reads and discards every tag. The outer class only wraps this request.
 */
using Sproto;

namespace C2SSprotoType
{
	public class handshake{
	public handshake(){}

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
