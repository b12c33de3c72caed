/*
 * Encodes the set_newbie_guide_step call. The request sends an id and a count, both integers, and
 * the response returns error_code and a list of prop records. Setters flag presence in has_field,
 * and encode writes only the flagged fields, in tag order. decode runs from the byte[]
 * constructor, assigns each known tag through its setter and skips the rest.
 */
using System.Collections.Generic;
using Sproto;

namespace C2SSprotoType
{
	public class set_newbie_guide_step
	{
		public set_newbie_guide_step()
        {
        }

		public class request: SprotoTypeBase
		{
			/// <summary>
			/// Tag 0 is id and tag 1 is count. The peer must use the same numbers for the values to
			/// land in the right fields.
			/// </summary>
			private enum tag_value
			{
				id = 0,
				count = 1,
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
			public long count { 
				get {
					return _count;
				}
				set
				{
					has_field.set_field((int)tag_value.count, true);
					_count = value;
				} 
			}
			public bool HasCount { 
				get { 
					return has_field.has_field((int)tag_value.count); 
				} 
			} 
			private long _count;

			private static int max_field_count = 2;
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
					case (int)tag_value.count:
						{
							count = deserialize.read_integer();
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
				// Example: id 5 with count never set writes tag 0 only, and a decoder gets count 0
				// with HasCount false.
				if (has_field.has_field((int)tag_value.id)) {
					serialize.write_integer (id, (int)tag_value.id);
				}
				if (has_field.has_field((int)tag_value.count)) {
					serialize.write_integer (count, (int)tag_value.count);
				}
				return serialize.close ();
			}
		}
		public class response: SprotoTypeBase
		{
			private enum tag_value
			{
				error_code = 0,
				props = 1,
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
			/// <summary>
			/// The property holds a reference to the list. Changes made to that list after
			/// assignment are still seen by encode, since encode reads the same field.
			/// </summary>
			public List<prop> props { 
				get {
					return _props;
				}
				set
				{
					has_field.set_field((int)tag_value.props, true);
					_props = value;
				} 
			}
			public bool HasProps { 
				get { 
					return has_field.has_field((int)tag_value.props); 
				} 
			} 
			private List<prop> _props;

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
					case (int)tag_value.error_code:
						{
							error_code = deserialize.read_integer();
							break;
						}
					case (int)tag_value.props:
						{
							// Tag 1 is decoded as a list of prop records, and the setter flags it
							// present whatever list read_obj_list returns.
							props = deserialize.read_obj_list<prop>();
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
				if (has_field.has_field((int)tag_value.error_code)) {
					serialize.write_integer (error_code, (int)tag_value.error_code);
				}
				if (has_field.has_field((int)tag_value.props)) {
					// write_obj is given the prop element type, matching read_obj_list<prop> in
					// decode.
					serialize.write_obj<prop> (props, (int)tag_value.props);
				}
				return serialize.close ();
			}
		}
	}
}
