/*
 * Defines the two messages of send_sms_verification_code. The request holds one string,
 * phone_number, and the response holds error_code and error_msg. Both follow the same pattern:
 * setters flag presence, encode writes the flagged fields by tag, and decode, triggered by the
 * byte[] constructor, reads tags until read_tag gives -1.
 */
using Sproto;

namespace C2SSprotoType
{
	public class send_sms_verification_code
	{
		public send_sms_verification_code()
        {
        }

		public class request: SprotoTypeBase
		{
			private enum tag_value
			{
				phone_number = 0,
			}

			/// <summary>
			/// The number is kept as text, so leading zeros or a plus sign pass through unchanged.
			/// No format is checked here.
			/// </summary>
			public string phone_number { 
				get {
					return _phone_number;
				}
				set
				{
					has_field.set_field((int)tag_value.phone_number, true);
					_phone_number = value;
				} 
			}
			public bool HasPhone_number { 
				get { 
					return has_field.has_field((int)tag_value.phone_number); 
				} 
			} 
			private string _phone_number;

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
					case (int)tag_value.phone_number:
						{
							phone_number = deserialize.read_string();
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
				// A request that was never given a phone_number writes no field, so the peer
				// receives an empty message.
				if (has_field.has_field((int)tag_value.phone_number)) {
					serialize.write_string (phone_number, (int)tag_value.phone_number);
				}
				return serialize.close ();
			}
		}
		public class response: SprotoTypeBase
		{
			private enum tag_value
			{
				error_code = 0,
				error_msg = 1,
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
			/// error_msg is set independently of error_code. Either may arrive without the other,
			/// so check HasError_msg before using it.
			/// </summary>
			public string error_msg { 
				get {
					return _error_msg;
				}
				set
				{
					has_field.set_field((int)tag_value.error_msg, true);
					_error_msg = value;
				} 
			}
			public bool HasError_msg { 
				get { 
					return has_field.has_field((int)tag_value.error_msg); 
				} 
			} 
			private string _error_msg;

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
					// Tag 0 goes to error_code and tag 1 to error_msg. A tag of 2 or higher is
					// skipped by the default branch.
					case (int)tag_value.error_code:
						{
							error_code = deserialize.read_integer();
							break;
						}
					case (int)tag_value.error_msg:
						{
							error_msg = deserialize.read_string();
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
				if (has_field.has_field((int)tag_value.error_msg)) {
					serialize.write_string (error_msg, (int)tag_value.error_msg);
				}
				return serialize.close ();
			}
		}
	}
}
