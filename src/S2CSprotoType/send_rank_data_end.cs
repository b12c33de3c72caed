/*
 * Request carrying one optional long, rank_type, under tag 0. The setter marks it present in
 * has_field, and decode assigns through that setter, so a decoded value is marked too. Encode
 * writes the field only when it is marked.
 */
namespace S2CSprotoType
{
	public class send_rank_data_end
	{
		public class request : Sproto.SprotoTypeBase
		{
			public request() : base(max_field_count) {
			}
			public request(byte[] buffer) : base(max_field_count, buffer) {
				decode();
			}

			private long _rank_type;
			public long rank_type {
				get { return _rank_type; }
				set { has_field.set_field((int)_Fields.rank_type, true); _rank_type = value;}
			}

			public bool HasRank_type {
				get { return has_field.has_field((int)_Fields.rank_type); }
			}

			private enum _Fields
			{
				rank_type = 0, 
			}
			private static int max_field_count = (int)_Fields.rank_type + 1;

			protected override void decode() {
				int tag = -1;
				while( -1 != (tag = deserialize.read_tag()) ) {
					switch( tag ) {
						case (int)_Fields.rank_type:
							rank_type = deserialize.read_integer();
							break;
						default:
							deserialize.read_unknow_data(); 
							break; } } }

			public override int encode(Sproto.SprotoStream stream) {
				serialize.open(stream);
				// A request whose rank_type was never set encodes with no fields, and decoding
				// that message leaves HasRank_type false.
				if( has_field.has_field((int)_Fields.rank_type) ) {
					serialize.write_integer(rank_type, (int)_Fields.rank_type);
				}
				return serialize.close(); } }
	}
}
