/*
 * Holds one level's record as a Sproto struct with three integer fields under tags 0, 1 and 2.
 * Assigning a property marks it present in has_field, and encode writes present fields only. The
 * byte[] constructor decodes straight away, skipping tags it does not know.
 */
namespace C2SSprotoType
{
	// One level record: stars won and state 1 once its pass gift is taken.
	public class user_info_level : Sproto.SprotoTypeBase
	{
		public user_info_level() : base(max_field_count) {
		}
		public user_info_level(byte[] buffer) : base(max_field_count, buffer) {
			decode();
		}

		private long _normal_level;
		public long normal_level {
			get { return _normal_level; }
			set { has_field.set_field((int)_Fields.normal_level, true); _normal_level = value;}
		}

		public bool HasNormal_level {
			get { return has_field.has_field((int)_Fields.normal_level); }
		}

		private long _normal_star;
		public long normal_star {
			get { return _normal_star; }
			set { has_field.set_field((int)_Fields.normal_star, true); _normal_star = value;}
		}

		public bool HasNormal_star {
			get { return has_field.has_field((int)_Fields.normal_star); }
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
			normal_level = 0, 
			normal_star = 1, 
			state = 2, 
		}
		/// <summary>
		/// Must stay one past the highest tag, here 3. Adding a field means pointing this at the
		/// new last member.
		/// </summary>
		private static int max_field_count = (int)_Fields.state + 1;

		protected override void decode() {
			int tag = -1;
			while( -1 != (tag = deserialize.read_tag()) ) {
				switch( tag ) {
					case (int)_Fields.normal_level:
						// Goes through the setter so that a decoded field is flagged and will be
						// encoded again.
						normal_level = deserialize.read_integer();
						break;
					case (int)_Fields.normal_star:
						normal_star = deserialize.read_integer();
						break;
					case (int)_Fields.state:
						state = deserialize.read_integer();
						break;
					default:
						deserialize.read_unknow_data(); 
						break; } } }

		/// <summary>
		/// A field set to 0 is still written, since presence comes from the flag and not from the
		/// value. An object with nothing assigned writes no fields.
		/// </summary>
		public override int encode(Sproto.SprotoStream stream) {
			serialize.open(stream);
			if( has_field.has_field((int)_Fields.normal_level) ) {
				serialize.write_integer(normal_level, (int)_Fields.normal_level);
			}
			if( has_field.has_field((int)_Fields.normal_star) ) {
				serialize.write_integer(normal_star, (int)_Fields.normal_star);
			}
			if( has_field.has_field((int)_Fields.state) ) {
				serialize.write_integer(state, (int)_Fields.state);
			}
			return serialize.close(); } }
}
