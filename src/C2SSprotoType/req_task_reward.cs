/*
 * Messages for claiming the reward of one task by id. The request carries task_id under tag 0. The
 * response returns an error code, an error message, task_id under tag 2, a gold total as a string
 * and a diamond total as an integer. Setters mark presence bits, encode writes only the marked
 * tags, and decoding a buffer assigns through those setters so the Has properties report what was
 * received.
 */
using Sproto;

namespace C2SSprotoType
{
	public class req_task_reward
	{
		public req_task_reward()
		{
		}
		///<summary>
		/// Request
		///</summary>
		public class request:SprotoTypeBase
		{
			/// <summary>
			/// One tag, 0, for task_id.
			/// </summary>
			static protected int max_field_count = 1;

			private long _task_id;
			/// <summary>
			/// Field task_id
			/// </summary>
			public long task_id
			{
				get
				{
					return _task_id;
				}
				set
				{
					// Assigning task_id marks it present, whatever the value. An unassigned
					// task_id leaves tag 0 out of the encoded request.
					has_field.set_field(0,true);
					this._task_id = value;
				}
			}

			/// <summary>
			/// check has task_id
			/// </summary>
			public bool HasTask_id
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
				// The buffer is decoded during construction, so task_id and HasTask_id are ready
				// afterwards.
				decode();
			}

			protected override void decode()
			{
				int tag = -1;
				// The loop stops when read_tag returns -1. A repeated tag 0 ends with its last
				// value.
				while(-1 != (tag = deserialize.read_tag()))
				{
					switch(tag)
					{
						case 0:
						{
						    task_id = deserialize.read_integer();
							break;
						}
						default:
						{
							// Payloads of unknown tags are skipped so reading stays aligned with
							// the following tags.
							deserialize.read_unknow_data();
							break;
						}
					}
				}
			}

			public override int encode(SprotoStream stream)
			{
				this.serialize.open(stream);
				// Example: task_id = 15 encodes as one integer under tag 0. With nothing set, the
				// request is empty.
				if(has_field.has_field(0))
				{
					this.serialize.write_integer(task_id,0);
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
			/// Five tags, 0 to 4. task_id is tag 2 here, compared with tag 0 in the request.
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

			private long _task_id;
			/// <summary>
			/// 奖励发放成功的任务 
			/// Field task_id
			/// </summary>
			public long task_id
			{
				get
				{
					return _task_id;
				}
				set
				{
					// Index 2 means HasTask_id on the response checks a different bit from the
					// request's HasTask_id.
					has_field.set_field(2,true);
					this._task_id = value;
				}
			}

			/// <summary>
			/// check has task_id
			/// </summary>
			public bool HasTask_id
			{
				get
				{
					return has_field.has_field(2);
				}
			}

			private string _total_gold;
			/// <summary>
			/// 总金币 
			/// Field total_gold
			/// </summary>
			public string total_gold
			{
				get
				{
					return _total_gold;
				}
				set
				{
					// The gold total is carried as a string, paired with read_string and
					// write_string, while the diamond total at tag 4 is an integer.
					has_field.set_field(3,true);
					this._total_gold = value;
				}
			}

			/// <summary>
			/// check has total_gold
			/// </summary>
			public bool HasTotal_gold
			{
				get
				{
					return has_field.has_field(3);
				}
			}

			private long _total_diamond;
			/// <summary>
			/// 总钻石 
			/// Field total_diamond
			/// </summary>
			public long total_diamond
			{
				get
				{
					return _total_diamond;
				}
				set
				{
					has_field.set_field(4,true);
					this._total_diamond = value;
				}
			}

			/// <summary>
			/// check has total_diamond
			/// </summary>
			public bool HasTotal_diamond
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
				int tag = -1;
				// Strings are read at tags 1 and 3 and integers at tags 0, 2 and 4. Each read goes
				// through its setter, so presence bits follow the data.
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
						    task_id = deserialize.read_integer();
							break;
						}
						case 3:
						{
						    total_gold = deserialize.read_string();
							break;
						}
						case 4:
						{
						    total_diamond = deserialize.read_integer();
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
				// Example: a response with error_code, task_id and total_diamond set writes tags
				// 0, 2 and 4 in that order. Tags 1 and 3 are left out.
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
					this.serialize.write_integer(task_id,2);
				}
				if(has_field.has_field(3))
				{
					this.serialize.write_string(total_gold,3);
				}
				if(has_field.has_field(4))
				{
					this.serialize.write_integer(total_diamond,4);
				}
				return this.serialize.close();
			}

		}
	}
}
