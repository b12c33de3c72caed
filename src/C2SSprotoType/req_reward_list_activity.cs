/*
 * Messages carrying an activity id. The request sends ac_id under tag 0. The response returns an
 * error code under tag 0 and ac_id under tag 1. Assigning a property marks its tag present, encode
 * writes only those tags, and decode assigns through the setters and skips tags it does not know.
 */
using Sproto;

namespace C2SSprotoType
{
	public class req_reward_list_activity
	{
		public req_reward_list_activity()
		{
		}
		///<summary>
		/// Request
		///</summary>
		public class request:SprotoTypeBase
		{
			/// <summary>
			/// One tag, 0, for ac_id.
			/// </summary>
			static protected int max_field_count = 1;

			private long _ac_id;
			/// <summary>
			/// 活动ID 
			/// Field ac_id
			/// </summary>
			public long ac_id
			{
				get
				{
					return _ac_id;
				}
				set
				{
					// Any value, 0 included, marks tag 0 present. An unset ac_id is not sent at
					// all.
					has_field.set_field(0,true);
					this._ac_id = value;
				}
			}

			/// <summary>
			/// check has ac_id
			/// </summary>
			public bool HasAc_id
			{
				get
				{
					return has_field.has_field(0);
				}
			}

			public request():base(max_field_count)
			{
			}

			public request(byte[] buffer):base(max_field_count,buffer)
			{
				// Decoding in the constructor leaves the request populated and its HasAc_id flag
				// set if tag 0 was present.
				decode();
			}

			protected override void decode()
			{
				int tag = -1;
				// Reads until read_tag gives -1. A repeated tag 0 keeps the last value.
				while(-1 != (tag = deserialize.read_tag()))
				{
					switch(tag)
					{
						case 0:
						{
						    ac_id = deserialize.read_integer();
							break;
						}
						default:
						{
							deserialize.read_unknow_data();
							break;
						}
					}
				}
			}

			public override int encode(SprotoStream stream)
			{
				this.serialize.open(stream);
				if(has_field.has_field(0))
				{
					this.serialize.write_integer(ac_id,0);
				}
				return this.serialize.close();
			}

		}

		///<summary>
		/// Response
		///</summary>
		public class response:SprotoTypeBase
		{
			/// <summary>
			/// Two tags. ac_id moves to tag 1 here because tag 0 holds error_code.
			/// </summary>
			static protected int max_field_count = 2;

			private long _error_code;
			/// <summary>
			/// 错误码 
			/// Field error_code
			/// </summary>
			public long error_code
			{
				get
				{
					return _error_code;
				}
				set
				{
					has_field.set_field(0,true);
					this._error_code = value;
				}
			}

			/// <summary>
			/// check has error_code
			/// </summary>
			public bool HasError_code
			{
				get
				{
					return has_field.has_field(0);
				}
			}

			private long _ac_id;
			/// <summary>
			/// 活动ID 
			/// Field ac_id
			/// </summary>
			public long ac_id
			{
				get
				{
					return _ac_id;
				}
				set
				{
					// Uses index 1, so HasAc_id on the response checks a different bit from the
					// request's.
					has_field.set_field(1,true);
					this._ac_id = value;
				}
			}

			/// <summary>
			/// check has ac_id
			/// </summary>
			public bool HasAc_id
			{
				get
				{
					return has_field.has_field(1);
				}
			}

			public response():base(max_field_count)
			{
			}

			public response(byte[] buffer):base(max_field_count,buffer)
			{
				decode();
			}

			protected override void decode()
			{
				int tag = -1;
				while(-1 != (tag = deserialize.read_tag()))
				{
					switch(tag)
					{
						case 0:
						{
						    error_code = deserialize.read_integer();
							break;
						}
						case 1:
						{
						    ac_id = deserialize.read_integer();
							break;
						}
						default:
						{
							deserialize.read_unknow_data();
							break;
						}
					}
				}
			}

			public override int encode(SprotoStream stream)
			{
				this.serialize.open(stream);
				// Example: error_code = 0 and ac_id = 7 give two integers, under tags 0 and 1.
				if(has_field.has_field(0))
				{
					this.serialize.write_integer(error_code,0);
				}
				if(has_field.has_field(1))
				{
					this.serialize.write_integer(ac_id,1);
				}
				return this.serialize.close();
			}

		}
	}
}
