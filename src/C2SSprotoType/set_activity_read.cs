/*
 * Holds the set_activity_read exchange. The request sends one guid, and the response answers with
 * error_code, the guid and three red-point values: has_redpoint, rp_id and point_num. guid is tag
 * 0 in the request but tag 1 in the response, and every field is a long read with read_integer.
 * Setters flag presence, encode emits the flagged fields in ascending tag order, and the byte[]
 * constructor decodes on construction.
 */
using Sproto;

namespace C2SSprotoType
{
	public class set_activity_read
	{
		public set_activity_read()
        {
        }

		public class request: SprotoTypeBase
		{
			private enum tag_value
			{
				guid = 0,
			}

			/// <summary>
			/// guid here is a 64-bit integer, not a string or System.Guid, and it is written with
			/// write_integer.
			/// </summary>
			public long guid { 
				get {
					return _guid;
				}
				set
				{
					has_field.set_field((int)tag_value.guid, true);
					_guid = value;
				} 
			}
			public bool HasGuid { 
				get { 
					return has_field.has_field((int)tag_value.guid); 
				} 
			} 
			private long _guid;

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
					case (int)tag_value.guid:
						{
							guid = deserialize.read_integer();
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
				// An unset guid is left out rather than sent as 0, so decoding these bytes gives
				// HasGuid false instead of a guid of 0.
				if (has_field.has_field((int)tag_value.guid)) {
					serialize.write_integer (guid, (int)tag_value.guid);
				}
				return serialize.close ();
			}
		}
		public class response: SprotoTypeBase
		{
			private enum tag_value
			{
				error_code = 0,
				guid = 1,
				has_redpoint = 2,
				rp_id = 3,
				point_num = 4,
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
			public long guid { 
				get {
					return _guid;
				}
				set
				{
					has_field.set_field((int)tag_value.guid, true);
					_guid = value;
				} 
			}
			public bool HasGuid { 
				get { 
					return has_field.has_field((int)tag_value.guid); 
				} 
			} 
			private long _guid;
			/// <summary>
			/// has_redpoint is a long, not a bool, and whatever integer the peer sends is kept as
			/// is.
			/// </summary>
			public long has_redpoint { 
				get {
					return _has_redpoint;
				}
				set
				{
					has_field.set_field((int)tag_value.has_redpoint, true);
					_has_redpoint = value;
				} 
			}
			public bool HasHas_redpoint { 
				get { 
					return has_field.has_field((int)tag_value.has_redpoint); 
				} 
			} 
			private long _has_redpoint;
			public long rp_id { 
				get {
					return _rp_id;
				}
				set
				{
					has_field.set_field((int)tag_value.rp_id, true);
					_rp_id = value;
				} 
			}
			public bool HasRp_id { 
				get { 
					return has_field.has_field((int)tag_value.rp_id); 
				} 
			} 
			private long _rp_id;
			public long point_num { 
				get {
					return _point_num;
				}
				set
				{
					has_field.set_field((int)tag_value.point_num, true);
					_point_num = value;
				} 
			}
			public bool HasPoint_num { 
				get { 
					return has_field.has_field((int)tag_value.point_num); 
				} 
			} 
			private long _point_num;

			/// <summary>
			/// Five response tags, 0 to 4, give five presence slots.
			/// </summary>
			private static int max_field_count = 5;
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
				// Example: decoding a response that carries tags 0, 2 and 4 leaves guid and rp_id
				// at 0, with HasGuid and HasRp_id false.
				while (-1 != (tag = deserialize.read_tag()))
				{
					switch (tag)
					{
					case (int)tag_value.error_code:
						{
							error_code = deserialize.read_integer();
							break;
						}
					case (int)tag_value.guid:
						{
							guid = deserialize.read_integer();
							break;
						}
					case (int)tag_value.has_redpoint:
						{
							has_redpoint = deserialize.read_integer();
							break;
						}
					case (int)tag_value.rp_id:
						{
							rp_id = deserialize.read_integer();
							break;
						}
					case (int)tag_value.point_num:
						{
							point_num = deserialize.read_integer();
							break;
						}
					default:
						{
							// Unrecognised tags, 5 and above, are read past and not stored.
							deserialize.read_unknow_data ();
							break;
						}
					}
				}
			}
			public override int encode(SprotoStream stream)
			{
				serialize.open (stream);
				// Each field is checked and written separately, so a response with only error_code
				// set encodes as a single field.
				if (has_field.has_field((int)tag_value.error_code)) {
					serialize.write_integer (error_code, (int)tag_value.error_code);
				}
				if (has_field.has_field((int)tag_value.guid)) {
					serialize.write_integer (guid, (int)tag_value.guid);
				}
				if (has_field.has_field((int)tag_value.has_redpoint)) {
					serialize.write_integer (has_redpoint, (int)tag_value.has_redpoint);
				}
				if (has_field.has_field((int)tag_value.rp_id)) {
					serialize.write_integer (rp_id, (int)tag_value.rp_id);
				}
				if (has_field.has_field((int)tag_value.point_num)) {
					serialize.write_integer (point_num, (int)tag_value.point_num);
				}
				return serialize.close ();
			}
		}
	}
}
