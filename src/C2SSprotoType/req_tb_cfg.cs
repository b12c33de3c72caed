/*
 * Defines the request and response messages for req_tb_cfg on the Sproto runtime. The request
 * carries two integers, tb_cfg_id and index_page, and the response carries one error_code. Each
 * property setter records presence in the inherited has_field bitmap, and encode writes only the
 * present fields, in tag order. The byte[] constructor fills the object by running decode over the
 * buffer, so a decoded field reports Has* true only when its tag arrived.
 */
using Sproto;

namespace C2SSprotoType
{
	public class req_tb_cfg
	{
		public req_tb_cfg()
        {
        }

		public class request: SprotoTypeBase
		{
			private enum tag_value
			{
				tb_cfg_id = 0,
				index_page = 1,
			}

			public long tb_cfg_id { 
				get {
					return _tb_cfg_id;
				}
				set
				{
					// Presence is marked even when the value is 0, so assigning 0 still makes
					// encode emit the field.
					has_field.set_field((int)tag_value.tb_cfg_id, true);
					_tb_cfg_id = value;
				} 
			}
			public bool HasTb_cfg_id { 
				get { 
					return has_field.has_field((int)tag_value.tb_cfg_id); 
				} 
			} 
			private long _tb_cfg_id;
			public long index_page { 
				get {
					return _index_page;
				}
				set
				{
					has_field.set_field((int)tag_value.index_page, true);
					_index_page = value;
				} 
			}
			public bool HasIndex_page { 
				get { 
					return has_field.has_field((int)tag_value.index_page); 
				} 
			} 
			private long _index_page;

			/// <summary>
			/// Passed to the base constructor and kept equal to the number of tags in tag_value,
			/// here 2.
			/// </summary>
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
				// read_tag returns -1 once the buffer holds no more fields. A tag seen twice is
				// assigned twice, and the later value wins.
				while (-1 != (tag = deserialize.read_tag()))
				{
					switch (tag)
					{
					case (int)tag_value.tb_cfg_id:
						{
							tb_cfg_id = deserialize.read_integer();
							break;
						}
					case (int)tag_value.index_page:
						{
							index_page = deserialize.read_integer();
							break;
						}
					default:
						{
							// Tags outside tag_value are skipped, so a buffer carrying extra
							// fields still decodes.
							deserialize.read_unknow_data ();
							break;
						}
					}
				}
			}
			public override int encode(SprotoStream stream)
			{
				serialize.open (stream);
				// Example: with only index_page = 2 set, just tag 1 is written, and decoding those
				// bytes yields HasTb_cfg_id false and tb_cfg_id 0.
				if (has_field.has_field((int)tag_value.tb_cfg_id)) {
					serialize.write_integer (tb_cfg_id, (int)tag_value.tb_cfg_id);
				}
				if (has_field.has_field((int)tag_value.index_page)) {
					serialize.write_integer (index_page, (int)tag_value.index_page);
				}
				return serialize.close ();
			}
		}
		public class response: SprotoTypeBase
		{
			private enum tag_value
			{
				error_code = 0,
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

			private static int max_field_count = 1;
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
				return serialize.close ();
			}
		}
	}
}
