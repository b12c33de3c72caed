/*
 * Messages for a reward claim that takes no input. The request has no fields, so it encodes to an
 * empty message and skips every tag it decodes. The response returns an error code, a list of prop
 * objects, and gold and diamond totals. The setters record presence, and encode writes only the
 * fields that were set.
 */
using System.Collections.Generic;
using Sproto;

namespace C2SSprotoType
{
	public class req_receive_monthly_card
	{
		public req_receive_monthly_card()
		{
		}
		///<summary>
		/// Request
		///</summary>
		public class request:SprotoTypeBase
		{
			/// <summary>
			/// Zero fields: the request is sent with no data at all.
			/// </summary>
			static protected int max_field_count = 0;

			public request():base(max_field_count)
			{
			}

			public request(byte[] buffer):base(max_field_count,buffer)
			{
				decode();
			}

			/// <summary>
			/// With no case labels, every incoming tag goes to the default branch and is discarded.
			/// </summary>
			protected override void decode()
			{
				int tag = -1;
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
				// Open is followed directly by close, so the result is a message with no fields.
				this.serialize.open(stream);
				return this.serialize.close();
			}

		}

		///<summary>
		/// 领取每月卡奖励 获取鲸币类型 
		///</summary>
		public class response:SprotoTypeBase
		{
			static protected int max_field_count = 4;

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

			/// <summary>
			/// Elements are prop objects from the same namespace. The setter stores the list
			/// reference as given, without copying it.
			/// </summary>
			private List<prop> _reward_items;
			/// <summary>
			/// 奖励道具 
			/// Field reward_items
			/// </summary>
			public List<prop> reward_items
			{
				get
				{
					return _reward_items;
				}
				set
				{
					has_field.set_field(1,true);
					this._reward_items = value;
				}
			}

			/// <summary>
			/// check has reward_items
			/// </summary>
			public bool HasReward_items
			{
				get
				{
					return has_field.has_field(1);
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
					has_field.set_field(2,true);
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
						    // Reads a list of nested prop messages under tag 1 and replaces any
						    // earlier list in one assignment.
						    reward_items = deserialize.read_obj_list<prop>();
							break;
						}
						case 2:
						{
						    total_diamond = deserialize.read_integer();
							break;
						}
						case 3:
						{
						    total_gold = deserialize.read_string();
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
				// Example: with error_code and total_gold set, tags 0 and 3 are written;
				// reward_items and total_diamond are left out.
				if(has_field.has_field(0))
				{
					this.serialize.write_integer(error_code,0);
				}
				if(has_field.has_field(1))
				{
					// The list is written as nested objects with write_obj<prop>, the counterpart
					// of read_obj_list<prop> above.
					this.serialize.write_obj<prop>(reward_items,1);
				}
				if(has_field.has_field(2))
				{
					this.serialize.write_integer(total_diamond,2);
				}
				if(has_field.has_field(3))
				{
					this.serialize.write_string(total_gold,3);
				}
				return this.serialize.close();
			}

		}
	}
}
