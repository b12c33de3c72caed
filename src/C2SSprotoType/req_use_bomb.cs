/*
 * Declares the request and response for req_use_bomb as Sproto types. The request sends a single
 * integer id, and the response returns error_code, add_energy and energy. Values move through
 * properties whose setters flag presence, and encode serializes the flagged fields in ascending
 * tag order. decode runs from the byte[] constructor, reads tags until the stream ends and routes
 * each one to its setter.
 */
using Sproto;

namespace C2SSprotoType
{
	public class req_use_bomb
	{
		public req_use_bomb()
        {
        }

		public class request: SprotoTypeBase
		{
			/// <summary>
			/// Each member's number is the tag written on the wire and matched in decode, so
			/// renumbering changes the bytes exchanged with the peer.
			/// </summary>
			private enum tag_value
			{
				id = 0,
			}

			public long id { 
				get {
					return _id;
				}
				set
				{
					has_field.set_field((int)tag_value.id, true);
					_id = value;
				} 
			}
			public bool HasId { 
				get { 
					return has_field.has_field((int)tag_value.id); 
				} 
			} 
			private long _id;

			/// <summary>
			/// Kept equal to the single tag in tag_value. The response below uses 3 for its three
			/// tags.
			/// </summary>
			private static int max_field_count = 1;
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
					case (int)tag_value.id:
						{
							id = deserialize.read_integer();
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
				if (has_field.has_field((int)tag_value.id)) {
					serialize.write_integer (id, (int)tag_value.id);
				}
				return serialize.close ();
			}
		}
		/// <summary>
		/// Every response field is optional on the wire. A caller reading energy should check
		/// HasEnergy, because an absent field reads as 0 just like an explicit 0.
		/// </summary>
		public class response: SprotoTypeBase
		{
			private enum tag_value
			{
				error_code = 0,
				add_energy = 1,
				energy = 2,
			}

			public long error_code { 
				get {
					return _error_code;
				}
				set
				{
					has_field.set_field((int)tag_value.error_code, true);
					_error_code = value;
				} 
			}
			public bool HasError_code { 
				get { 
					return has_field.has_field((int)tag_value.error_code); 
				} 
			} 
			private long _error_code;
			public long add_energy { 
				get {
					return _add_energy;
				}
				set
				{
					has_field.set_field((int)tag_value.add_energy, true);
					_add_energy = value;
				} 
			}
			public bool HasAdd_energy { 
				get { 
					return has_field.has_field((int)tag_value.add_energy); 
				} 
			} 
			private long _add_energy;
			public long energy { 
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
			private long _energy;

			private static int max_field_count = 3;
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
					case (int)tag_value.error_code:
						{
							error_code = deserialize.read_integer();
							break;
						}
					case (int)tag_value.add_energy:
						{
							add_energy = deserialize.read_integer();
							break;
						}
					case (int)tag_value.energy:
						{
							energy = deserialize.read_integer();
							break;
						}
					default:
						{
							// Unknown tags, 3 and above, are consumed and dropped. They are not
							// stored, so encode never writes them back.
							deserialize.read_unknow_data ();
							break;
						}
					}
				}
			}
			public override int encode(SprotoStream stream)
			{
				serialize.open (stream);
				// Example: with error_code 0 and energy 40 set and add_energy unset, only tags 0
				// and 2 are written.
				if (has_field.has_field((int)tag_value.error_code)) {
					serialize.write_integer (error_code, (int)tag_value.error_code);
				}
				if (has_field.has_field((int)tag_value.add_energy)) {
					serialize.write_integer (add_energy, (int)tag_value.add_energy);
				}
				if (has_field.has_field((int)tag_value.energy)) {
					serialize.write_integer (energy, (int)tag_value.energy);
				}
				return serialize.close ();
			}
		}
	}
}
