/*
 * Request and response types for a heartbeat exchange, both without fields. Each one's encode only
 * opens and closes the serializer, producing an empty message. Each byte-buffer constructor runs
 * decode, which skips any tags it meets.
 */
using Sproto;

namespace C2SSprotoType
{
	public class heartbeat{
	public heartbeat(){}

	// sm->c
	public class response: SprotoTypeBase{
		private static int max_field_count = 0;
		public response() : base(max_field_count) {}
		public response(byte[] buffer) : base(max_field_count, buffer) {
			decode();
		}

		/// <summary>
		/// Any tag in the response is skipped, so a buffer that does carry fields still parses to
		/// an empty object.
		/// </summary>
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
