/*
 * Defines sync_user_info, whose request is empty and whose response reports gold and energy. Both
 * response values travel as strings, read with read_string and written with write_string, so
 * callers receive text rather than numbers.
 */
using Sproto;

namespace C2SSprotoType
{
	public class sync_user_info
	{
		public sync_user_info()
        {
        }

		public class request: SprotoTypeBase
		{

			/// <summary>
			/// With no tags, the base is sized for zero fields, and encode emits only what open and
			/// close produce.
			/// </summary>
			private static int max_field_count = 0;
			public request() : base(max_field_count)
			{
			}

			public request(byte[] buffer) : base(max_field_count, buffer)
			{
				decode ();
			}
			protected override void decode()
			{
				int tag = -1;
				while (-1 != (tag = deserialize.read_tag()))
				{
					switch (tag)
					{
					// Every incoming tag lands here and is discarded.
					default:
						{
							deserialize.read_unknow_data ();
							break;
						}
					}
				}
			}
			public override int encode(SprotoStream stream)
			{
				serialize.open (stream);
				return serialize.close ();
			}
		}
		public class response: SprotoTypeBase
		{
			private enum tag_value
			{
				gold = 0,
				energy = 1,
			}

			public string gold { 
				get {
					return _gold;
				}
				set
				{
					has_field.set_field((int)tag_value.gold, true);
					_gold = value;
				} 
			}
			public bool HasGold { 
				get { 
					return has_field.has_field((int)tag_value.gold); 
				} 
			} 
			private string _gold;
			/// <summary>
			/// energy is a string here, while the response in req_use_bomb carries energy as a
			/// long, so values cannot be copied between the two without conversion.
			/// </summary>
			public string energy { 
				get {
					return _energy;
				}
				set
				{
					has_field.set_field((int)tag_value.energy, true);
					_energy = value;
				} 
			}
			public bool HasEnergy { 
				get { 
					return has_field.has_field((int)tag_value.energy); 
				} 
			} 
			private string _energy;

			private static int max_field_count = 2;
			public response() : base(max_field_count)
			{
			}

			public response(byte[] buffer) : base(max_field_count, buffer)
			{
				decode ();
			}
			protected override void decode()
			{
				int tag = -1;
				while (-1 != (tag = deserialize.read_tag()))
				{
					switch (tag)
					{
					case (int)tag_value.gold:
						{
							gold = deserialize.read_string();
							break;
						}
					case (int)tag_value.energy:
						{
							energy = deserialize.read_string();
							break;
						}
					default:
						{
							deserialize.read_unknow_data ();
							break;
						}
					}
				}
			}
			public override int encode(SprotoStream stream)
			{
				serialize.open (stream);
				// With neither gold nor energy assigned, encode writes no fields, and decoding
				// gives null strings with both Has* false.
				if (has_field.has_field((int)tag_value.gold)) {
					serialize.write_string (gold, (int)tag_value.gold);
				}
				if (has_field.has_field((int)tag_value.energy)) {
					serialize.write_string (energy, (int)tag_value.energy);
				}
				return serialize.close ();
			}
		}
	}
}
