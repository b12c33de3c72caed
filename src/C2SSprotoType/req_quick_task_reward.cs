/*
 * Request and response messages for claiming task rewards by task type, built on SprotoTypeBase.
 * Each property setter records its tag in has_field. encode writes only the tags recorded that
 * way. decode reads tags until read_tag returns -1 and assigns through the same setters, so a
 * decoded object reports exactly the fields that arrived. Tag numbers are per class: task_type is
 * tag 0 in request but tag 2 in response.
 */
using System.Collections.Generic;
using Sproto;

namespace C2SSprotoType
{
	public class req_quick_task_reward
	{
		public req_quick_task_reward()
		{
		}
		///<summary>
		/// Request
		///</summary>
		public class request:SprotoTypeBase
		{
			/// <summary>
			/// Passed to the base constructor and equal to the number of tags this class handles,
			/// here only tag 0.
			/// </summary>
			static protected int max_field_count = 1;

			private long _task_type;
			/// <summary>
			/// Field task_type
			/// </summary>
			public long task_type
			{
				get
				{
					return _task_type;
				}
				set
				{
					// The presence bit is set before the value is stored, so any assigned value is
					// encoded later, 0 included. If the setter is never called, tag 0 is omitted
					// even though the getter returns 0.
					has_field.set_field(0,true);
					this._task_type = value;
				}
			}

			/// <summary>
			/// check has task_type
			/// </summary>
			public bool HasTask_type
			{
				get
				{
					// Lets a caller tell an absent task_type from one explicitly set to 0, which
					// the getter alone cannot do.
					return has_field.has_field(0);
				}
			}

			public request():base(max_field_count)
			{
			}

			public request(byte[] buffer):base(max_field_count,buffer)
			{
				// Decoding runs inside the constructor, so the object is fully populated when
				// construction returns.
				decode();
			}

			protected override void decode()
			{
				int tag = -1;
				// The loop ends when read_tag yields -1. If a tag appears twice, the later value
				// overwrites the earlier one through the setter.
				while(-1 != (tag = deserialize.read_tag()))
				{
					switch(tag)
					{
						case 0:
						{
						    task_type = deserialize.read_integer();
							break;
						}
						default:
						{
							// Unrecognised tags are consumed and dropped, so a message carrying
							// extra fields still decodes.
							deserialize.read_unknow_data();
							break;
						}
					}
				}
			}

			public override int encode(SprotoStream stream)
			{
				this.serialize.open(stream);
				// Example: after setting task_type = 4, one integer is written under tag 0. On a
				// fresh object nothing is written between open and close.
				if(has_field.has_field(0))
				{
					this.serialize.write_integer(task_type,0);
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
			/// Six tags, 0 through 5, one for each property below.
			/// </summary>
			static protected int max_field_count = 6;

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

			private long _task_type;
			/// <summary>
			/// 任务类型 
			/// 详情请到【Tips任务任务类型配置表.xlsx】查看 
			/// sproto类型 long 以"整数类型"存储 
			/// Field task_type
			/// </summary>
			public long task_type
			{
				get
				{
					return _task_type;
				}
				set
				{
					has_field.set_field(2,true);
					this._task_type = value;
				}
			}

			/// <summary>
			/// check has task_type
			/// </summary>
			public bool HasTask_type
			{
				get
				{
					return has_field.has_field(2);
				}
			}

			/// <summary>
			/// The setter keeps the list reference it is given, so later changes to that list
			/// appear in what encode writes.
			/// </summary>
			private List<long> _task_ids;
			/// <summary>
			/// 奖励发放成功的任务 
			/// Field task_ids
			/// </summary>
			public List<long> task_ids
			{
				get
				{
					return _task_ids;
				}
				set
				{
					has_field.set_field(3,true);
					this._task_ids = value;
				}
			}

			/// <summary>
			/// check has task_ids
			/// </summary>
			public bool HasTask_ids
			{
				get
				{
					return has_field.has_field(3);
				}
			}

			/// <summary>
			/// Carried as a string on the wire, unlike total_diamond, which is an integer. It uses
			/// read_string and write_string.
			/// </summary>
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
					has_field.set_field(4,true);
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
					return has_field.has_field(4);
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
					has_field.set_field(5,true);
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
					return has_field.has_field(5);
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
						    task_type = deserialize.read_integer();
							break;
						}
						case 3:
						{
						    task_ids = deserialize.read_integer_list();
							break;
						}
						case 4:
						{
						    total_gold = deserialize.read_string();
							break;
						}
						case 5:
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
				// Tags are written in ascending order, each only if its bit is set. Example: with
				// only error_code and task_ids assigned, tags 0 and 3 are written and 1, 2, 4 and
				// 5 are skipped.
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
					this.serialize.write_integer(task_type,2);
				}
				if(has_field.has_field(3))
				{
					// This overload of write_integer takes the whole list and writes it under tag
					// 3, matching read_integer_list in decode.
					this.serialize.write_integer(task_ids,3);
				}
				if(has_field.has_field(4))
				{
					this.serialize.write_string(total_gold,4);
				}
				if(has_field.has_field(5))
				{
					this.serialize.write_integer(total_diamond,5);
				}
				return this.serialize.close();
			}

		}
	}
}
