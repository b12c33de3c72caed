/*
 * Messages for a time exchange. The request sends a client time as an integer and as a string. The
 * response can carry an error code, a client time pair and a server time pair. The response stores
 * its client fields at tags 1 and 3, not the request's 0 and 1, so the tags cannot be copied one
 * to one between the two classes. As elsewhere, setters mark presence, encode writes only marked
 * tags in ascending order, and decode assigns through the setters.
 */
using Sproto;

namespace C2SSprotoType
{
	public class req_server_time
	{
		public req_server_time()
		{
		}
		///<summary>
		/// Request
		///</summary>
		public class request:SprotoTypeBase
		{
			/// <summary>
			/// Two tags: 0 for client_time and 1 for client_time_s.
			/// </summary>
			static protected int max_field_count = 2;

			private long _client_time;
			/// <summary>
			/// 客户端时间，单位 毫秒 
			/// Field client_time
			/// </summary>
			public long client_time
			{
				get
				{
					return _client_time;
				}
				set
				{
					// Presence is set on assignment. A client_time of 0 is still sent, while an
					// unassigned one is omitted.
					has_field.set_field(0,true);
					this._client_time = value;
				}
			}

			/// <summary>
			/// check has client_time
			/// </summary>
			public bool HasClient_time
			{
				get
				{
					return has_field.has_field(0);
				}
			}

			private string _client_time_s;
			/// <summary>
			/// 客户端时间，以可读时间字符串表达 
			/// Field client_time_s
			/// </summary>
			public string client_time_s
			{
				get
				{
					return _client_time_s;
				}
				set
				{
					has_field.set_field(1,true);
					this._client_time_s = value;
				}
			}

			/// <summary>
			/// check has client_time_s
			/// </summary>
			public bool HasClient_time_s
			{
				get
				{
					return has_field.has_field(1);
				}
			}

			public request():base(max_field_count)
			{
			}

			public request(byte[] buffer):base(max_field_count,buffer)
			{
				// The whole buffer is decoded in the constructor before the object is returned.
				decode();
			}

			protected override void decode()
			{
				int tag = -1;
				// Each known tag is routed to its setter; the loop stops when read_tag returns -1.
				while(-1 != (tag = deserialize.read_tag()))
				{
					switch(tag)
					{
						case 0:
						{
						    client_time = deserialize.read_integer();
							break;
						}
						case 1:
						{
						    client_time_s = deserialize.read_string();
							break;
						}
						default:
						{
							// Unknown tags are skipped, so a request with extra fields still
							// decodes.
							deserialize.read_unknow_data();
							break;
						}
					}
				}
			}

			public override int encode(SprotoStream stream)
			{
				this.serialize.open(stream);
				// Example: setting only client_time writes one integer under tag 0. Setting both
				// writes tag 0, then tag 1 as a string.
				if(has_field.has_field(0))
				{
					this.serialize.write_integer(client_time,0);
				}
				if(has_field.has_field(1))
				{
					this.serialize.write_string(client_time_s,1);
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
			/// Five tags, 0 to 4: error_code, client_time, server_time, client_time_s, sys_time.
			/// </summary>
			static protected int max_field_count = 5;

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

			private long _client_time;
			/// <summary>
			/// 客户端时间，单位 毫秒 
			/// Field client_time
			/// </summary>
			public long client_time
			{
				get
				{
					return _client_time;
				}
				set
				{
					// Index 1 here, unlike the request's index 0 for the field of the same name.
					has_field.set_field(1,true);
					this._client_time = value;
				}
			}

			/// <summary>
			/// check has client_time
			/// </summary>
			public bool HasClient_time
			{
				get
				{
					return has_field.has_field(1);
				}
			}

			private long _server_time;
			/// <summary>
			/// 服务器时间，单位 毫秒 
			/// Field server_time
			/// </summary>
			public long server_time
			{
				get
				{
					return _server_time;
				}
				set
				{
					// server_time is the integer at tag 2. Its string form is sys_time at tag 4,
					// not at the next tag.
					has_field.set_field(2,true);
					this._server_time = value;
				}
			}

			/// <summary>
			/// check has server_time
			/// </summary>
			public bool HasServer_time
			{
				get
				{
					return has_field.has_field(2);
				}
			}

			private string _client_time_s;
			/// <summary>
			/// 客户端时间，以可读时间字符串表达 
			/// Field client_time_s
			/// </summary>
			public string client_time_s
			{
				get
				{
					return _client_time_s;
				}
				set
				{
					// The string client time sits at tag 3 in the response, compared with tag 1 in
					// the request.
					has_field.set_field(3,true);
					this._client_time_s = value;
				}
			}

			/// <summary>
			/// check has client_time_s
			/// </summary>
			public bool HasClient_time_s
			{
				get
				{
					return has_field.has_field(3);
				}
			}

			private string _sys_time;
			/// <summary>
			/// 服务器时间，以可读时间字符串表达 
			/// Field sys_time
			/// </summary>
			public string sys_time
			{
				get
				{
					return _sys_time;
				}
				set
				{
					has_field.set_field(4,true);
					this._sys_time = value;
				}
			}

			/// <summary>
			/// check has sys_time
			/// </summary>
			public bool HasSys_time
			{
				get
				{
					return has_field.has_field(4);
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
				// Integers are read for tags 0 to 2 and strings for tags 3 and 4, matching the
				// writers in encode.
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
						    client_time = deserialize.read_integer();
							break;
						}
						case 2:
						{
						    server_time = deserialize.read_integer();
							break;
						}
						case 3:
						{
						    client_time_s = deserialize.read_string();
							break;
						}
						case 4:
						{
						    sys_time = deserialize.read_string();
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
				// Example: a response with error_code, server_time and sys_time set writes tags 0,
				// 2 and 4. A decoder then reports HasClient_time and HasClient_time_s as false.
				if(has_field.has_field(0))
				{
					this.serialize.write_integer(error_code,0);
				}
				if(has_field.has_field(1))
				{
					this.serialize.write_integer(client_time,1);
				}
				if(has_field.has_field(2))
				{
					this.serialize.write_integer(server_time,2);
				}
				if(has_field.has_field(3))
				{
					this.serialize.write_string(client_time_s,3);
				}
				if(has_field.has_field(4))
				{
					this.serialize.write_string(sys_time,4);
				}
				return this.serialize.close();
			}

		}
	}
}
