/*
 * Models req_user_border. Its request has no fields, and its response returns error_code, two
 * current ids and two lists of nested records, money_border and box_type_info. The empty request
 * still goes through serialize.open and close, and its decode loop only skips tags, so any fields
 * a peer sends are discarded. In the response, integer tags use read_integer and write_integer,
 * and the list tags use read_obj_list and write_obj with the element type. Every setter flags
 * presence, so encode skips fields that were never assigned.
 */
using System.Collections.Generic;
using Sproto;

namespace C2SSprotoType
{
	public class req_user_border
	{
		public req_user_border()
        {
        }

		public class request: SprotoTypeBase
		{

			/// <summary>
			/// No tags are declared, so the base is sized for zero fields and no property exists to
			/// set a presence bit.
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
					// With no known tags, every field read from the buffer falls through to this
					// skip.
					default:
						{
							deserialize.read_unknow_data ();
							break;
						}
					}
				}
			}
			/// <summary>
			/// Encodes an empty message, so the result depends only on open and close.
			/// </summary>
			public override int encode(SprotoStream stream)
			{
				serialize.open (stream);
				return serialize.close ();
			}
		}
		public class response: SprotoTypeBase
		{
			/// <summary>
			/// Tags 3 and 4 carry lists rather than scalars, and their element types are passed as
			/// type arguments to read_obj_list and write_obj.
			/// </summary>
			private enum tag_value
			{
				error_code = 0,
				current_icon_box_id = 1,
				current_money_border_id = 2,
				money_border_data = 3,
				box_type_list = 4,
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
			public long current_icon_box_id { 
				get {
					return _current_icon_box_id;
				}
				set
				{
					has_field.set_field((int)tag_value.current_icon_box_id, true);
					_current_icon_box_id = value;
				} 
			}
			public bool HasCurrent_icon_box_id { 
				get { 
					return has_field.has_field((int)tag_value.current_icon_box_id); 
				} 
			} 
			private long _current_icon_box_id;
			public long current_money_border_id { 
				get {
					return _current_money_border_id;
				}
				set
				{
					has_field.set_field((int)tag_value.current_money_border_id, true);
					_current_money_border_id = value;
				} 
			}
			public bool HasCurrent_money_border_id { 
				get { 
					return has_field.has_field((int)tag_value.current_money_border_id); 
				} 
			} 
			private long _current_money_border_id;
			/// <summary>
			/// Replacing the list flags presence, but adding items to the returned list does not
			/// touch has_field. The field is written only if the setter was called or decode filled
			/// it.
			/// </summary>
			public List<money_border> money_border_data { 
				get {
					return _money_border_data;
				}
				set
				{
					has_field.set_field((int)tag_value.money_border_data, true);
					_money_border_data = value;
				} 
			}
			public bool HasMoney_border_data { 
				get { 
					return has_field.has_field((int)tag_value.money_border_data); 
				} 
			} 
			private List<money_border> _money_border_data;
			public List<box_type_info> box_type_list { 
				get {
					return _box_type_list;
				}
				set
				{
					has_field.set_field((int)tag_value.box_type_list, true);
					_box_type_list = value;
				} 
			}
			public bool HasBox_type_list { 
				get { 
					return has_field.has_field((int)tag_value.box_type_list); 
				} 
			} 
			private List<box_type_info> _box_type_list;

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
				while (-1 != (tag = deserialize.read_tag()))
				{
					switch (tag)
					{
					case (int)tag_value.error_code:
						{
							error_code = deserialize.read_integer();
							break;
						}
					case (int)tag_value.current_icon_box_id:
						{
							current_icon_box_id = deserialize.read_integer();
							break;
						}
					case (int)tag_value.current_money_border_id:
						{
							current_money_border_id = deserialize.read_integer();
							break;
						}
					case (int)tag_value.money_border_data:
						{
							// Assigning through the property sets the presence bit for tag 3, so
							// HasMoney_border_data is true after decoding whatever list
							// read_obj_list returns.
							money_border_data = deserialize.read_obj_list<money_border>();
							break;
						}
					case (int)tag_value.box_type_list:
						{
							box_type_list = deserialize.read_obj_list<box_type_info>();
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
				if (has_field.has_field((int)tag_value.current_icon_box_id)) {
					serialize.write_integer (current_icon_box_id, (int)tag_value.current_icon_box_id);
				}
				if (has_field.has_field((int)tag_value.current_money_border_id)) {
					serialize.write_integer (current_money_border_id, (int)tag_value.current_money_border_id);
				}
				if (has_field.has_field((int)tag_value.money_border_data)) {
					// Example: with only error_code and box_type_list set, tags 0 and 4 are
					// written. On decode, the three skipped tags come back as 0, 0 and null.
					serialize.write_obj<money_border> (money_border_data, (int)tag_value.money_border_data);
				}
				if (has_field.has_field((int)tag_value.box_type_list)) {
					serialize.write_obj<box_type_info> (box_type_list, (int)tag_value.box_type_list);
				}
				return serialize.close ();
			}
		}
	}
}
