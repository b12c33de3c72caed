/*
 * Messages for fetching a task list. The request has no fields. The response carries an error
 * code, an error message and a list of task_info objects, and it imports S2CSprotoType to reach
 * that element type. Only fields whose setters were called are encoded, and decoding assigns
 * through the setters so the Has properties mirror the received tags.
 */
using System.Collections.Generic;
using Sproto;
using S2CSprotoType;

namespace C2SSprotoType
{
	public class req_task_list
	{
		public req_task_list()
		{
		}
		///<summary>
		/// 任务列表 
		/// Request
		///</summary>
		public class request:SprotoTypeBase
		{
			/// <summary>
			/// Zero fields: encode writes an empty message and decode discards every tag.
			/// </summary>
			static protected int max_field_count = 0;

			public request():base(max_field_count)
			{
			}

			public request(byte[] buffer):base(max_field_count,buffer)
			{
				decode();
			}

			protected override void decode()
			{
				int tag = -1;
				// There is no case label, so each tag read goes to read_unknow_data until read_tag
				// returns -1.
				while(-1 != (tag = deserialize.read_tag()))
				{
					switch(tag)
					{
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
				return this.serialize.close();
			}

		}

		///<summary>
		/// 任务列表 
		/// Response
		///</summary>
		public class response:SprotoTypeBase
		{
			/// <summary>
			/// Three tags: 0 for error_code, 1 for error_msg and 2 for task_list.
			/// </summary>
			static protected int max_field_count = 3;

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

			private string _error_msg;
			/// <summary>
			/// 错误信息 
			/// Field error_msg
			/// </summary>
			public string error_msg
			{
				get
				{
					return _error_msg;
				}
				set
				{
					has_field.set_field(1,true);
					this._error_msg = value;
				}
			}

			/// <summary>
			/// check has error_msg
			/// </summary>
			public bool HasError_msg
			{
				get
				{
					return has_field.has_field(1);
				}
			}

			/// <summary>
			/// The setter stores the given list reference, and assigning any list, even an empty
			/// one, marks tag 2 present.
			/// </summary>
			private List<task_info> _task_list;
			/// <summary>
			/// Field task_list
			/// </summary>
			public List<task_info> task_list
			{
				get
				{
					return _task_list;
				}
				set
				{
					has_field.set_field(2,true);
					this._task_list = value;
				}
			}

			/// <summary>
			/// check has task_list
			/// </summary>
			public bool HasTask_list
			{
				get
				{
					return has_field.has_field(2);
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
						    error_msg = deserialize.read_string();
							break;
						}
						case 2:
						{
						    // Reads nested task_info messages under tag 2 and replaces any earlier
						    // list.
						    task_list = deserialize.read_obj_list<task_info>();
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
				// Example: a response with error_code and error_msg set but task_list never
				// assigned writes tags 0 and 1 only. The decoder then reports HasTask_list as
				// false.
				if(has_field.has_field(0))
				{
					this.serialize.write_integer(error_code,0);
				}
				if(has_field.has_field(1))
				{
					this.serialize.write_string(error_msg,1);
				}
				if(has_field.has_field(2))
				{
					// Writes the list as nested objects, the counterpart of
					// read_obj_list<task_info> in decode.
					this.serialize.write_obj<task_info>(task_list,2);
				}
				return this.serialize.close();
			}

		}
	}
}
